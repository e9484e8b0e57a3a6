using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда меню "Open From File".
    /// </summary>
    internal class OpenSchemaFromBrasarexFileMenuItem : MenuItemBase
    {
        #region MenuItemBase

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string Name => "OpenSchemaFromBrasarexFile";

        /// <summary>
        /// Наименование корневого пункта меню для команды.
        /// </summary>
        public override string ParentMenuName => "OpenSchema";

        /// <summary>
        /// Отображаемое наименование команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Open From File" : "Открыть схему из файла";

        /// <summary>
        /// Порядковый номер команды.
        /// </summary>
        public override double OrderIndex => 0;

        /// <summary>
        /// Иконка команды.
        /// </summary>
        public override ImageSource Icon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/open_from_file_16.xaml");

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        public override void Execute()
        {
            // The menu item only forwards to the command, so the open logic lives in one place for
            // both the menu and any hotkey bound to the command id.
            new OpenSchemaFromBrasarexFileCommand().Execute(null);
            // Called after the command so that base behaviour follows the opened schema.
            base.Execute();
        }
        #endregion
    }
}
