/*
 * Adds a menu entry under the parent menu named Export, at order 3. Choosing it runs a fresh
 * ExportToTxtShellCommand with null arguments.
 */
using BRASAREX.CadIntegration.Shell_Commands;
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.CadIntegration
{
    internal sealed class ExportToTxtMenuItem : MenuItemBase
    {
        public override string Name
        {
            get { return "ExportSchemaToTxt"; }
        }

        public override string ParentMenuName
        {
            get { return "Export"; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Export Schema To TXT" : "Экспортировать схему в TXT";
            }
        }

        public override double OrderIndex
        {
            get { return 3; }
        }

        public override ImageSource Icon
        {
            // The drawing is loaded from the CSV export image resource on every read of Icon.
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/export_to_csv_16.xaml"); }
        }

        public override void Execute()
        {
            // A new command is created on each click, so no state carries over between exports.
            new ExportToTxtShellCommand().Execute(null);
        }
    }
}
