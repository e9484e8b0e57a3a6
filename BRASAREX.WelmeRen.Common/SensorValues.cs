/*
 * Holds a sensor tag's name, value and description under a Guid that each new instance generates
 * for itself.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class SensorValues
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public string TagName { get; set; }
        public string SensorValue { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The copy keeps the same Id rather than getting a new one.
        /// </summary>
        public SensorValues Copy()
        {
            return new SensorValues() { 
                Id = this.Id, 
                TagName = this.TagName, 
                SensorValue = this.SensorValue,
                Description = this.Description
            };
        }
    }
}
