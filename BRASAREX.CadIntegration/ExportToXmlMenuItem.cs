/*
 * Adds a menu entry under the parent menu named Export, placed first with order 1. Choosing it
 * runs a new ExportToXmlShellCommand with null arguments.
 */
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    internal class ExportToXmlMenuItem : MenuItemBase
    {
        public override string Name
        {
            get { return "ExportSchemaToXml"; }
        }

        public override string ParentMenuName
        {
            get { return "Export"; }
        }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Export Schema To XML" : "Экспортировать схему в XML";
            }
        }

        public override double OrderIndex
        {
            get { return 1; }
        }

        public override ImageSource Icon
        {
            // The drawing is loaded from this pack URI on every read of Icon, not cached.
            get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/export_to_xml_16.xaml"); }
        }

        public override void Execute()
        {
            var command = new ExportToXmlShellCommand();
            // Passing null relies on the command's Execute only forwarding args to base.Execute.
            command.Execute(null);
        }
    }
}
