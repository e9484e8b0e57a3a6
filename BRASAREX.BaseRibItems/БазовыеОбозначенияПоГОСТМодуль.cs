/*
 * Module that registers the basic GOST rib item set with the Ninject kernel. Initialize binds two
 * property sections, the airflow, leakage, station, fan, jumper and door templates, the station
 * and rib arrow display modes, and the missing-fan checkup rule. Load separately binds two UI text
 * modules. The display name is chosen by UI language on each read.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Modules;

namespace BRASAREX.BaseRibItems
{
    public class БазовыеОбозначенияПоГОСТМодуль : ModuleInfoBase
    {
        public readonly Guid IdValue = new Guid("076643ea-73a0-4483-8a7b-b37bc6646527");

        public override Guid Id => IdValue;

        public override void Initialize()
        {
            // Property sections are bound as constants, so one instance of each serves every
            // resolution.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new ArrowProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new StationProps());

            // Templates use plain To bindings with no scope. Under Ninject's default transient
            // scope, each resolution creates a new template instance.
            Kernel.Bind<IRibItemTemplate>().To<UsedAirflow>();
            Kernel.Bind<IRibItemTemplate>().To<FreshAirflow>();
            Kernel.Bind<IRibItemTemplate>().To<InputLeakage>();
            Kernel.Bind<IRibItemTemplate>().To<OutputLeakage>();
            Kernel.Bind<IRibItemTemplate>().To<Station>();
            Kernel.Bind<IRibItemTemplate>().To<TemporaryFan>();

            Kernel.Bind<IRibItemTemplate>().To<StationaryFan>();

            Kernel.Bind<IRibItemTemplate>().To<NoMaterialBlindJumper>();
            Kernel.Bind<IRibItemTemplate>().To<CementBlindJumper>();
            Kernel.Bind<IRibItemTemplate>().To<WoodBlindJumper>();
            Kernel.Bind<IRibItemTemplate>().To<BrickBlindJumper>();
            Kernel.Bind<IRibItemTemplate>().To<MetallicBlindJumper>();

            Kernel.Bind<IRibItemTemplate>().To<NoMaterialAdjustableWindowVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<CementAdjustableWindowVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<WoodAdjustableWindowVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<BrickAdjustableWindowVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<MetallicAdjustableWindowVentilationDoor>();

            Kernel.Bind<IRibItemTemplate>().To<NoMaterialAutomaticVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<CementAutomaticVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<WoodAutomaticVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<BrickAutomaticVentilationDoor>();
            Kernel.Bind<IRibItemTemplate>().To<MetallicAutomaticVentilationDoor>();

            Kernel.Bind<ISceneDisplayMode>().To<DisplayStationMode>();
            // Registers the mode whose ModeId the airflow templates check for visibility.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibArrowsMode>();

            // Singleton scope keeps one instance of the rule for the kernel's lifetime, unlike the
            // transient templates above.
            Kernel.Bind<ICheckupRule>().To<NoFanOnSchema>().InSingletonScope();

        }

        public override string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                    return "Основные объекты на выработках (ГОСТ 2.856-75)";
                return "Standard equipment";
            }
        }

        public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

        public override string IsLicensedStr => "EAAAACEH70/g3ItGadljxmphayFCJvQc7gjpy5rkPcb7uGtd";

        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<StationPropsText>();
            Kernel.Bind<IUITextModule>().To<ArrowPropsText>();
        }
    }
}
