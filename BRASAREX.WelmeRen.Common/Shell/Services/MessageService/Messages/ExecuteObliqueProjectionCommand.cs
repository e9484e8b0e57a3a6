/*
 * Immutable message with four required oblique-projection values, stored unchecked. Despite its
 * name it is an ordinary Message. Unlike the parallel variant, it has XOYAngle and YDistortion but
 * no ZAngle.
 */
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public class ExecuteObliqueProjectionCommand : Message
    {
        public double NorthAngle { get; }

        public double XOYAngle { get;}

        public double YDistortion { get; }

        public double ZDistortion { get; }

        public ExecuteObliqueProjectionCommand(double northAngle, double xoyAngle, double yDistortion, double zDistortion)
        {
            NorthAngle = northAngle;
            XOYAngle = xoyAngle;
            YDistortion = yDistortion;
            ZDistortion = zDistortion;
        }
    }
}
