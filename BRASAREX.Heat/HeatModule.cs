/*
 * Registers the heat plugin with the host. Initialize binds the three calculation commands as
 * singleton IExternalMethod implementations, and Load binds the three caption modules as
 * IUITextModule. The display name follows the UI language, and the group name comes from the
 * common text module.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    public class HeatModule : ModuleInfoBase
    {
        public static readonly Guid IdValue = new Guid("a90ca579-c6f4-457c-8eec-9601a5de61aa");

        public override Guid Id => IdValue;

        public override void Initialize()
        {
            // Each of these commands is bound in singleton scope, so each command object is shared
            // rather than created per request.
            Kernel.Bind<IExternalMethod>().To<HeatModelCalculationMethod>().InSingletonScope();
            Kernel.Bind<IExternalMethod>().To<ContinueHeatModelCalculationMethod>().InSingletonScope();
            Kernel.Bind<IExternalMethod>().To<RockHeatModelCalculationMethod>().InSingletonScope();
        }

        public override string DisplayName => 
            IoC.LanguageIsEnglish
                ? "Heat simulation"
                : "Теплофизический расчет";

        public override string GroupName => 
            IoC.Language.Text(CommonUITextModule.ComponentsId);

        public override string IsLicensedStr => "EAAAAKr5F4lLfchdlup0RH41sBGF4wBvlEH7Uo6aYfOaOp9f";

        public override void Load()
        {
            // No scope is given here, unlike the command bindings in Initialize.
            Kernel.Bind<IUITextModule>().To<RockHeatModelCalculationText>();
            Kernel.Bind<IUITextModule>().To<HeatModelCalculationFormText>();
            Kernel.Bind<IUITextModule>().To<HeatCalculationContinueFormText>();
        }
    }
}
