/*
 * A measurement package is identified by its date alone. The setter passes every value through
 * ToDbDateTime, so Date always holds whole seconds within the allowed range.
 */
using System;

namespace BRASAREX.AirControlSensors
{
    public class MeasurementPackage
    {
        public const string TableName = "measurements";
        public const string DateColumn = "date";

        private DateTime _date;

        public MeasurementPackage()
        {
            Date = DataProvider.ToDbDateTime(DateTime.Now);
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = DataProvider.ToDbDateTime(value); }
        }
    }
}
