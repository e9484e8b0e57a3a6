/*
 * Wraps one AirControlSensor as a list row, exposing its id as text and a display name that is
 * never null, so the selector's text filter can call Contains and ToLower on both.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    /// <summary>
    /// Представляет логику элемента списка устройств
    /// </summary>
    internal class AirControlSensorVM : ViewModelBase
    {
        #region Constructors

        public AirControlSensorVM(AirControlSensor sensor)
        {
            // A null sensor is rejected here, so the getters can dereference Sensor freely.
            if (sensor == null)
                throw new ArgumentNullException("sensor");

            Sensor = sensor;
        }

        #endregion

        #region Public Properties

        public string Id
        {
            get
            {
                return Sensor.Id.ToString();
            }
        }

        public string DisplayName
        {
            get
            {
                return Sensor.DisplayName ?? "";
            }
        }

        /// <summary>
        /// Устройство
        /// </summary>
        public AirControlSensor Sensor { get; private set; }

        #endregion
    }
}
