/*
 * Adds an entry under the AddSchema menu that opens the CSV import form as a modal dialog. Its
 * label is picked from the current UI language each time it is read, and its icon is loaded from a
 * packed XAML resource on every read of Icon.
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
    /// For optional importation of schemas from CSV.
    /// </summary>
    internal class AddFromCsvMenuItem : MenuItemBase
    {
        #region Render stuff

        public override string Name { get { return "AddSchemaFromCsv"; } }
        public override string ParentMenuName { get { return "AddSchema"; } }
        public override string DisplayName { get { return IoC.LanguageIsEnglish ? "Add Schema From CSV" : "Добавить схему из CSV"; } }
        /// <summary>
        /// Entries under AddSchema are ordered by this value: XML is 3, DXF 3.1, CSV 3.2 and TXT
        /// 3.3, so CSV comes third.
        /// </summary>
        public override double OrderIndex { get { return 3.2; } }

        public override ImageSource Icon
        { get { return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/add_from_csv_16.xaml"); } }

        #endregion

        public override void Execute()
        {
            // ShowDialog blocks until the form closes, and its result is discarded, so the import
            // itself happens inside the form.
            new ImportFromCsvForm
            {
                Owner = IoC.Shell.OwnerForDialogs
            }.ShowDialog();
        }
    }
}
