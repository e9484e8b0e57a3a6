/*
 * Registers the heat-simulation viewer's parts into the shared dependency container and exposes
 * the module's identity, display name, group name and licence string. Initialize adds bindings for
 * the ribbon tab, options form, property panels, delete and paste handlers, scene and heat display
 * modes, indicators, render templates, save, load and settings handlers, rib item types, shell
 * commands, physical quantities with their units, search queries and a humidity measurement type.
 * Load adds only the UI text modules. Both methods write to the same Kernel and read nothing back,
 * and this class declares no state besides the static identifier. The scope given to each binding
 * decides whether consumers share one object or get a new one.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    /// <summary>
    /// The four property overrides compute their values on each read, while Initialize and Load
    /// only add bindings and never remove or rebind one, so a service added here sits alongside any
    /// already registered for the same interface.
    /// </summary>
    public class HeatViewerModule : ModuleInfoBase
    {
        /// <summary>
        /// Static and readonly, so the identity can be read without creating the module and stays
        /// fixed for the whole process; Id hands back this same value every time.
        /// </summary>
        public static readonly Guid IdValue = new Guid("cc338366-0d02-4462-ac35-a9b765dc9dfe");

        public override Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        /// <summary>
        /// Bindings are added in source order and none is conditional, so the same set is
        /// registered regardless of language. Many interfaces receive several implementations here,
        /// for example fifteen ISceneDisplayMode types, so each of those is a multi-registration
        /// rather than one replaceable service.
        /// </summary>
        public override void Initialize()
        {
            // добавляем кнопки на вкладку ленты
            Kernel.Bind<IRibbonTab>().To<RibbonHeatTab>();

            //форма настроек
            Kernel.Bind<IOptionsForm>().To<HeatOptionsForm>();

            //панели свойств выделенных объектов на 3D-схеме модели
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibWallHeatProps());
            // Like the line above, these ToConstant bindings register the object built right here,
            // so all eleven panels are created once when Initialize runs and the same instance is
            // returned on every request; any state a panel keeps is shared by every caller.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibEndNodeHeatProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new HeaterProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new FireProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new CombustionEngineProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new CoolerProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new GasEmissionProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibHumidityProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibFrostbiteProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new ConveyorBeltProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new ConveyorDriveProps());
            
            //удаление объекта на 3D-схеме
            Kernel.Bind<IVisualObjectDeleteHandler>().To<HeatModelSourceDeleteHandler>().InTransientScope(); //удаление ИТ
            // Transient scope gives a new handler on each resolution, so nothing carries over from
            // one deletion to the next, unlike the singleton indicators further down.
            Kernel.Bind<IVisualObjectDeleteHandler>().To<HeatModelFanDeleteHandler>().InTransientScope(); //удаление вентиляторов

            //режимы отображения 3D-схемы модели
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeWallTemperatureMode>();
            // The scene display modes have no scope call, so their lifetime is the container's
            // default; all fifteen are implementations of one interface.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibHeatTransferFactorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<HeatModelViewMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeAirHumidityMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibNonStationaryHeatFactorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibUntouchedRockTemperatureMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibTSurveyAirQMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibFrostbiteIndexMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibTSurveyAirTDeltaMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsWithWrongAirTDeltaMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsFrostbiteRisksMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodesWithWrongAirTMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsGasConcentrationMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeMeasuredAirTMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayStationHumidityMode>();

            //индикаторы выделения объекта при оладывании курсора
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeMeasuredAirTIndicator>().InSingletonScope();
            // This end-node pre-render template is bound inside the indicator group; as a
            // singleton, its one instance is reused for every request.
            Kernel.Bind<IRibEndNodePreRenderTemplate>().To<RibEndNodeWithWrongAirTTemplate>().InSingletonScope();
            // Singleton indicators are built once by the container and then shared, so whatever
            // fields an indicator sets persist between uses.
            Kernel.Bind<IRibIndicator>().To<RibHeatTransferIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibPartCountIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibNonStationaryHeatFactorIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibUntouchedRockTemperatureIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibTSurveyAirQIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibFrostbiteIndexIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibTSurveyAirTDeltaIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeWallTemperatureIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeAirHumidityIndicator>().InSingletonScope();
            // StationHumidityIndicator is the only IRibItemIndicator registered in this module.
            Kernel.Bind<IRibItemIndicator>().To<StationHumidityIndicator>().InSingletonScope();

            //отображение объекта 3D-схемы на стадии отрисовки
            Kernel.Bind<IRibPostRenderTemplate>().To<RibAirTGradientTemplate>().InSingletonScope();
            // Eight post-render and three pre-render rib templates are registered; the split is
            // made by the interface bound, so moving a template between the groups means changing
            // its interface, not just its position.
            Kernel.Bind<IRibPostRenderTemplate>().To<RibSmokeTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibHumidityTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibApparentTGradientTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibAirDistributionGradientTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibHeatFrostbiteRisksTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibHeatGasConcentrationTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibsWithWrongAirTDeltaPostRenderTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibFrostbiteRisksTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibGasConcentrationTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibPartCountTemplate>().InSingletonScope();

            //сохранение модели
            Kernel.Bind<ISaveHandler>().To<HeatModelSaveHandler>();
            // Save handlers take the default scope, while the matching load handlers below are
            // singletons, so each load handler instance is reused for every load.
            Kernel.Bind<ISaveHandler>().To<RockHeatModelSaveHandler>();

            //загрузка модели
            Kernel.Bind<ILoadHandler>().To<HeatModelLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<RockHeatModelLoadHandler>().InSingletonScope();

            //типы лент для 3D-схемы
            Kernel.Bind<IRibItemTemplate>().To<Fire>();
            // Seven rib item types are bound by type with no scope call, among them Fire, whose
            // properties panel is registered near the top.
            Kernel.Bind<IRibItemTemplate>().To<Heater>();
            Kernel.Bind<IRibItemTemplate>().To<AirCooler>();
            Kernel.Bind<IRibItemTemplate>().To<ConveyorBelt>();
            Kernel.Bind<IRibItemTemplate>().To<ConveyorDrive>();
            Kernel.Bind<IRibItemTemplate>().To<CombustionEngine>();
            Kernel.Bind<IRibItemTemplate>().To<GasEmission>();

            //режимы отображения модели
            Kernel.Bind<IHeatDisplayMode>().To<DisplayAirTMode>();
            // Heat display modes are a separate interface from ISceneDisplayMode above; a type
            // bound in one list is not found through the other.
            Kernel.Bind<IHeatDisplayMode>().To<DisplaySmokeMode>();
            Kernel.Bind<IHeatDisplayMode>().To<DisplayRelativeHumidityMode>();
            Kernel.Bind<IHeatDisplayMode>().To<DisplayApparentAirTMode>();
            Kernel.Bind<IHeatDisplayMode>().To<DisplayFrostbiteRisksMode>();
            Kernel.Bind<IHeatDisplayMode>().To<DisplayGasConcentrationMode>();
            Kernel.Bind<IHeatDisplayMode>().To<DisplayAirDistributionMode>();
            Kernel.Bind<IHeatDisplayMode>().To<DisplayPartCountMode>();

            //обработка файла, который перетащили на 3D-схему
            Kernel.Bind<IFileDropHandler>().To<RockHeatModelFileDropHandler>().InSingletonScope();

            //обработка сохранения значений параметров и результатов расчета модели
            Kernel.Bind<ISettingsHandler>().To<SavingNodeAirTHandler>().InSingletonScope();
            // The four settings handlers are singletons, so each is created once and reused
            // whenever settings are handled.
            Kernel.Bind<ISettingsHandler>().To<SavingRibFrostbiteIndexHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<SavingRibQHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<SavingNodeGasConcentrationHandler>().InSingletonScope();

            //команды на вкладке ленты
            Kernel.Bind<IShellCommand>().To<ViewHeatCommand>();
            // Commands bound by type, like these, are created by the container, while the numbered
            // commands below are prebuilt constants.
            Kernel.Bind<IShellCommand>().To<CreateNewHeatModelCommand>();
            Kernel.Bind<IShellCommand>().To<EditRockHeatModelsCommand>();
            Kernel.Bind<IShellCommand>().To<LoadRockHeatModelsCommand>();
            Kernel.Bind<IShellCommand>().To<SaveRockHeatModelsCommand>();
            Kernel.Bind<IShellCommand>().To<SaveResultsToSchemeShellCommand>();
            Kernel.Bind<IShellCommand>().To<SaveEndNodeAirTemperatureShellCommand>();
            Kernel.Bind<IShellCommand>().To<CalculateCurrentHeatModelCommand>();
            // Each ViewNthHeatModelCommand is built with its own index, 1 through 9, and bound as
            // a constant, so exactly nine such commands exist; an index of 10 would need another
            // line.
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(1));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(2));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(3));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(4));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(5));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(6));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(7));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(8));
            Kernel.Bind<IShellCommand>().ToConstant(new ViewNthHeatModelCommand(9));

            //physical quantities (should be identical physical quantity in HeatEngineModule)
            Kernel.Bind<IPhysicalQuantity>().To<AirRelativeHumidityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RockHeatTransferFactorQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibRadiusQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RockThermalConductivityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<AirHeatCapacityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibWallAreaQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibEvaporationFactorEQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FuelHeatOfCombustionQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<ConveyorHeatShareQuantity>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantity>().To<AirHeatEmissionPowerQuantity>().InSingletonScope();

            // Units are listed in groups by quantity, and every unit is a singleton.
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirHeatEmissionPowerKWattUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirHeatEmissionPowerWattUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirHeatEmissionPowerBtuPerMinuteUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirHeatEmissionPowerBtuPerSecondUnit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<AirHeatCapacityJouleKgPerKelvinUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirHeatCapacityBtuPerLbFUnit>().InSingletonScope();

            // Relative humidity gets a single percent unit in this module.
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirRelativeHumidityPercentUnit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<RockThermalConductivityWattPerMeterKUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RockThermalConductivityBtuHourPerFtFUnit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<RockHeatTransferFactorWattPerM2KUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RockHeatTransferFactorBtuHourPerFt2FUnit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<RibRadiusMeterUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibRadiusFootUnit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<RibWallAreaM2Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibWallAreaFt2Unit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<FuelHeatOfCombustionMJoulePerKgUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FuelHeatOfCombustionBtuPerLbUnit>().InSingletonScope();

            Kernel.Bind<IPhysicalQuantityUnit>().To<RibEvaporationFactorESecondPerMeterUnit>().InSingletonScope();
            // These two kilocalorie units carry the names of the rock heat transfer factor and
            // rock thermal conductivity quantities, whose other units are bound above, giving each
            // of those quantities three units in total.
            Kernel.Bind<IPhysicalQuantityUnit>().To<RockHeatTransferFactorKCalPerM2HourCUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RockThermalConductivityKCalPerHourMeterCUnit>().InSingletonScope();

            // Conveyor heat share, like relative humidity and the evaporation factor, has a single
            // unit registered here.
            Kernel.Bind<IPhysicalQuantityUnit>().To<ConveyorHeatSharePercentUnit>().InSingletonScope();

            //search 
            Kernel.Bind<ISearchQuery>().To<WrongAirTDeltaSearch>().InSingletonScope(); //Nı¬ı рм-рр вне области неадекватности: узлы с неверно вычисляемыми параметрами при Δt ниже порогового значения
            Kernel.Bind<ISearchQuery>().To<WrongAirTSearch>().InSingletonScope(); //Nı¬ı рм-рр вне области неадекватности: узлы с неверно вычисляемыми параметрами при tA ниже порогового значения

            // The humidity measurement type and its properties panel are registered as a pair,
            // both singletons.
            Kernel.Bind<IMeasurementType>().To<HumidityMeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementPropsPanel>().To<HumidityMeasurementProps>().InSingletonScope();

            // A further end-node indicator added after the grouped sections; it joins the three
            // IRibEndNodeIndicator bindings above.
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeGasCIndicator>().InSingletonScope();
            // Transient like the delete handlers, so each paste gets a new handler.
            Kernel.Bind<IVisualObjectPasteHandler>().To<SourceSchedulePasteHandler>().InTransientScope();
        }

        public override string DisplayName
        {
            get
            {
                // Checked on every read, so the name follows the language in force at that moment;
                // any setting other than English yields the Russian text.
                if (IoC.LanguageIsEnglish)
                {
                    return "Heat simulation (the viewer)";
                }

                return "Теплофизический расчет (просмотр)";
            }
        }

        public override string GroupName
        {
            get
            {
                // The group title comes from the shared text lookup keyed by
                // CommonUITextModule.ComponentsId, so the module appears under whatever text that
                // id resolves to.
                return IoC.Language.Text(CommonUITextModule.ComponentsId);
            }
        }

        public override string IsLicensedStr
        {
            get
            {
                // Returns the same fixed string literal on every read; nothing in this class
                // builds or alters it.
                return "EAAAAKF2pkNzph0V2vdBc6To4Co1UIIvEO9fm4NufijZOsoJ";
            }
        }

        /// <summary>
        /// Adds only UI text modules, seventeen of them, whose names match the forms, panels and
        /// ribbon tab bound in Initialize; it binds nothing else.
        /// </summary>
        public override void Load()
        {
            Kernel.Bind<IUITextModule>().To<HeatOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<RibEndNodeHeatPropsText>();
            Kernel.Bind<IUITextModule>().To<HeatModelTimeLineText>();
            Kernel.Bind<IUITextModule>().To<GasEmissionPropsText>();
            Kernel.Bind<IUITextModule>().To<RibHumidityPropsText>();
            Kernel.Bind<IUITextModule>().To<RibFrostbitePropsText>();
            Kernel.Bind<IUITextModule>().To<RibHeatModelResultsFormText>();
            Kernel.Bind<IUITextModule>().To<HeatModelParamsFormText>();
            Kernel.Bind<IUITextModule>().To<HeatModelTypeSelectionFormText>();
            Kernel.Bind<IUITextModule>().To<CoolerPropsText>();
            Kernel.Bind<IUITextModule>().To<CombustionEnginePropsText>();
            Kernel.Bind<IUITextModule>().To<FirePropsText>();
            Kernel.Bind<IUITextModule>().To<HeaterPropsText>();
            Kernel.Bind<IUITextModule>().To<RibbonHeatTabText>();
            Kernel.Bind<IUITextModule>().To<ConveyorBeltPropsText>();
            Kernel.Bind<IUITextModule>().To<HumidityMeasurementPropsText>();
            Kernel.Bind<IUITextModule>().To<SavingResultsToModelParamsFormText>();
        }
    }
}
