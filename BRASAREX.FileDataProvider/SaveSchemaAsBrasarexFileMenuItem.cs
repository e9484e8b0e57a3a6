using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.FileDataProvider
{
    /// <summary>
    /// Команда меню "Save As".
    /// </summary>
    internal class SaveSchemaAsBrasarexFileMenuItem : MenuItemBase
    {
        #region MenuItemBase

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string Name => "SaveSchemaAsBrasarexFile";

        /// <summary>
        /// Наименование корневого пункта меню для команды.
        /// </summary>
        public override string ParentMenuName => "SaveSchemaAs";

        /// <summary>
        /// Отображаемое наименование команды.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Save Schema to Another File" : "Сохранить схему в файл";

        /// <summary>
        /// Порядковый номер команды.
        /// </summary>
        public override double OrderIndex => 1;

        /// <summary>
        /// Иконка команды.
        /// </summary>
        public override ImageSource Icon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/save_to_file_16.xaml");

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        public override void Execute()
        {
            // Save logic sits in the command; this item only places it under SaveSchemaAs with
            // order 1.
            new SaveSchemaAsBrasarexFileCommand().Execute(null);
            // Called after the save command completes.
            base.Execute();
        }
        #endregion
    }
}
