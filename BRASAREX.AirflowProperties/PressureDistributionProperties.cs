/*
 * Holds the pressure distribution settings, with one lazily created shared Default instance that
 * PressureDistributionTask reads.
 */
namespace BRASAREX.AirflowProperties
{
    public class PressureDistributionProperties
    {
        static PressureDistributionProperties _default;

        public static PressureDistributionProperties Default => _default ?? (_default = new PressureDistributionProperties());

        public PressureDistributionProperties()
        {
            UseRibResistances = true;
            IterationCount = 100000;
            MinNonZeroQ = 0.1;
            // Upper limit that PressureDistributionTask.BuildNet applies to rib resistances.
            MaxRibResistance = 4.078864851911713;
        }

        public double MaxRibResistance { get; set; }

        public double MinNonZeroQ { get; set; }

        public int IterationCount { get; set; }

        public bool UseRibResistances { get; set; }

        public bool UseVisibleRibsOnly { get; set; }
    }
}
