/*
 * Wraps one AirControlMeasurement as a list row, formatting its date and Q value as text for
 * display.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Представляет логику измерения воздушного сигнала
    /// </summary>
    internal class AirSensorMeasurementVM : ViewModelBase
    {
        #region Constructors

        public AirSensorMeasurementVM(AirControlMeasurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            Measurement = measurement;
        }

        #endregion

        #region Public Properties

        public AirControlMeasurement Measurement { get; private set; }

        public string Date
        {
            get
            {
                // Shows day, full month name and 24-hour time with no year, e.g. "05 March
                // 14:07:09"; the month name follows the current culture.
                return Measurement.Date.ToString("dd MMMM HH:mm:ss");
            }
        }

        public string Q
        {
            get
            {
                return Measurement.Q.ToString();
            }
        }

        #endregion
    }
}
