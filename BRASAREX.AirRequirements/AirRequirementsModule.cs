/*
 * Registers the air-requirements feature with the module's dependency-injection kernel. Other code
 * then finds checkup rules, calculation factors and methods, per-component calculations, component
 * types, quantities and units, display modes, indicators, templates, property sections, reports
 * and persistence handlers by asking the kernel for an interface. Initialize makes the core
 * bindings and one static call on MinQIndicator, and Load adds the UI text modules. Most
 * interfaces get several implementations, so a request for all of them returns each one.
 * Interfaces bound once can be requested singly. Beyond its fixed identifier, the module keeps no
 * state of its own.
 */
namespace BRASAREX.AirRequirements
{
    using System;
    using BRASAREX.AirRequirements;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Derives from ModuleInfoBase and describes the module to the host through Id, DisplayName,
    /// GroupName and IsLicensedStr. Initialize and Load both write into the same Kernel. Nothing in
    /// this class fixes when either method runs, so no binding made in one of them may be assumed
    /// to exist while the other runs.
    /// </summary>
    public class AirRequirementsModule: ModuleInfoBase
    {
        /// <summary>
        /// Идентификатор модуля
        /// </summary>
        public static readonly Guid IdValue = new Guid("ddace673-6653-4ba4-9664-99941e4d46e9");
        /// <summary>
        /// Returns the static IdValue, so code holding an instance and code holding none see the
        /// same Guid. Changing that literal gives the module a different identity wherever Id or
        /// IdValue is compared.
        /// </summary>
        public override Guid Id { get { return IdValue; } }

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Initialize()
        {
            // Each line adds one more ICheckupRule binding rather than replacing the previous one.
            // A request for all rules yields one instance of each of these five, while a request
            // for a single ICheckupRule is ambiguous, because Ninject refuses to choose among
            // several matching bindings. InSingletonScope makes the kernel build each rule on
            // first request and hand back that same object afterwards, so any state a rule keeps
            // in fields is shared by every check.
            this.Kernel.Bind<ICheckupRule>().To<MinQSpecifiedRule>().InSingletonScope();
            this.Kernel.Bind<ICheckupRule>().To<SectionMinQRule>().InSingletonScope();
            this.Kernel.Bind<ICheckupRule>().To<NoFactorsAirQuantityCalculationRule>().InSingletonScope();  
            this.Kernel.Bind<ICheckupRule>().To<MineSectionsWithoutQminRule>().InSingletonScope();
            this.Kernel.Bind<ICheckupRule>().To<MineSectionsWithoutCertainQminRule>().InSingletonScope();

            //templates
            this.Kernel.Bind<IRibPreRenderTemplate>().To<VentModeColorInsideTemplate>().InSingletonScope();
            // The inside and border pre-render templates are bound to two different interfaces
            // with one implementation each. That lets each be requested as a single instance,
            // which a second binding on either interface would break.
            this.Kernel.Bind<IRibBorderPreRenderTemplate>().To<VentModeColorOnBordersTemplate>().InSingletonScope();

            // Unlike the To<...>().InSingletonScope() bindings, these twelve property sections are
            // created with new while Initialize runs. Their constructors therefore run even if no
            // section is ever requested, and they get no constructor arguments from the kernel.
            // The kernel hands out that same object on every request.
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new PeopleProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new VMinProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new EngineProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new DustProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new GasEmissionProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new SealProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new FanProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new MassBlastingProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new QMinProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new TmaxProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new BlastingProps());
            this.Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new CameraProps());

