namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Коды узлов плана ликвидации аварий.
    /// </summary>
    internal static class TextTypes
    {
        /// <summary>
        /// Позиция плана (Position.CodeValue).
        /// </summary>
        public const int Position = 1001;
    }
}
