/*
 * Holds battery parameters with defaults of 250.0 capacity, 50 accumulators and one battery. Each
 * setter ignores an out-of-range value without error and keeps the previous one.
 */
namespace BRASAREX.AirRequirements
{
    using System;

    class Battery
    {
        public double AccumulatorCapacity
        {
            get { return _accumulatorCapacity; }
            set
            {
                // Zero or negative capacity is dropped, so the field stays positive.
                if (value <= 0)
                    return;

                _accumulatorCapacity = value;
            }
        }
        private double _accumulatorCapacity = 250.0;

        public int AccumulatorCount
        {
            get { return _accumulatorCount; }
            set
            {
                // Counts below one are ignored; for example, setting 0 leaves 50 in place.
                if (value < 1)
                    return;

                _accumulatorCount = value;
            }
        }
        private int _accumulatorCount = 50;

        public int BatteryCount
        {
            get { return _batteryCount; }
            set
            {
                if (value < 1)
                    return;

                _batteryCount = value;
            }
        }
        private int _batteryCount = 1;

        public Guid Id { get; set; } = Guid.NewGuid();
    }
}
