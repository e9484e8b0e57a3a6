/*
 * Adds a Service menu entry, ordered at -0.9 just after the license-key entry, that runs the
 * activation-withdrawal command with a null parameter and then the base menu-item execution.
 */
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class WithdrawActivationMenuItem : MenuItemBase
    {
        public override string Name => "WithdrawActivation";

        public override string ParentMenuName => "Service";

        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                {
                    return "Return Current License";
                }

                return "Вернуть клиентскую лицензию";
            }
        }

        public override double OrderIndex => -0.9;

        public override ImageSource Icon => null;

        public override void Execute()
        {
            // The base execution runs only after the withdrawal command returns.
            new WithdrawActivationCommand().Execute(null);

            base.Execute();
        }
    }
}
