namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Object scopes; the TextId on each member supplies its localized label.
    /// </summary>
    public enum ObjectCategories
    {
        /// <summary>
        /// All objects, visible or not
        /// </summary>
        [TextId("cc10aa0c-953e-4d18-96fa-d4cd43fe0e8a")]
        All,
        /// <summary>
        /// Only visible objects
        /// </summary>
        [TextId("ee577725-f903-4fd4-a451-4a6410725a9c")]
        VisibleOnly,
        /// <summary>
        /// Objects that are currently selected on scene
        /// </summary>
        [TextId("b735665d-7757-4bd8-8d20-b968b5091886")]
        SelectedOnly,
    }
}
