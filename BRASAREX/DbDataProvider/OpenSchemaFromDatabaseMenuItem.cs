/*
 * Menu item placed under the OpenSchema menu, with an English or Russian caption by UI language.
 * Running it executes OpenSchemaFromDatabaseCommand with a null parameter.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Backstage item "Open From Database" under OpenSchema.
    /// </summary>
    internal class OpenSchemaFromDatabaseMenuItem : MenuItemBase
    {
        public override string Name => "OpenSchemaFromDatabase";

        public override string ParentMenuName => "OpenSchema";

        public override string DisplayName => IoC.LanguageIsEnglish ? "Open From Database" : "Открыть схему из базы данных";

        public override double OrderIndex => 2;

        public override ImageSource Icon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/open_from_file_16.xaml");

        public override void Execute()
        {
            // The command runs first, and the base item's Execute follows once the command
            // returns.
            new OpenSchemaFromDatabaseCommand().Execute(null);
            base.Execute();
        }
    }
}