            // Quantities and units are bound as two flat lists of singletons, and nothing here
            // ties a unit to its quantity. A new quantity and each of its units therefore need
            // their own lines in both lists.
            this.Kernel.Bind<IPhysicalQuantity>().To<VentPeriodQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<EngineStayTimeQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<DuctDiameterQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<ExplosiveFumesQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<ExplosiveMassQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<LoadingPerformanceQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<ProductivityQuantity>().InSingletonScope();
            // The Units.Dalnora names are only partly qualified. They resolve against the
            // enclosing namespaces, starting from BRASAREX.AirRequirements, because the using
            // directives import only BRASAREX.AirRequirements and BRASAREX.WelmeRen.Common. Moving
            // this class to another namespace can stop these names from resolving.
            this.Kernel.Bind<IPhysicalQuantity>().To<Units.Dalnora.Gas_reservoirs.GasReservoirsQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<Units.Dalnora.Gas_reservoirs.KeroseneConsumptionQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<Units.Dalnora.OutputPower.OutputPowerQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<VolumeOfCylindersQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<ExhaustPipeAreaQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<BatteryCapacityQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<ElectrodeConsumptionQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<RelativeGasContentQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<MinerSpeedQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<GasContentQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<DustContentQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<AcetyleneConsumptionQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<AbrasiveWheelDQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<Units.Dalnora.Volume.BrokenRockMassQuantity>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantity>().To<Units.Dalnora.Volume.VolumeWeightOfBrokenRockMassQuantity>().InSingletonScope();

            // The units do not follow the order of the quantities: output power, productivity and
            // broken-rock volume weight come first, and some quantities have up to four units,
            // such as duct diameter in metres, feet, millimetres and inches. Any code that shows
            // these units in order should not assume they are grouped here.
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<OutputPowerMeterUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ProductivityQuantityPerMinuteUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VolumeWeightOfBrokenRockMassM3PerTonUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VentPeriodMinuteUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<EngineStayTimeSecondUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<EngineStayTimeMinuteUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VentPeriodSecondUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<DuctDiameterMeterUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<DuctDiameterFootUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<DuctDiameterMmUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<DuctDiameterInUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosiveFumesLiterPerKgUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosiveFumesFt3PerLbUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosiveMassKgUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosiveMassLbUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<LoadingPerformanceTonPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<Units.Dalnora.Gas_reservoirs.GasReservoirsM3PerTonUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<KeroseneConsumptionLiterPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<LoadingPerformanceTonPerMinuteUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<LoadingPerformanceShortTonPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<LoadingPerformanceLongTonPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VolumeOfCylindersM3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VolumeOfCylindersLiterUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VolumeOfCylindersCm3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<VolumeOfCylindersIn3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExhaustPipeAreaM2Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExhaustPipeAreaCm2Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ExhaustPipeAreaIn2Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<BatteryCapacityAmpereHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<BatteryCapacityCoulombUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ElectrodeConsumptionKgPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ElectrodeConsumptionGPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<ElectrodeConsumptionLbPerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<RelativeGasContentM3PerTonUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<RelativeGasContentFt3PerTonUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<RelativeGasContentFt3PerShortTonUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<RelativeGasContentFt3PerLongTonUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<MinerSpeedMeterPerMinuteUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<MinerSpeedFeetPerMinuteUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<GasContentM3PerM3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<GasContentFt3PerFt3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<DustContentMgPerM3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<DustContentOzPerFt3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<AcetyleneConsumptionM3PerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<AcetyleneConsumptionFt3PerHourUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<AbrasiveWheelDMmUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<AbrasiveWheelDInUnit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<BrokenRockMassIn3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<BrokenRockMassCm3Unit>().InSingletonScope();
            this.Kernel.Bind<IPhysicalQuantityUnit>().To<BrokenRockMassM3Unit>().InSingletonScope();


