/*
 * Immutable message that carries an exit-time value with an optional boundary value, percent and
 * text, the kind of exit time, and an error flag. Every value is fixed in the constructor.
 */
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.EmergencyPlan
{
    public sealed class ChangeExitTimeMessage : Message
    {
        /// <summary>
        /// Only value is required; by default the type is ByTime, the text is null and the message
        /// is not an error.
        /// </summary>
        public ChangeExitTimeMessage(double value, double? boundaryValue = null, double? percent = null, [CanBeNull] string message = null, ExitTimeTypes type = ExitTimeTypes.ByTime, bool isError = false)
        {
            Value = value;
            BoundaryValue = boundaryValue;
            Percent = percent;
            Message = message;
            Type = type;
            IsError = isError;
        }

        public double Value { get; }

        public double? BoundaryValue { get; }

        public double? Percent { get; }

        [CanBeNull]
        public string Message { get; }

        public ExitTimeTypes Type { get; }

        public bool IsError { get; }
    }
}
