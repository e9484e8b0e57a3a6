/*
 * Event data that carries only the id of the display mode that changed.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class DisplayModeChangedEventArgs : EventArgs
    {
        public DisplayModeChangedEventArgs(Guid modeId)
        {
            ModeId = modeId;
        }

        public Guid ModeId { get; }
    }
}
