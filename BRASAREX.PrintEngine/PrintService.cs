/*
 * Reports whether the Windows print spooler service, named Spooler, currently has Running status.
 */
using System.ServiceProcess;

namespace BRASAREX.PrintEngine
{
    internal static class PrintService
    {
        public static bool IsRunning()
        {
            ServiceController controller = new ServiceController("Spooler");
            return controller.Status == ServiceControllerStatus.Running;
        }

    }
}
