namespace BRASAREX.AirRequirements.ViewModels
{
    /// <summary>
    /// One choice of the unevenness coefficient, with its value as the section stores it.
    /// </summary>
    internal class CoefficientUnevennessTypeVM
    {
        public CoefficientUnevennessTypes CoefficientUnevennessType { get; private set; }

        public int Id => (int)CoefficientUnevennessType;

        public CoefficientUnevennessTypeVM(CoefficientUnevennessTypes value)
        {
            CoefficientUnevennessType = value;
        }
    }
}
