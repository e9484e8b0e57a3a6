/*
 * Adds the DXF entry under the AddSchema menu. Choosing it creates a new DXF import shell command
 * and runs it with a null parameter, instead of opening a form here. The label is English when
 * English is selected and Russian otherwise.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.CadIntegration;
using System.Xml.Serialization;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using BRASAREX.AirflowProperties;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// For optional importation of schemas from Dxf.
    /// </summary>
    internal class AddFromDxfMenuItem : MenuItemBase
    {
        #region Render stuff

        public override string Name
        { get { return "AddSchemaFromDxf"; } }

        public override string ParentMenuName
        { get { return "AddSchema"; } }

        public override string DisplayName
        { get { return IoC.LanguageIsEnglish ? "Add Schema From DXF" : "Добавить схему из DXF"; } }

        /// <summary>
        /// 3.1 puts this entry after XML (3) and before CSV (3.2) and TXT (3.3) under AddSchema.
        /// </summary>
        public override double OrderIndex
        { get { return 3.1; } }

        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/add_from_dxf_16.xaml"); } }

        #endregion

        public override void Execute()
        {
            new AddFromDxfShellCommand().Execute(null);
        }
    }
}
