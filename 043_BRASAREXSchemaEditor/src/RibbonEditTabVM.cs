namespace BRASAREX.SchemaEditor
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Модель представления вкладки "Правка"; одна на программу.
    /// </summary>
    internal class RibbonEditTabVM : ViewModelBase
    {
        private static RibbonEditTabVM _default;

        private EditSelectedObjectShellCommand _editSelectedObjectCommand;

        public static RibbonEditTabVM Default => _default ?? (_default = new RibbonEditTabVM());

        /// <summary>
        /// Показ панели свойств выделенного объекта.
        /// </summary>
        public EditSelectedObjectShellCommand EditSelectedObjectCommand
            => _editSelectedObjectCommand ?? (_editSelectedObjectCommand = new EditSelectedObjectShellCommand());

        /// <summary>
        /// Включает режим редактирования схемы, если он ещё не включён.
        /// </summary>
        public void TurnEditModeOn()
        {
            if (!IoC.Scene.HasDisplayModeEnabled(DisplayEditMode.ModeId))
                IoC.Scene.EnableDisplayMode(DisplayEditMode.ModeId);
        }
    }
}
