namespace BRASAREX.CadIntegration.Utilities
{
    /// <summary>
    /// Перечень типов транслитерации.
    /// </summary>
    public enum TransliterationType
    {
        /// <summary>
        /// По ГОСТу 7067-54.
        /// </summary>
        Gost,
        /// <summary>
        /// По ISO 9-1995 (ОСТ 1 00114-2003).
        /// </summary>
        ISO
    }
}
