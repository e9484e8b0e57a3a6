/*
 * Holds one unchangeable result about a group's exit time under temperature: a required time, an
 * optional boundary time, percent and text, and error and time-to-exit flags. All values are set
 * once in the constructor and are only read afterwards.
 */
namespace BRASAREX.EmergencyPlan
{
    using BRASAREX.WelmeRen.Common.Annotations;
    using BRASAREX.WelmeRen.Common.MessageService;

    public sealed class ChangeGroupExitTimeByTemperatureMessage : Message
    {
        public double Time { get; }

        public double? BoundaryTime { get; }

        public double? Percent { get; }

        [CanBeNull]
        public string Message { get; }

        public bool IsTimeToExit { get; }

        public bool IsError { get; }

        /// <summary>
        /// Only time is required. Any argument left out leaves its nullable value null or its flag
        /// false.
        /// </summary>
        public ChangeGroupExitTimeByTemperatureMessage(
            double time,
            double? boundaryTime = null,
            double? percent = null,
            [CanBeNull] string message = null, 
            bool isTimeToExit = false,
            bool isError = false)
        {
            Time = time;
            BoundaryTime = boundaryTime;
            Percent = percent;
            Message = message;
            IsTimeToExit = isTimeToExit;
            IsError = isError;
        }
    }
}
