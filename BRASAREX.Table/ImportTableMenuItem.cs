/*
 * Menu entry in the AddSchema menu that starts the Excel table import; its caption and its action
 * both come from a new ImportTableShellCommand, which is executed with null arguments.
 */
namespace BRASAREX.Table
{
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Пункт меню "Добавить" для таблицы из файла Excel.
    /// </summary>
    internal class ImportTableMenuItem : MenuItemBase
    {
        public override string Name => "AddTableFromExcel";

        public override string ParentMenuName => "AddSchema";

        public override string DisplayName => new ImportTableShellCommand().DisplayName;

        public override double OrderIndex => 3.5;

        public override ImageSource Icon => null;

        public override void Execute()
        {
            new ImportTableShellCommand().Execute(null);
        }
    }
}
