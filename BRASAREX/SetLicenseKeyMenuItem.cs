/*
 * Adds a Service menu entry that runs the license-key command with a null parameter and then the
 * base menu-item execution.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows.Media;

namespace BRASAREX
{
    internal class SetLicenseKeyMenuItem : MenuItemBase
    {
        public override string Name => "SetLicenseKeys";

        public override string ParentMenuName => "Service";

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Set License Key";
                }

                return "Указать лицензионный ключ";
            }
        }

        /// <summary>
        /// An OrderIndex of -1 puts it ahead of the withdraw entry at -0.9 and of every other
        /// Service entry shown.
        /// </summary>
        public override double OrderIndex => -1;

        public override ImageSource Icon => null;

        public override void Execute()
        {
            new SetLicenseKeyCommand().Execute(null);

            base.Execute();
        }
    }
}
