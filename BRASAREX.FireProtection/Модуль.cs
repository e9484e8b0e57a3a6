/*
 * Registers the fire-protection symbol set with the dependency container. Initialize binds each
 * map symbol template, three scene display modes and one post-render template under their shared
 * interfaces, while Load binds only the localized text module. The module reports a fixed
 * identifier, a display name chosen by the current UI language, and a group name looked up through
 * the language service.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    public class Модуль : ModuleInfoBase
    {
	/// <summary>
	/// IdValue is an instance field, so each module object builds its own Guid from the same
	/// literal. Id returns it unchanged.
	/// </summary>
	public readonly Guid IdValue = new Guid("a325bfb0-099d-4156-a19c-f246ac11659d");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override void Initialize()
        {
            // Each Bind adds another implementation under the same interface, so all the symbols
            // below are registered side by side.
            Kernel.Bind<IRibItemTemplate>().To<WaterDuctValve>();
            Kernel.Bind<IRibItemTemplate>().To<AirDuctValve>();
            Kernel.Bind<IRibItemTemplate>().To<FireCrane>();
            Kernel.Bind<IRibItemTemplate>().To<Fireplug>();
            Kernel.Bind<IRibItemTemplate>().To<TransitionLocation>();
            Kernel.Bind<IRibItemTemplate>().To<FoamGeneratorPlant>();
            Kernel.Bind<IRibItemTemplate>().To<FireFightingRoadTrain>();
            Kernel.Bind<IRibItemTemplate>().To<VGKMobilePoint>();
            Kernel.Bind<IRibItemTemplate>().To<VGKStationaryPoint>();
            Kernel.Bind<IRibItemTemplate>().To<FireFightingTrain>();
            Kernel.Bind<IRibItemTemplate>().To<PhoneInstallationLocation>();
            Kernel.Bind<IRibItemTemplate>().To<RadioCommunicationLocation>();
            Kernel.Bind<IRibItemTemplate>().To<TVLocation>();
            Kernel.Bind<IRibItemTemplate>().To<IrrigationPlant>();
            Kernel.Bind<IRibItemTemplate>().To<WaterCurtain>();
            Kernel.Bind<IRibItemTemplate>().To<SandBox>();
            Kernel.Bind<IRibItemTemplate>().To<ExplosiveMaterialsStorage>();
            Kernel.Bind<IRibItemTemplate>().To<ConnectionPointFireExtinguishingTechnique>();
            // This template is reached through the AdvancedRibItems qualifier, but it still joins
            // the same IRibItemTemplate list as the others.
            Kernel.Bind<IRibItemTemplate>().To<AdvancedRibItems.WaterReducerTemplate>();
            Kernel.Bind<IRibItemTemplate>().To<RespiratorsStorage>();
            Kernel.Bind<IRibItemTemplate>().To<SelfRescuersStorage>();
            Kernel.Bind<IRibItemTemplate>().To<FireExtinguishersLocation>();
            Kernel.Bind<IRibItemTemplate>().To<FireFightingMaterialsStorage>();

            // The three display modes are bound in the same side-by-side way as the symbols above,
            // so each Bind adds a mode rather than replacing one.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayDuctsMode>();
            // WaterDuctValve uses this mode's id both to decide visibility and as its creation
            // mode. Removing this binding makes that symbol unavailable.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayPipesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayCoalFireProtectionMode>();

            Kernel.Bind<IRibPostRenderTemplate>().To<FireProtectionTemplate>();
        }

        public override string DisplayName
        {
            // Only the Russian name carries the standard reference. The English name is a plain
            // label.
            get { return IoC.LanguageIsEnglish ? "Fire protection" : "Противопожарная защита (ГОСТ 2.856-75)"; }
        }

        public override string GroupName
        {
            // Unlike DisplayName, this text is looked up by key through the language service, so
            // its wording is resolved at each read rather than fixed here.
            get { return IoC.Language.Text(CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr
        {
            get { return "EAAAAFpEkxzVgWFtrDpbLuRj8/DVqcuG9WDp+LUvQBa8KlEb"; }
        }

        /// <summary>
        /// Registers only the localized texts; the symbol and mode bindings are made in Initialize.
        /// </summary>
        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<FireProtectionText>();
        }
    }
}
