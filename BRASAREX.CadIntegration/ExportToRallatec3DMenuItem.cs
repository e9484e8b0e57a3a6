using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using BRASAREX.AirflowProperties;
using BRASAREX.CadIntegration.Shell_Commands;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// For optional exportation of schemas to Rallatec3D.
    /// </summary>
    internal sealed class ExportToRallatec3DMenuItem : MenuItemBase
    {
        #region Render stuff

        /// <summary>
        /// This menu item exports to Rallatec3D even though the file name refers to Ventsim.
        /// </summary>
        public override string Name { get { return "ExportSchemaToRallatec3D"; } }
        public override string ParentMenuName { get { return "Export"; } }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                    ? "Export Schema To Rallatec3D"
                    : "Экспортировать схему в Rallatec3D";
            }
        }

        /// <summary>
        /// OrderIndex 4 places this entry last among the export entries.
        /// </summary>
        public override double OrderIndex { get { return 4; } }

        /// <summary>
        /// Uses the same icon resource as CSV export.
        /// </summary>
        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/export_to_csv_16.xaml"); } }

        #endregion

        /// <summary>
        /// Hands off to the Rallatec3D shell command with a null parameter.
        /// </summary>
        public override void Execute()
        {
            new ExportToRallatec3DShellCommand().Execute(null);
        }
    }
}
