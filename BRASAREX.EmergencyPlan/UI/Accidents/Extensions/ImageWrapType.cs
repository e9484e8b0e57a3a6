namespace BRASAREX.EmergencyPlan.UI.Accidents.Extensions
{
    /// <summary>
    /// Тип обтекания текста картинки
    /// </summary>
    public enum ImageWrapType
    {
        /// <summary>
        ///  Встраивание
        /// </summary>
        Embedding,
        /// <summary>
        ///  Вокруг рамки
        /// </summary>
        FlowAround,
        /// <summary>
        ///  По контуру
        /// </summary>
        TightFlow,
        /// <summary>
        ///  Сквозное
        /// </summary>
        FlowPassage,
        /// <summary>
        ///  Сверху и снизу
        /// </summary>
        FlowAroundTopAndBottom,
        /// <summary>
        ///  За текстом
        /// </summary>
        UnderlinedBySubtext,
        /// <summary>
        ///  Перед текстом
        /// </summary>
        FloatingAboveText
    }
}
