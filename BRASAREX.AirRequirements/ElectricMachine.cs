/*
 * Holds electric machine parameters with defaults of 0.9 efficiency, loading factor 1 and power 5;
 * setters drop out-of-range values without error and keep the old one.
 */
namespace BRASAREX.AirRequirements
{
    using System;

    class ElectricMachine
    {
        public double Efficiency
        {
            get { return _efficiency; }
            set
            {
                // Efficiency must lie strictly between 0 and 1, so 1.0 is rejected, while the
                // loading factor check accepts exactly 1.
                if (value <= 0 || value >= 1)
                    return;

                _efficiency = value;
            }
        }
        private double _efficiency = 0.9;

        public double LoadingFactor
        {
            get { return _loadingFactor; }
            set
            {
                if (value <= 0 || value > 1)
                    return;

                _loadingFactor = value;
            }
        }
        private double _loadingFactor = 1;

        public double Power
        {
            get { return _power; }
            set
            {
                if (value <= 0)
                    return;

                _power = value;
            }
        }
        private double _power = 5;

        public Guid Id { get; set; } = Guid.NewGuid();
    }
}
