namespace BRASAREX.SchemaEditor
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Перечисление, определяющее способ выбора объектов в анализе
    /// </summary>
    internal enum ObjectCategories
    {
        /// <summary>
        /// Все выработки
        /// </summary>
        [TextId("cc10aa0c-953e-4d18-96fa-d4cd43fe0e8a")]
        All = 0,

        /// <summary>
        /// Только видимые выработки
        /// </summary>
        [TextId("ee577725-f903-4fd4-a451-4a6410725a9c")]
        VisibleOnly,

        /// <summary>
        /// Только выделенные выработки
        /// </summary>
        [TextId("b735665d-7757-4bd8-8d20-b968b5091886")]
        SelectedOnly,
    }
}