            // AirService is the only IAirCalculationService binding, so the service can be
            // requested singly. With singleton scope, every consumer shares one AirService and
            // whatever state it keeps between calls.
            this.Kernel.Bind<IAirCalculationService>().To<AirService>().InSingletonScope();
            // The six scene display modes, two rib item indicators and fifteen rib item templates
            // that follow are multi-bindings like the checkup rules. Each is a single shared
            // instance returned when all implementations of its interface are requested.
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplayComponentsMode>().InSingletonScope();
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplayComponentMinQsMode>().InSingletonScope();
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplaySealLeakageMode>().InSingletonScope();
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplayVentModeColorInsideMode>().InSingletonScope();
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplayVentModeColorOnBordersMode>().InSingletonScope();
            this.Kernel.Bind<ISceneDisplayMode>().To<DisplayNotUsedComponentsMode>().InSingletonScope();
            this.Kernel.Bind<IRibItemIndicator>().To<ComponentMinQIndicator>().InSingletonScope();
            this.Kernel.Bind<IRibItemIndicator>().To<SealLeakageIndicator>().InSingletonScope();
            // Matching by name, these fifteen templates cover fifteen of the eighteen component
            // types bound below. AuxiliaryFan, AutomaticVentDoor and Seal have no template in this
            // list, so adding a component type means adding its entry to each list where it should
            // appear.
            this.Kernel.Bind<IRibItemTemplate>().To<PeopleTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<VMinTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<EngineTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<DustTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<BlastingTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<MassBlastingTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<CameraTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<CH4EmissionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<COEmissionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<CO2EmissionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<H2SEmissionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<NOxEmissionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<SO2EmissionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<DiffusionTemplate>().InSingletonScope();
            this.Kernel.Bind<IRibItemTemplate>().To<MinerTemplate>().InSingletonScope();

            //факторы
            this.Kernel.Bind<IAirCalculationFactor>().To<O2Factor>().InSingletonScope();
            // Each of the fourteen factors is one shared instance, so anything a factor stores in
            // fields is seen by every calculation that reads it through the kernel.
            this.Kernel.Bind<IAirCalculationFactor>().To<VMinFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<CH4Factor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<COFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<NOxFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<H2SFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<SO2Factor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<HeatFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<DustFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<CO2Factor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<RecSeparationFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<SeparationFactor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<MnO2Factor>().InSingletonScope();
            this.Kernel.Bind<IAirCalculationFactor>().To<BatteryGasFactor>().InSingletonScope();


            //методы расчета воздуха
            this.Kernel.Bind<IAirCalculationMethod>().To<StandardMethod>().InSingletonScope();
            // StandardMethod and DaldabexMethod are both bound to IAirCalculationMethod. With two
            // bindings, a single-instance request for that interface is ambiguous, so picking one
            // has to be done by code that receives the whole set.
            this.Kernel.Bind<IAirCalculationMethod>().To<DaldabexMethod>().InSingletonScope();

            //типы составляющих
            this.Kernel.Bind<IAirComponentType>().To<AuxiliaryFan>().InSingletonScope();
            // The eighteen component types are registered apart from their property sections,
            // templates and calculations. No binding in this module links a type to those pieces,
            // so each list has to be kept up to date on its own.
            this.Kernel.Bind<IAirComponentType>().To<Diffusion>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<Engine>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<People>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<VMin>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<Blasting>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<MassBlasting>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<Dust>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<CH4Emission>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<COEmission>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<NOxEmission>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<SO2Emission>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<H2SEmission>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<AutomaticVentDoor>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<Seal>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<CO2Emission>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<Camera>().InSingletonScope();
            this.Kernel.Bind<IAirComponentType>().To<Miner>().InSingletonScope();

            // The five mine-section property sections are kernel-built singletons, unlike the
            // visual-object sections created with new above. That means these can receive
            // constructor dependencies from the kernel, and each is still built only once.
            this.Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionGeneralProps>().InSingletonScope();
            this.Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionStockProps>().InSingletonScope();
            this.Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionAirProps>().InSingletonScope();
            this.Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionComponentsProps>().InSingletonScope();
            this.Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionLeakageProps>().InSingletonScope();


            this.Kernel.Bind<IMineSectionIndicator>().To<MinQIndicator>().InSingletonScope();
            this.Kernel.Bind<IMineSectionIndicator>().To<LeakageIndicator>().InSingletonScope();
            this.Kernel.Bind<IMineSectionIndicator>().To<LeakagePercentageIndicator>().InSingletonScope();
            this.Kernel.Bind<IMineSectionIndicator>().To<SectionTypeIndicator>().InSingletonScope();
            this.Kernel.Bind<IMineSectionIndicator>().To<RecirculationIndicator>().InSingletonScope();

