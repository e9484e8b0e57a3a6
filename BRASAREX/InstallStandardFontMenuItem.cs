/*
 * Adds a Service menu entry, ordered at 10, that runs the standard-font installation command and
 * then the base menu-item execution.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class InstallStandardFontMenuItem : MenuItemBase
    {
        public override string Name => "SetLicenseKeys";

        public override string ParentMenuName => "Service";

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Install Standard Font";
                }

                return "Установить чертежные шрифты (ГОСТ 2.304-81)";
            }
        }

        public override double OrderIndex => 10;

        public override ImageSource Icon => null;

        public override void Execute()
        {
            // The command receives a null parameter, and base.Execute runs only after it returns.
            new InstallStandardFontCommand().Execute(null);

            base.Execute();
        }
    }
}
