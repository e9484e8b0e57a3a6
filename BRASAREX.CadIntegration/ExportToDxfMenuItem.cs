/*
 * Adds a DXF export entry under the Export menu. Choosing it creates a DXF export shell command
 * and runs it with a null parameter. The label is English when IoC.LanguageIsEnglish is true and
 * Russian otherwise.
 */
using System.Windows.Media;
using BRASAREX.CadIntegration;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Windows;
using BRASAREX.AirflowProperties;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// For exportation of schemas to DXF.
    /// </summary>
    internal class ExportToDxfMenuItem : MenuItemBase
    {
        #region Render stuff

        public override string Name { get { return "ExportSchemaToDxf"; } }
        public override string ParentMenuName { get { return "Export"; } }
        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Export Schema To DXF" : "Экспортировать схему в DXF"; } }
        /// <summary>
        /// OrderIndex 2 puts this entry before CSV (3) and Rallatec3D (4).
        /// </summary>
        public override double OrderIndex { get { return 2; } }

        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/export_to_dxf_16.xaml"); } }

        #endregion

        public override void Execute()
        {
            // A new command is built on every click instead of being resolved from the
            // IShellCommand bindings made in CadIntegrationModule.
            new ExportToDxfShellCommand().Execute(null);
        }
    }
}
