/*
 * Declares a serializable exception type with the usual constructors for no message, a message, a
 * wrapped inner exception, or deserialized state.
 */
using System;

namespace BRASAREX.EmergencyPlan
{
    [Serializable]
    public class InvalidWayException : Exception
    {
        public InvalidWayException()
        {
        }

        public InvalidWayException(string message)
            : base(message)
        {
        }

        public InvalidWayException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Runtime serialization calls this to rebuild the exception; the base constructor restores
        /// the message and inner exception from info.
        /// </summary>
        protected InvalidWayException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
