/*
 * Immutable message with three required parallel-projection values, stored unchecked. It has
 * ZAngle but none of the oblique variant's XOYAngle or YDistortion.
 */
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public class ExecuteParallelProjectionCommand : Message
    {
        public double NorthAngle { get;  }

        public double ZAngle { get; }

        public double ZDistortion { get; }

        public ExecuteParallelProjectionCommand(double northAngle, double zAngle, double zDistortion)
        {
            NorthAngle = northAngle;
            ZAngle = zAngle;
            ZDistortion = zDistortion;
        }
    }
}
