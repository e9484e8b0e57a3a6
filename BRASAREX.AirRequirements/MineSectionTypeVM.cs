namespace BRASAREX.AirRequirements.ViewModels
{
    /// <summary>
    /// One mine section type, with its value as the section stores it.
    /// </summary>
    internal class MineSectionTypeVM
    {
        public MineSectionTypes MineSectionType { get; private set; }

        public int Id => (int)MineSectionType;

        public MineSectionTypeVM(MineSectionTypes value)
        {
            MineSectionType = value;
        }
    }
}