            // Five of these six modes share a name with an indicator bound just above. The
            // vent-mode colour mode instead has the single IMineSectionRenderTemplate bound next,
            // which as the only binding of its interface can be requested directly.
            this.Kernel.Bind<IMineSectionDisplayMode>().To<DisplayMinQMode>().InSingletonScope();
            this.Kernel.Bind<IMineSectionDisplayMode>().To<DisplayLeakageMode>().InSingletonScope();
            this.Kernel.Bind<IMineSectionDisplayMode>().To<DisplayLeakagePercentageMode>().InSingletonScope();
            this.Kernel.Bind<IMineSectionDisplayMode>().To<DisplayVentModeColorMode>().InSingletonScope();
            this.Kernel.Bind<IMineSectionDisplayMode>().To<DisplaySectionTypeMode>().InSingletonScope();
            this.Kernel.Bind<IMineSectionDisplayMode>().To<DisplayRecirculationMode>().InSingletonScope();

            this.Kernel.Bind<IMineSectionRenderTemplate>().To<VentModeColorTemplate>().InSingletonScope();

            // Some component types here, such as Seal and AutomaticVentDoor, have no matching
            // calculation binding in this list. DaldabexEngineCalculation and EngineCalculation are
            // both bound.
            this.Kernel.Bind<IAirComponentCalculation>().To<PeopleCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<VMinCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<DustCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<EngineCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<DaldabexEngineCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<DrillingCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<COEmissionCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<CH4EmissionCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<CO2EmissionCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<H2SEmissionCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<NOxEmissionCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<SO2EmissionCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<FanCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<MassBlastingCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<BlastingCalculation>().InSingletonScope();
            this.Kernel.Bind<IAirComponentCalculation>().To<CameraCalculation>().InSingletonScope();

            // MineSectionDeleteHandler is the only IMineSectionDeleteHandler, so it can be
            // requested singly and is shared by every caller.
            this.Kernel.Bind<IMineSectionDeleteHandler>().To<MineSectionDeleteHandler>().InSingletonScope();

            //методы расчета вентиляционных ставок
            this.Kernel.Bind<IDuctCalculationMethod>().To<StandardDuctMethod>().InSingletonScope();

            //окно настроек
            this.Kernel.Bind<IOptionsForm>().To<AirOptions>().InSingletonScope();

            //действие после сохранения модели в файл
            this.Kernel.Bind<ISettingsHandler>().To<AirMethodSaveHandler>().InSingletonScope();
            // These join AirMethodSaveHandler as ISettingsHandler bindings. All three are
            // singletons, so any value they hold lasts as long as the kernel.
            this.Kernel.Bind<ISettingsHandler>().To<FanCalcMethodSaveHandler>().InSingletonScope();
            this.Kernel.Bind<ISettingsHandler>().To<HierarchySiteRuleActivityHandler>().InSingletonScope();
            //this.Kernel.Bind<ISettingsHandler>().To<CommonSettingsEditingLayers>().InSingletonScope(); // held by no file (README)
            // Saving and loading are bound as separate handlers. A change to what
            // AirServiceSaveHandler writes needs a matching change to what AirServiceLoadHandler
            // reads, or saved models will not load back the same way.
            this.Kernel.Bind<ISaveHandler>().To<AirServiceSaveHandler>().InSingletonScope();
            this.Kernel.Bind<ILoadHandler>().To<AirServiceLoadHandler>().InSingletonScope();

            //действия после перемещения составляющей
            this.Kernel.Bind<IVisualObjectAfterMovementHandler>().To<MovementHandler>().InSingletonScope();

