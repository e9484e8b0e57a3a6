namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Коды типов элементов схемы для сравнения.
    /// </summary>
    enum ItemTypeCode
    {
        /// <summary>
        /// Позиция.
        /// </summary>
        Position = 1001,

        /// <summary>
        /// Копия позиции.
        /// </summary>
        PositionCopy = 1006
    }
}
