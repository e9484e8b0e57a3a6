using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда меню "Add Schema From Another File".
    /// </summary>
    internal class AddSchemaFromBrasarexFileMenuItem : MenuItemBase
    {
        #region MenuItemBase

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string Name => "AddSchemaFromBrasarexFile";

        /// <summary>
        /// Наименование корневого пункта меню для команды.
        /// </summary>
        public override string ParentMenuName => "AddSchema";

        /// <summary>
        /// Отображаемое наименование команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Add Schema From Another File" : "Добавить схему из файла";

        /// <summary>
        /// Порядковый номер команды.
        /// </summary>
        public override double OrderIndex => 0;

        /// <summary>
        /// Иконка команды.
        /// </summary>
        public override ImageSource Icon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/add_from_file_16.xaml");

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        public override void Execute()
        {
            // The command runs before base.Execute, so anything the base does afterwards sees the
            // schema already added.
            new AddSchemaFromBrasarexFileCommand().Execute(null);
            // The base is called after the command, so any base behaviour follows the command's
            // result.
            base.Execute();
        }
        #endregion
    }
}
