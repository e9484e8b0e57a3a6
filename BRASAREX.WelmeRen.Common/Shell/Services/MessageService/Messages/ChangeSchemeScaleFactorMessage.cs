/*
 * Immutable message carrying a scale factor. The constructor throws ArgumentOutOfRangeException
 * for zero or negative values, so receivers need not check for those.
 */
using System;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public sealed class ChangeSchemeScaleFactorMessage : Message
    {
        public double ScaleFactor { get; }

        public ChangeSchemeScaleFactorMessage(double scaleFactor)
        {
            if (scaleFactor <= 0)
            {
                throw new ArgumentOutOfRangeException("scaleFactor");
            }

            ScaleFactor = scaleFactor;
        }
    }
}
