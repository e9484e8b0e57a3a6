namespace BRASAREX.AirRequirements.ViewModels
{
    /// <summary>
    /// One way of obtaining a section's leakage coefficient, with its value as the section stores it.
    /// </summary>
    internal class CoefficientLakeTypeVM
    {
        public CoefficientLakeTypes CoefficientType { get; private set; }

        public int Id => (int)CoefficientType;

        public CoefficientLakeTypeVM(CoefficientLakeTypes value)
        {
            CoefficientType = value;
        }
    }
}
