/*
 * Holds one discharge reading of a sensor at a moment, plus the table and column names that
 * DataProvider uses to build its SQL. A new reading gets the current time, cut to whole seconds. Q
 * is clamped to plus or minus QMaxValue.
 */
using System;

namespace BRASAREX.AirControlSensors
{
    public class AirControlMeasurement
    {
        public const string TableName = "sensor_data";
        public const string SensorIdColumn = "sensor_id";
        public const string DateColumn = "date";
        public const string QColumn = "discharge";

        private double _q;

        public AirControlMeasurement()
        {
            Date = DataProvider.ToDbDateTime(DateTime.Now);
        }

        public int SensorId { get; set; }
        public DateTime Date { get; set; }

        public double Q
        {
            get { return _q; }
            set
            {
                // Clamps to the limit and keeps the sign: 1234567 becomes 999999.99 and -2000000
                // becomes -999999.99.
                if (Math.Abs(value) > QMaxValue)
                {
                    value = Math.Sign(value)*QMaxValue;
                }

                _q = value;
            }
        }

        public const double QMaxValue = 999999.99;

        public override string ToString()
        {
            return string.Format("Sensor = {0}, Q = {1}", SensorId, Q);
        }
    }
}
