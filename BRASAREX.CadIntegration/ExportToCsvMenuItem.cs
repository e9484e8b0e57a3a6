/*
 * Adds a CSV export entry under the Export menu that runs a newly created CSV export shell command
 * with a null parameter. Its label follows the UI language, and its icon is loaded from a packed
 * XAML resource on every read.
 */
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.CadIntegration;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// For optional exportation of schemas to csv.
    /// </summary>
    internal sealed class ExportToCsvMenuItem : MenuItemBase
    {
        #region Render stuff

        public override string Name { get { return "ExportSchemaToCsv"; } }
        public override string ParentMenuName { get { return "Export"; } }
        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Export Schema To CSV" : "Экспортировать схему в CSV"; } }
        /// <summary>
        /// OrderIndex 3 follows DXF (2) and precedes Rallatec3D (4).
        /// </summary>
        public override double OrderIndex { get { return 3; } }

        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/export_to_csv_16.xaml"); } }

        #endregion

        public override void Execute()
        {
            // A new command instance is created on each click; it is not taken from the container
            // bindings made in CadIntegrationModule.
            new ExportToCsvShellCommand().Execute(null);
        }
    }
}