            // НУЖНО для вывода в лог о последней проверке Qmin
            MinQIndicator.AddHandlers();
            // The static MinQIndicator.AddHandlers call just above runs directly rather than
            // through a binding. It therefore takes effect every time Initialize runs, whether or
            // not a MinQIndicator is ever resolved. The six reports that follow are one more
            // multi-binding of singletons.
            Kernel.Bind<IMineSectionReport>().To<RecirculationReport>().InSingletonScope();
            Kernel.Bind<IMineSectionReport>().To<AirConnectionReport>().InSingletonScope();
            Kernel.Bind<IMineSectionReport>().To<VentModeQReport>().InSingletonScope();
            Kernel.Bind<IMineSectionReport>().To<DeadEndInoperativeRibsReport>().InSingletonScope();
            Kernel.Bind<IMineSectionReport>().To<MineSectionAmountAirReport>().InSingletonScope();
            Kernel.Bind<IMineSectionReport>().To<MineSectionPassportVentilationReport>().InSingletonScope();
        }

        /// <summary>
        /// Expression-bodied, so IoC.LanguageIsEnglish is read on every access. A language switch
        /// changes the returned title without rebuilding the module: when the flag is false the
        /// Russian title is returned, otherwise the English one.
        /// </summary>
        public override string DisplayName => 
            !IoC.LanguageIsEnglish ? 
            "Расчет количества воздуха" : 
            "Air requirements";

        /// <summary>
        /// Looks up the text for CommonUITextModule.ComponentsId through IoC.Language on every
        /// read. The group label therefore follows the current language and is whatever that shared
        /// text entry holds, not a string owned by this module.
        /// </summary>
        public override string GroupName => 
            IoC.Language.Text(CommonUITextModule.ComponentsId);

        /// <summary>
        /// Returns the same fixed literal on every read; no part of it is built from other members
        /// of this class.
        /// </summary>
        public override string IsLicensedStr => "EAAAACDLEQQM/4NmnIjMBSd1o+c6SjZPP7v0mDm1O+8GX1gz";

        /// <summary>
        /// The UI text bindings here have no scope call, so the kernel creates a new text module
        /// object on each request instead of sharing one, unlike nearly everything bound in
        /// Initialize.
        /// </summary>
        public override void Load()
        {
            // UI

            //this.Kernel.Bind<IUITextModule>().To<MineSectionGeneralPropsText>(); // this part's copy held by no file; the shell's is bound by ShellModule (README)
            this.Kernel.Bind<IUITextModule>().To<MineSectionAirPropsText>();
            this.Kernel.Bind<IUITextModule>().To<MineSectionComponentsPropsText>();
            //this.Kernel.Bind<IUITextModule>().To<NewComponentFormText>(); // held by no file; no file reads its texts (README)
            this.Kernel.Bind<IUITextModule>().To<MineSectionLeakagePropsText>();
            this.Kernel.Bind<IUITextModule>().To<NewAirConnectionFormText>();
            this.Kernel.Bind<IUITextModule>().To<PeoplePropsText>();
            this.Kernel.Bind<IUITextModule>().To<VMinPropsText>();
            this.Kernel.Bind<IUITextModule>().To<EnginePropsText>();
            this.Kernel.Bind<IUITextModule>().To<DustPropsText>();
            //this.Kernel.Bind<IUITextModule>().To<GasEmissionPropsText>(); // held by no file; no file reads its texts (README)
            this.Kernel.Bind<IUITextModule>().To<SealPropsText>();
            //this.Kernel.Bind<IUITextModule>().To<SealWallFormText>(); // held by no file; no file reads its texts (README)
            this.Kernel.Bind<IUITextModule>().To<FanPropsText>();
            this.Kernel.Bind<IUITextModule>().To<DuctPropsText>();
            this.Kernel.Bind<IUITextModule>().To<AirOptionsText>();
            this.Kernel.Bind<IUITextModule>().To<MassBlastingPropsText>();
            this.Kernel.Bind<IUITextModule>().To<VentModeEditorText>();
            this.Kernel.Bind<IUITextModule>().To<BlastingPropsText>();
            //this.Kernel.Bind<IUITextModule>().To<CameraPropsText>(); // held by no file; no file reads its texts (README)
            this.Kernel.Bind<IUITextModule>().To<EngineExhaustPanelText>();
            //this.Kernel.Bind<IUITextModule>().To<MineSectionFanFormText>(); // held by no file; no file reads its texts (README)
            this.Kernel.Bind<IUITextModule>().To<VentQCalculationFormText>();
            this.Kernel.Bind<IUITextModule>().To<EngineSelectionFormText>();
            // VentilationModeText is reached through a partly qualified namespace path. Like the
            // Units.Dalnora names, it resolves against the enclosing namespaces rather than
            // through a using directive.
            this.Kernel.Bind<IUITextModule>().To<UI.Properties.MineSection.Ventilation_Mode.VentilationModeText>();
            this.Kernel.Bind<IUITextModule>().To<SurfacePassportFormText>();

        }
    }
}
