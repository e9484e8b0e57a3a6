/*
 * Holds the explosion pressure range and color-scheme index, shared through a Default instance
 * that the setting handlers read and write.
 */
using System;

namespace BRASAREX.EmergencyPlan
{
    public class ExplosionPressureGradientOptions
    {
        private static ExplosionPressureGradientOptions _default;

        private Double _maxPressure;
        private Double _minPressure;

        public static ExplosionPressureGradientOptions Default
        {
            get
            {
                // Created on first access and reused afterwards.
                return _default ?? (_default = new ExplosionPressureGradientOptions());
            }
        }

        public ExplosionPressureGradientOptions()
        {
            // The starting range is 0 to 0.006.
            MaxPressure = 0.006;
            MinPressure = 0.0;
        }

    
        public Double MaxPressure
        {
            get
            {
                // Returns the larger stored value, so an inverted pair still reads as an ordered
                // range. For example, with max 0.002 and min 0.004 stored, MaxPressure reads 0.004
                // and MinPressure reads 0.002.
                return _maxPressure > _minPressure
                    ? _maxPressure
                    : _minPressure;
            }
            set
            {
                // Negative input is dropped silently, and the previous value is kept.
                if (value < 0) return;
                _maxPressure = value;
            }
        }
    
        public Double MinPressure
        {
            get
            {
                return _minPressure < _maxPressure
                    ? _minPressure
                    : _maxPressure;
            }
            set
            {
                if (value < 0) return;
                _minPressure = value;
            }
        }
    
        public Int32 ColorSchema { get; set; }

    }
}
