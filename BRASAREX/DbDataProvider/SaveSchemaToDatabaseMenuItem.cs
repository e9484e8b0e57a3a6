/*
 * Adds a backstage entry under the SaveSchemaAs menu that runs the database save command and then
 * the base item's own execution; its caption follows the UI language, and OrderIndex 2 sets its
 * place among the items under that parent.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Backstage item "Save Schema to Database" under SaveSchemaAs.
    /// </summary>
    internal class SaveSchemaToDatabaseMenuItem : MenuItemBase
    {
        public override string Name => "SaveSchemaToDatabase";

        public override string ParentMenuName => "SaveSchemaAs";

        public override string DisplayName => IoC.LanguageIsEnglish ? "Save Schema to Database" : "Сохранить схему в базу данных";

        public override double OrderIndex => 2;

        public override ImageSource Icon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/save_to_file_16.xaml");

        public override void Execute()
        {
            // The save command runs first, with a null parameter, and only then does base.Execute
            // run.
            new SaveSchemaToDatabaseCommand().Execute(null);
            base.Execute();
        }
    }
}
