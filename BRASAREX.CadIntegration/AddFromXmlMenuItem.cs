/*
 * Adds the XML import entry under the AddSchema menu and hands the work to a newly created XML
 * import shell command, called with a null parameter.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// For optional importation of schemas from XML.
    /// </summary>
    internal class AddFromXmlMenuItem : MenuItemBase
    {
        #region Render stuff

        public override string Name { get { return "AddSchemaFromXml"; } }
        public override string ParentMenuName { get { return "AddSchema"; } }
        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Add Schema From XML" : "Добавить схему из XML"; } }
        /// <summary>
        /// 3 is the smallest order value among the AddSchema entries shown, so XML comes first,
        /// ahead of DXF (3.1), CSV (3.2) and TXT (3.3).
        /// </summary>
        public override double OrderIndex { get { return 3; } }

        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/add_from_xml_16.xaml"); } }

        #endregion

        public override void Execute()
        {
            new AddFromXmlShellCommand().Execute(null);
        }
    }
}
