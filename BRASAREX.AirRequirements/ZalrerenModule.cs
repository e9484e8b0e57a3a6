/*
 * Registers this module's air calculation methods, component calculations, property sections and
 * text modules with the shared kernel, and gives the host its identity, display name and group.
 * Several classes are bound to the same interface, so each one adds a binding to that interface
 * rather than replacing the one before it.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    public class ZalrerenModule : ModuleInfoBase
    {
        /// <summary>
        /// Being static, this value is shared by the Id override and any other code that needs it,
        /// and changing it gives the module a new identity.
        /// </summary>
        public static readonly Guid IdValue = new Guid("552935fe-b1cb-417c-95a5-05865b41928a");

        public override Guid Id => IdValue;

        public override void Initialize()
        {
            // With singleton scope, the kernel creates each method once and returns that instance
            // on later resolutions.
            Kernel.Bind<IAirCalculationMethod>().To<GorozubovskoeMethod>().InSingletonScope();
            Kernel.Bind<IAirCalculationMethod>().To<Galravex1Method>().InSingletonScope();
            Kernel.Bind<IAirCalculationMethod>().To<OctyabrskoeMethod>().InSingletonScope();
            Kernel.Bind<IAirCalculationMethod>().To<TalnahskoeMethod>().InSingletonScope();
            Kernel.Bind<IAirCalculationMethod>().To<KalargonskoeMethod>().InSingletonScope();

            // ToConstant binds an object that is already built, so every resolution returns this
            // same instance.
            Kernel.Bind<IAirComponentCalculation>().ToConstant(new ZalrerenEngineCalculation());
            Kernel.Bind<IAirComponentCalculation>().ToConstant(new ZalrerenDustCalculation());
            Kernel.Bind<IAirComponentCalculation>().ToConstant(new ZalrerenBlastingCalculation());
            Kernel.Bind<IAirComponentCalculation>().ToConstant(new ZalrerenFanCalculation());
            Kernel.Bind<IAirComponentCalculation>().ToConstant(new ZalrerenCameraCalculation());

            Kernel.Bind<IVisualObjectPropertiesSection>().To<ZalrerenBlastingProps>().InSingletonScope();
            Kernel.Bind<IVisualObjectPropertiesSection>().To<ZalrerenCameraProps>().InSingletonScope();
        }

        /// <summary>
        /// The language flag is read each time the property is accessed, so the name follows the
        /// current language.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Air requirements (Zalreren)" : "Расчет количества воздуха (Норникель)";

        public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

        public override string IsLicensedStr => "EAAAALqAxvvjGzfeGR/4Fa/p4SC5yFjayWxGJzyjZ4SCsNbh";

        public override void Load()
        {
            // No scope is given here, so these text modules get the kernel's default scope.
            Kernel.Bind<IUITextModule>().To<ZalrerenBlastingPropsText>();
            Kernel.Bind<IUITextModule>().To<ZalrerenCameraPropsText>();
        }
    }
}
