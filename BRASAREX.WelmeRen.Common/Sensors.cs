/*
 * A sensor record with an Id created on first read, a display name and a tag that read as a dash
 * when unset, a value that reads as an empty string, a hand value that reads as false, and a list
 * of SensorValues created on first access. Copy makes a deep copy that keeps the Id.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class Sensors
    {
        private Guid? _id;
        public Guid Id
        {
            get
            {
                if (!_id.HasValue)
                {
                    Guid id = Guid.NewGuid();
                    _id = id;
                    return id;
                }

                return _id.GetValueOrDefault();
            }
            set => _id = value;
        }

        private string _displayName;
        public string DisplayName
        {
            get => _displayName ?? (_displayName = "-");
            set => _displayName = value;
        }
        public int SensorsOperator { get; set; }
        private string _sensorTag;

        public string SensorTag
        {
            get => _sensorTag ?? (_sensorTag = "-");
            set => _sensorTag = value;
        }
        private string _sensorValue;
        public string SensorValue
        {
            get => _sensorValue ?? (_sensorValue = "");
            set => _sensorValue = value;
        }

        private bool? _sensorHandValue;
        /// <summary>
        /// Declared as nullable, but the getter never returns null: a stored null reads as false
        /// and false is stored.
        /// </summary>
        public bool? SensorHandValue
        {
            get => _sensorHandValue ?? (_sensorHandValue = false); 
            set => _sensorHandValue = value;
        }

        private List<SensorValues> _sensorValues;
        /// <summary>
        /// The getter creates the list when it is missing, so callers can add to it without setting
        /// it first.
        /// </summary>
        public List<SensorValues> SensorValues
        {
            get => _sensorValues ?? (_sensorValues = new List<SensorValues>());
            set => _sensorValues = value;
        }

        public Sensors Copy()
        {
            // Copy reads through the getters, so the defaults are written into the copy as real
            // values, and an original without an Id gets one that both then share.
            Sensors result = new Sensors
            {
                Id = Id, DisplayName = DisplayName, SensorsOperator = SensorsOperator, SensorTag = SensorTag, 
                SensorValue = SensorValue,  SensorHandValue = SensorHandValue, 
                SensorValues = new List<SensorValues>()
            };
            // Copy is called on every entry, so the list must hold no null entries.
            foreach (SensorValues sensorsValue in SensorValues)
            {
                result.SensorValues.Add(sensorsValue.Copy());
            }
            return result; 
        }
    }
}
