namespace BRASAREX.AirRequirements.ViewModels
{
    /// <summary>
    /// One choice of the safety factor, with its value as the section stores it.
    /// </summary>
    internal class SafetyFactorTypeVM
    {
        public SafetyFactorTypes SafetyFactorType { get; private set; }

        public int Id => (int)SafetyFactorType;

        public SafetyFactorTypeVM(SafetyFactorTypes value)
        {
            SafetyFactorType = value;
        }
    }
}
