/*
 * Adds a Service menu entry that runs the interface-language shell command with a null parameter
 * and then the base menu-item execution.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class ChangeUILanguageMenuItem : MenuItemBase
    {
        public override string Name => "ChangeUILanguage";

        public override string ParentMenuName => "Service";

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Change User Interface Language";
                }

                return "Сменить язык интерфейса";
            }
        }

        /// <summary>
        /// Among the Service entries shown, this places it after the license items at -1 and -0.9
        /// and before the font item at 10.
        /// </summary>
        public override double OrderIndex => 3;

        public override ImageSource Icon => null;

        public override void Execute()
        {
            new ChangeUILanguageShellCommand().Execute(null);

            base.Execute();
        }
    }
}
