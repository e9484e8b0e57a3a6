/*
 * Immutable message carrying a rotation factor. The constructor throws ArgumentOutOfRangeException
 * for zero or negative values, so receivers need not check for those.
 */
using System;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.WelmeRen.Common.Shell.Services.MessageService.Messages
{
    public sealed class ChangeSchemeRotateFactorMessage : Message
    {
        public double RotateFactor { get; }

        public ChangeSchemeRotateFactorMessage(double rotateFactor)
        {
            if (rotateFactor <= 0)
            {
                throw new ArgumentOutOfRangeException("rotateFactor");
            }

            RotateFactor = rotateFactor;
        }
    }
}
