/*
 * Adds the TXT import entry under the AddSchema menu, which opens its import form as a modal
 * dialog owned by the shell's dialog owner window. Unlike the other entries shown, this class is
 * public. Its label and icon are produced again on each property read.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using BRASAREX.AirflowProperties;
using BRASAREX.CadIntegration;
using BRASAREX.CadIntegration.UI.Import_From_Ventsim;
using BRASAREX.WelmeRen.Common;
using Microsoft.Win32;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// For optional importation of schemas from TXT.
    /// </summary>
    public class AddFromVentsimItem : MenuItemBase
    {
        #region Render stuff

        public override string Name { get { return "AddSchemaFromVentsim"; } }
        public override string ParentMenuName { get { return "AddSchema"; } }
        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Add Schema From TXT" : "Добавить схему из TXT"; } }
        /// <summary>
        /// 3.3 is the largest order value among the AddSchema entries shown, so TXT comes last.
        /// </summary>
        public override double OrderIndex { get { return 3.3; } }

        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/add_from_ventsim_16.xaml"); } }

        #endregion

        public override void Execute()
        {
            // The dialog result is not checked, so the form itself carries out or cancels the
            // import.
            new ImportFromVentsimForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            }.ShowDialog();
        }
    }
}
