/*
 * Event data that carries only the id of a shell event.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class ShellEventArgs : EventArgs
    {
        public ShellEventArgs(Guid eventId)
        {
            EventId = eventId;
        }

        public Guid EventId { get; }
    }
}
