/*
 * Adds an entry under the Export menu that opens ExportStationsDataToCsvForm as a modal dialog
 * owned by the shell's dialog owner window. The label follows the language setting, and the icon
 * is loaded from a XAML drawing resource in the application package.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal class ExportStationsDataToCsvMenuItem : MenuItemBase
    {
        public override string Name => "ExportStationsDataToCsv";
        public override string ParentMenuName => "Export";

        public override string DisplayName => !IoC.LanguageIsEnglish
          ? "Экспортировать данные с замерных станций в CSV"
          : "Export Stations Data To Csv";
        public override double OrderIndex => 5;

        public override ImageSource Icon => UIHelpers
            .LoadDrawing(
              "pack://application:,,,/BRASAREX;component/Images/export_to_csv_16.xaml");

        public override void Execute()
        {
            // Setting Owner keeps the dialog tied to the main shell window.
            var form = new ExportStationsDataToCsvForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            // Blocks until the form closes. The dialog result is not used.
            form.ShowDialog();
        }
    }
}
