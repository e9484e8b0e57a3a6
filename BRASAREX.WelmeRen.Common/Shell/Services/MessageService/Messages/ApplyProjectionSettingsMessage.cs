/*
 * Immutable message with six optional projection values, each null unless passed. Named arguments
 * let a sender supply only the settings it has, so receivers must handle any of them being null.
 * Values are stored unchecked, unlike the Execute…Command messages, where every value is required.
 */
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public class ApplyProjectionSettingsMessage : Message
    {
        public ProjectionTypes? ProjectionType { get; }

        public double? NorthAngle { get; }

        public double? XOYAngle { get; }

        public double? YDistortion { get; }

        public double? ZAngle { get; }

        public double? ZDistortion { get; }

        public ApplyProjectionSettingsMessage(
            ProjectionTypes? projectionType = null,
            double? northAngle = null,
            double? xoyAngle = null,
            double? yDistortion = null,
            double? zAngle = null,
            double? zDistortion = null
        )
        {
            ProjectionType = projectionType;
            NorthAngle = northAngle;
            XOYAngle = xoyAngle;
            YDistortion = yDistortion;
            ZAngle = zAngle;
            ZDistortion = zDistortion;
        }
    }
}
