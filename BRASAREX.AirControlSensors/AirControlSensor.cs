/*
 * Describes a sensor row: it gets a random non-negative Id when created, which database reads then
 * overwrite, and a display name that reads back as an empty string when unset.
 */
using System;

namespace BRASAREX.AirControlSensors
{
    public class AirControlSensor
    {
        public const string TableName = "sensors";
        public const string IdColumn = "id";
        public const string DisplayNameColumn = "sensor_name";

        /// <summary>
        /// Shared by every instance and seeded once from the tick count.
        /// </summary>
        private static readonly Random _random = new Random(Environment.TickCount);

        private string _displayName;

        public AirControlSensor()
        {
            Id = _random.Next();
        }

        public int Id { get; set; }

        public string DisplayName
        {
            get { return _displayName ?? ""; }
            set { _displayName = value; }
        }
    }
}
