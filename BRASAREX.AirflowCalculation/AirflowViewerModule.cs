/*
 * Plugs the airflow viewer into the application by adding bindings to the shared Ninject kernel
 * inherited from ModuleInfoBase, and by reporting the module's identity, display name, group name
 * and licence string. Initialize fills each extension interface with many implementations: checks,
 * property panels, display modes, render templates, indicators, persistence, settings, commands,
 * quantities and units. Consumers that ask the kernel for every implementation of an interface
 * then see these additions alongside those of other modules. Load adds only the UI text modules
 * for the forms and panels. Neither method looks at what is already bound; both only add bindings
 * and never remove any.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan;
using BRASAREX.PipeCalculation;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Module entry point. Initialize registers the airflow checks, editors, display modes,
    /// indicators, units and file handlers with the shared kernel. Load registers only the UI text
    /// modules.
    /// </summary>
    public class AirflowViewerModule : ModuleInfoBase
    {
        /// <summary>
        /// The module is identified by this fixed Guid. Changing it makes the module a different
        /// one for anything keyed on Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("6198c4c0-4afa-4350-976c-48cb45441c82");

        /// <summary>
        /// Returns the static field rather than a fresh Guid, so every instance of the module
        /// reports the same value. Code that only has the type can compare against IdValue without
        /// creating a module object.
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Every binding here is added to the shared Kernel. Running this method twice would
        /// register each implementation twice, so every multi-resolved set would then contain
        /// duplicates.
        /// </summary>
        public override void Initialize()
        {
            // Each interface is bound many times on purpose. Consumers are expected to resolve the
            // whole set, one instance per binding, and resolving a single instance of such an
            // interface fails once more than one binding exists. Checks are split between
            // ICheckupRule and IVerificationRule, so moving a rule to the other interface changes
            // which set it runs in.
            Kernel.Bind<ICheckupRule>().To<BRASAREX.GuaranteedQRule>().InSingletonScope();
            // Every rule in this block is a singleton, so a single instance of each serves every
            // check run for the kernel's lifetime. Any field a rule fills during one run is still
            // there at the start of the next. In all, eight types go to ICheckupRule and seven to
            // IVerificationRule, counting the GuaranteedQRule binding above.
            Kernel.Bind<IVerificationRule>().To<LargeAirwayRRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<NodeAirTemperatureRule>().InSingletonScope();
            // FanEfficiencyRule, DetailedFanRule and WrongFansRule are all verification rules, so
            // a consumer that runs only the ICheckupRule set never sees their findings.
            Kernel.Bind<IVerificationRule>().To<FanEfficiencyRule>().InSingletonScope();
            Kernel.Bind<IVerificationRule>().To<DetailedFanRule>().InSingletonScope();
            Kernel.Bind<IVerificationRule>().To<SequantialVentilationRule>().InSingletonScope();
            Kernel.Bind<IVerificationRule>().To<TwoStationsOnRibRule>().InSingletonScope();
            Kernel.Bind<IVerificationRule>().To<WrongFansRule>().InSingletonScope();
            // LargeAirVelocityRule is a checkup rule, while LargeAirwayRRule above is a
            // verification rule. Two rules with similar subjects can therefore run in different
            // passes.
            Kernel.Bind<ICheckupRule>().To<LargeAirVelocityRule>().InSingletonScope();
            Kernel.Bind<IVerificationRule>().To<RibsWithNoTypesRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<NoSavingAiringModesRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<DictionaryRibsTypeRule>().InSingletonScope();
            // NotConnectionAtmosphereRule and NotSetRibsTypeRule are checkup rules, whereas
            // RibsWithNoTypesRule is in the verification set, so their results surface through
            // different consumers.
            Kernel.Bind<ICheckupRule>().To<NotConnectionAtmosphereRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<NotSetRibsTypeRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<LargeBulkheadResistanceRule>().InSingletonScope();

            // ToConstant binds an instance built here, while the module initializes. Every
            // resolution of this section returns that same object for the kernel's lifetime, so
            // any state it holds is shared by every view that shows it.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibAirResistanceProps());
            // The new expression runs while Initialize executes, not at first resolution. Each
            // section's constructor work, and any exception it throws, happens during module
            // start-up and stops the remaining bindings from being added.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RecirculationPlantAirflowTypeProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new SealProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new VentWindowBulkheadProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibEndNodeAirProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibEndNodeCommonProps());
            // FanProps is a single shared instance, so whichever view last used it leaves its
            // state for the next caller that resolves the sections.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new FanProps());
            // MeasurementList is bound as a properties section exactly like the panels around it.
            // It is resolved in the same set and shared as one constant object.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new MeasurementList());
            // held by no file: Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new FindMeasuringStation());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new HeaterVentilationProps());

            // Display modes are unscoped, which makes them transient, so a new mode object is
            // created each time the set is resolved. Any selection state kept inside a mode does
            // not survive a second resolution.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayQsMode>();
            // Each mode is a separate binding, so it appears as its own entry when the set is
            // resolved. Removing a line here removes that mode from every consumer of
            // ISceneDisplayMode without any other change.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayAirflowDirectionsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayEndNodeReducedPressureMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayAiredRibsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayWrongAirflowArrowsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayFanDirectionsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibResistancesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayAtmosphereRibEndNodeMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayVentSurveyQsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayWrongVentSurveyQsMode>();
            // DisplayWrongFansMode is a scene mode, while WrongFansRule and WrongFansSearch are
            // bound elsewhere in this method. Each is reached through its own interface, and none
            // of these bindings links them.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayWrongFansMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayTurnedOffFansMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsWithNotCoordinatedPressureAndQMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibVentSurveyDepressionDeltaMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibLengthMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibCrossSectionAreaMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayBulkheadResistanceMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayBulkheadDepressionDeltaMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayFanPressureMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayFanPowerMode>();
            // Fan pressure, power and efficiency modes are bound here as scene modes. The
            // indicators for the same fan values are bound separately under IRibItemIndicator.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayFanKpdMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibAirVelocityMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibDepressionDeltaMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayEndNodeMeasuredPressureMode>();
            // A value and its coloured variant are separate types and separate bindings, for
            // example DisplayRibAirVelocityMode and this one. Dropping one leaves the other
            // available.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibAirVelocityColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeAirTMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibMaxAirVelocityMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibRoughnessCoefficientMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayTooLargeRibAirVelocityMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibVolumeMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibTypeColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsInvalidResistanceColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibMinAirVelocityMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeModelPressureMode>();
            // Colour modes such as this one sit in the same transient set as the plain value
            // modes. Each resolution of the set therefore yields new objects for these as well.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibDeltaPColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayModelPGradientMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsWithTwoStationsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsWithRecirculationMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibsNotCoordinatedQsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibTGradientMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibQColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibQDeviationMode>();
            // DisplayRibQDeviationMode and DisplayRibQDeviationColorMode are listed back to back
            // but remain independent bindings, each created anew on every resolution.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibQDeviationColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayPowerInputPerLMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayVentCostPerLMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayPowerInputPerLColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayVentCostPerLColorMode>();
            // Guaranteed Q appears in several roles in this method: a checkup rule, these two
            // modes, a colour template, an indicator and min/max settings. Each is registered
            // under its own interface.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibGuaranteedQMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibGuaranteedQColorMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibModalTMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeGasConcentrationMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibModalTGradientMode>();
            // This is the last scene mode binding. A new mode added anywhere in the block becomes
            // part of the resolved set with no further registration.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibTiltAngleMode>();


            // This template and RibWithTooLargeAirVelocityTemplate have no scope, so Ninject's
            // default transient scope applies and each resolution builds a new instance. The other
            // render templates are singletons. Keep that difference in mind before storing state
            // in either one.
            Kernel.Bind<IRibPostRenderTemplate>().To<RibWithWrongPressureDeltaTemplate>();
            // Pre- and post-render templates are bound to different interfaces, and rib, end-node
            // and item templates use separate interfaces as well. A template is picked up only by
            // consumers that resolve the exact interface it is bound to.
            Kernel.Bind<IRibPostRenderTemplate>().To<QDirectionsTemplate>().InSingletonScope();
            // Singleton templates keep one instance across all renders. Any cached colour scale or
            // brush stays in place until the kernel is disposed.
            Kernel.Bind<IRibPreRenderTemplate>().To<AiredRibTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibInvalidResistanceTemplate>().InSingletonScope();
            // AtmosphereTemplate is the only binding to IRibEndNodePostRenderTemplate in this
            // method, so it is the whole end-node post-render set this module contributes.
            Kernel.Bind<IRibEndNodePostRenderTemplate>().To<AtmosphereTemplate>().InSingletonScope();
            // This binding is to the end-node pre-render interface, not a post-render one. It is
            // resolved with the other IRibEndNodePreRenderTemplate implementations, whatever its
            // class name says.
            Kernel.Bind<IRibEndNodePreRenderTemplate>().To<WrongVentSurveyQPostRenderTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibAirVelocityColorTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibWithTooLargeAirVelocityTemplate>();
            // RibTypeColorTemplate and the colour templates after it are pre-render templates,
            // while the marker templates for stations, recirculation and uncoordinated Qs are
            // post-render. Moving one to the other interface changes which pass draws it.
            Kernel.Bind<IRibPreRenderTemplate>().To<RibTypeColorTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibDeltaPColorTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibModelPGradientTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibsWithTwoStationsTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibWithRecirculationTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibWithNotCoordinatedQsTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibAirTGradientTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibModalAirTGradientTemplate>().InSingletonScope();
            // The Q, Q deviation and guaranteed Q colour templates are separate singletons, each
            // registered under IRibPreRenderTemplate.
            Kernel.Bind<IRibPreRenderTemplate>().To<RibQColorTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibQDeviationColorTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibGuaranteedQColorTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<RibPowerInputColorPerLTemplate>().InSingletonScope();
            // This is the last rib pre-render template. The item-level templates come later under
            // IRibItemPreRenderTemplate.
            Kernel.Bind<IRibPreRenderTemplate>().To<RibVentCostPerLColorTemplate>().InSingletonScope();

            // Rib indicators are singletons, so one instance per type answers every request. Any
            // per-rib value an indicator stores is visible to the next caller.
            Kernel.Bind<IRibIndicator>().To<RibModelQIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibResistanceIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibMeasuredQIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibMeasuredDeltaPIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibLengthIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibCrossSectionAreaIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibAirVelocityIndicator>().InSingletonScope();
            // Model and measured delta-P have separate indicator types, RibModelDeltaPIndicator
            // here and RibMeasuredDeltaPIndicator above. Each is its own binding.
            Kernel.Bind<IRibIndicator>().To<RibModelDeltaPIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibMaxAirVelocityIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibRoughnessCoefficientIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibVolumeIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibQDeviationIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibMinAirVelocityIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibVentCostPerLIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibPowerInputPerLIndicator>().InSingletonScope();
            Kernel.Bind<IRibIndicator>().To<RibGuaranteedQIndicator>().InSingletonScope();
            // RibTiltLevelIndicator is the last rib indicator. Rib end nodes and rib items have
            // their own indicator interfaces below.
            Kernel.Bind<IRibIndicator>().To<RibTiltLevelIndicator>().InSingletonScope();


            // End-node indicators form their own set under IRibEndNodeIndicator. A rib indicator
            // bound here would be offered for end nodes instead of ribs.
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodePressureIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeMeasuredQBalanceIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeMeasuredPressureIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeAirTIndicator>().InSingletonScope();
            // Air temperature has both a plain and a modal end-node indicator, bound separately
            // just as the modal and plain temperature modes are.
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeModalAirTIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeGasConcentrationIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeModelPressureIndicator>().InSingletonScope();

            // Bulkhead and fan readings are bound to IRibItemIndicator, separate from the rib
            // indicators, so they are resolved by code that works with rib items.
            Kernel.Bind<IRibItemIndicator>().To<BulkheadResistanceIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<BulkheadDepressionDeltaIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<FanPressureIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<FanPowerIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<FanKpdIndicator>().InSingletonScope();
            // FanAirFlowQIndicator is the fan-level Q reading. RibModelQIndicator and
            // RibMeasuredQIndicator cover Q at the rib level.
            Kernel.Bind<IRibItemIndicator>().To<FanAirFlowQIndicator>().InSingletonScope();

            // Save handlers are transient, while the matching load handlers below are singletons.
            // Each save, rib type, bulkhead, fan template and vent mode, has a load counterpart,
            // and adding a new persisted service needs both halves.
            Kernel.Bind<ISaveHandler>().To<RibTypeServiceSaveHandler>();
            // Each save handler is transient, so a save creates a new handler object. Nothing
            // written into a save handler's fields survives to the next save.
            Kernel.Bind<ISaveHandler>().To<BulkheadServiceSaveHandler>();
            Kernel.Bind<ISaveHandler>().To<FanTemplateServiceSaveHandler>();
            // VentModeServiceHandler is bound as a save handler even though its name has no Save
            // in it. Its load counterpart is VentModeServiceLoadHandler below.
            Kernel.Bind<ISaveHandler>().To<VentModeServiceHandler>();

            // Load handlers are singletons, so the same handler objects serve every file load
            // during the kernel's lifetime. They are listed in a different order from the save
            // handlers above.
            Kernel.Bind<ILoadHandler>().To<FanTemplateServiceLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<RibTypeServiceLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<BulkheadServiceLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<VentModeServiceLoadHandler>().InSingletonScope();

            // One drop handler exists for each of the three editable libraries: fans, rib types
            // and bulkheads.
            Kernel.Bind<IFileDropHandler>().To<FanFileDropHandler>().InSingletonScope();
            // Each drop handler is a singleton registered under the same interface, so all three
            // belong to the resolved drop-handler set.
            Kernel.Bind<IFileDropHandler>().To<RibTypeFileDropHandler>().InSingletonScope();
            Kernel.Bind<IFileDropHandler>().To<BulkheadFileDropHandler>().InSingletonScope();

            // Min and max settings come in pairs for each displayed range. Removing one half of a
            // pair leaves the other bound on its own.
            Kernel.Bind<ISettingsHandler>().To<MinModelDeltaPHandler>().InSingletonScope();
            // A pair need not sit on adjacent lines. MaxQVarianceHandler here is matched by
            // MinQVarianceHandler further down, and MaxPowerInputHandler by MinPowerInputHandler.
            Kernel.Bind<ISettingsHandler>().To<MaxModelDeltaPHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinModelPHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxModelPHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxQVarianceHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxAirVelocityHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxPowerInputHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinAirVelocityHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinQVarianceHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinPowerInputHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxVentCostHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinVentCostHandler>().InSingletonScope();
            // The arrow size, kilowatt-hour price and currency name settings are single values,
            // not min/max pairs. Each one stands alone in the set.
            Kernel.Bind<ISettingsHandler>().To<AirDirectionArrowSizeHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<KilowattHourPriceHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<CurrencyNameHandler>().InSingletonScope();
            // Air temperature and air Q ranges are bound with max before min in some pairs and min
            // before max in others. Only the set membership matters here, not the order within a
            // pair.
            Kernel.Bind<ISettingsHandler>().To<MinAirTHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxAirTHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxAirQHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinAirQHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxPowerInputPerLHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinPowerInputPerLHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinVentCostPerLHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxVentCostPerLHandler>().InSingletonScope();
            // One colour schema handler is bound per coloured quantity, next to that quantity's
            // min/max handlers. A new colour mode needs its schema setting added here as well.
            Kernel.Bind<ISettingsHandler>().To<AirQColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<AirTColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<AirVelocityColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<ModelPColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<ModelDeltaPColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<PowerInputColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<PowerInputPerLColorSchemaHandler>().InSingletonScope();
            // QVarianceColorSchema has no Handler suffix, yet it is bound as an ISettingsHandler
            // like the schema handlers around it.
            Kernel.Bind<ISettingsHandler>().To<QVarianceColorSchema>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<VentCostColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<VentCostPerLColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<GuaranteedQColorSchemaHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MaxGuaranteedQHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<MinGuaranteedQHandler>().InSingletonScope();
            // The air density setting and its companion temperature setting are separate
            // singletons. Removing one leaves the other bound.
            Kernel.Bind<ISettingsHandler>().To<AirOptionsAirDensityHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<AirOptionsAirDensityTHandler>().InSingletonScope();

            // Item pre-render templates draw on ribs' items, fans and airflow arrows. Several of
            // them pair with display modes bound above.
            Kernel.Bind<IRibItemPreRenderTemplate>().To<WrongAirFlowArrowTemplate>().InSingletonScope();
            // Item templates are singletons under IRibItemPreRenderTemplate. They are resolved
            // separately from the rib-level pre-render templates above.
            Kernel.Bind<IRibItemPreRenderTemplate>().To<FanDirectionTemplate>().InSingletonScope();
            Kernel.Bind<IRibItemPreRenderTemplate>().To<WrongFanPreRenderTemplate>().InSingletonScope() ;
            // TurnedOffFanTemplate is an item pre-render template, whereas
            // DisplayTurnedOffFansMode is a scene mode bound earlier. Each is registered under its
            // own interface.
            Kernel.Bind<IRibItemPreRenderTemplate>().To<TurnedOffFanTemplate>().InSingletonScope();

            // InTransientScope is stated explicitly here and gives a fresh delete handler on every
            // resolution. It behaves the same as the unscoped bindings elsewhere in this method.
            Kernel.Bind<IVisualObjectDeleteHandler>().To<RibDeleteHandler>().InTransientScope();

            // Similar-object selectors are singletons in one set, so every selector bound here is
            // offered wherever that set is resolved.
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsFromTheSameSubnetSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsOfTheSameTypeSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<NotAiredRibsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsAirflowSelector>().InSingletonScope();
            // RibsWaterPipeSelector is registered in this module's selector set in the same way as
            // the airflow selectors.
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsWaterPipeSelector>().InSingletonScope();
            // The merge handler is transient, while the reverse handler next to it is a singleton.
            Kernel.Bind<IRibMergeHandler>().To<AiredRibMergeHandler>();
            Kernel.Bind<IRibReverseHandler>().To<AiredRibReverseHandler>().InSingletonScope();
            // Two rib selectors for net optimisation are bound, one keyed on type and one on cross
            // area. Both appear when the interface's set is resolved.
            Kernel.Bind<IRibNetOptimizationRibSelector>().To<SameTypeRibNetOptimizationSelector>().InSingletonScope();
            Kernel.Bind<IRibNetOptimizationRibSelector>().To<SameRibCrossAreaNetOptimizationSelector>().InSingletonScope();

            // Options forms are unscoped, so a new form object is created on every resolution.
            // Edits held in one opened form object do not carry over to the next.
            Kernel.Bind<IOptionsForm>().To<AirDefaultsOptionForm>();
            Kernel.Bind<IOptionsForm>().To<AirOptionsForm>();

            // Shell commands are transient, so each resolution of the command set builds new
            // command objects. Rib types, air permeabilities and fan templates each get an open, a
            // load and a save command.
            Kernel.Bind<IShellCommand>().To<OpenRibTypeEditorCommand>();
            Kernel.Bind<IShellCommand>().To<LoadRibTypesFromFileCommand>();
            Kernel.Bind<IShellCommand>().To<SaveRibTypesToFileCommand>();
            Kernel.Bind<IShellCommand>().To<OpenAirPermeabilityEditorCommand>();
            Kernel.Bind<IShellCommand>().To<LoadAirPermeabilitiesCommand>();
            Kernel.Bind<IShellCommand>().To<SaveAirPermeabilitiesCommand>();
            Kernel.Bind<IShellCommand>().To<OpenFanTemplateEditorCommand>();
            Kernel.Bind<IShellCommand>().To<LoadFanTemplatesCommand>();
            Kernel.Bind<IShellCommand>().To<SaveFanTemplatesCommand>();
            // The alignment commands are bound next to the library commands but are still
            // independent entries in the command set.
            Kernel.Bind<IShellCommand>().To<AlignElevationsShellCommand>();
            Kernel.Bind<IShellCommand>().To<AlignRibsVerticallyShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportRibTypesCommand>();
            Kernel.Bind<IShellCommand>().To<ViewPowerInputShellCommand>();
            Kernel.Bind<IShellCommand>().To<ViewPressureDeltaShellCommand>();
            // CreatePressureChartShellCommand opens a chart form, and its text is supplied by
            // PressureChartFormText, which is bound in Load.
            Kernel.Bind<IShellCommand>().To<CreatePressureChartShellCommand>();
            Kernel.Bind<IShellCommand>().To<CreateUserVentModeCommand>();

            // RibbonAirTab is bound per resolution. RibContextualTab is a singleton, so the one
            // contextual tab instance is reused for every resolution.
            Kernel.Bind<IRibbonTab>().To<RibbonAirTab>();
            // RibContextualTab is bound to IExtraUIElement, not IRibbonTab. It is resolved with
            // the extra UI elements rather than with the ribbon tab set that RibbonAirTab joins.
            Kernel.Bind<IExtraUIElement>().To<RibContextualTab>().InSingletonScope();
        // A quantity only offers the units bound for it in the unit list below. A new quantity
        // needs at least one IPhysicalQuantityUnit binding to be usable.
        Kernel.Bind<IPhysicalQuantity>().To<AirTemperatureQuantity>().InSingletonScope();
            // Each quantity is a singleton, so every consumer of the set refers to the same
            // quantity object for the kernel's lifetime.
            Kernel.Bind<IPhysicalQuantity>().To<AirDensityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<ElevationQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibLengthQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibCrossAreaQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibPerimeterQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<AirResistanceQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<DuctAirResistanceQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<AirTemperatureDeltaQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<AirVelocityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FanPowerQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<AirPressureQuantity>().InSingletonScope();
            // AirQQuantity and FanQQuantity are separate bindings even though both describe a flow
            // rate. Each keeps its own distinct unit classes below.
            Kernel.Bind<IPhysicalQuantity>().To<AirQQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FanPressureQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FanEfficiencyQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<AirQDeviationQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibEnergyInputQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibCapitalCostsQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibOperatingCostsQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibFrictionFactorQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<RibVolumeQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<BulkheadAirPermeabilityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<BulkheadDestructionPressureQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<BulkheadEnergyOfDestructionQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FanQQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FanImpellerSpeedQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FanDiameterQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<OreProductionQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<DegreeQuantity>().InSingletonScope();
            // The Common pipe quantities are registered in this same IPhysicalQuantity set,
            // alongside the airflow quantities.
            Kernel.Bind<IPhysicalQuantity>().To<CommonPipePressureQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<CommonWaterFlowQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<CommonWaterVelocityQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<CommonPipeDiameterQuantity>().InSingletonScope();

            // Several quantities share a physical dimension but keep separate unit classes: FanQ
            // and AirQ, FanPressure and AirPressure, RibLength and FanDiameter. Each quantity
            // therefore has its own unit list.
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirDensityKgPerM3Unit>().InSingletonScope();
            // Units are singletons under one shared interface. Which quantity a unit belongs to is
            // decided by the unit class itself, not by anything in these bindings.
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirDensityLbPerFt3Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirQM3PerSecondUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirQM3PerMinuteUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirQFt3PerSecondUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirQFt3PerMinuteUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirQKFt3PerMinuteUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirTemperatureDegreeCelsiusUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirTemperatureDegreeKelvinUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirTemperatureDegreeFahrenheitUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ElevationMeterUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ElevationFootUnit>().InSingletonScope();
            // Air resistance is offered in several unit systems through separate singleton units.
            // Removing one takes that choice away from every place that lists the units.
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirResistanceKMurgUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<DuctAirResistanceKMurgUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirResistanceMurgUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirResistanceNS2M8Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirResistancePUUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirResistanceAtkinsonUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibLengthMeterUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibLengthFootUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibLengthKilometerUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibLengthMileUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirTemperatureDeltaDegreeCelsiusUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirTemperatureDeltaDegreeFahrenheitUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirVelocityMeterPerSecondUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirVelocityKmPerHourUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirVelocityFootPerSecondUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirVelocityFootPerMinuteUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirVelocityMilesPerHourUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibCrossAreaM2Unit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibCrossAreaFt2Unit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibPerimeterMeterUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibPerimeterFootUnit>().InSingletonScope(); 
            // Fan pressure units repeat some air pressure units, pascal, dapascal, inch and
            // millimetre of water column. They are still separate classes, so each quantity lists
            // its own copy.
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPressurePascalUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPressureDaPascalUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPressureInchWaterColumnUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPressureMmWaterColumnUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPowerKiloWattUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPowerWattUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanPowerHorsepowerUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureMmWaterColumnUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressurePascalUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureMmMercuryColumnUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureLbPerFt2Unit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureLbPerIn2Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureInchWaterColumnUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureMilliInchWaterColumnUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirPressureDaPascalUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<AirQDeviationPercentUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibVolumeM3Unit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibVolumeFt3Unit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibFrictionFactorKgPerM3Unit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibFrictionFactorKgPerM4S2Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibFrictionFactorLbfMin2PerFt4Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibEnergyInputWattUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibEnergyInputHorsepowerUnit>().InSingletonScope(); 
            // Capital and operating cost units come in a base and a thousands form. Both are
            // bound, so both can be chosen.
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibCapitalCostsRubPerMUnit>().InSingletonScope(); 
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibCapitalCostsThRubPerMUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibOperatingCostsRubPerMYearUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibOperatingCostsThRubPerMYearUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanQM3PerSecondUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanQM3PerMinuteUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanQFt3PerSecondUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanQFt3PerMinuteUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanQKFt3PerMinuteUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanEfficiencyPercentUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<BulkheadAirPermeabilityM2PerN05SUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<BulkheadDestructionPressureMPaUnit>().InSingletonScope();
            // The fully qualified name pins this unit to the PipeCalculation namespace, so a
            // same-named type in another imported namespace could not be picked instead.
            Kernel.Bind<IPhysicalQuantityUnit>().To<BRASAREX.PipeCalculation.BulkheadEnergyOfDestructionMPaUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanImpellerSpeedRpmUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanImpellerSpeedHertzUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanDiameterMeterUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FanDiameterFootUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<OreProductionTonsPerDayUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<OreProductionShortTonsPerDayUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<OreProductionLongTonsPerDayUnit>().InSingletonScope();
            // TiltDegreeUnit is bound here, while RibTiltLevelIndicator and
            // DisplayRibTiltAngleMode above are registered separately.
            Kernel.Bind<IPhysicalQuantityUnit>().To<TiltDegreeUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<CommonPipePressureMPaUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<CommonWaterFlowM3PerHourUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<CommonWaterVelocityMeterPerSUnit>().InSingletonScope();
            // These Common pipe units are the last binding of the unit set and sit in the same
            // list as the airflow units.
            Kernel.Bind<IPhysicalQuantityUnit>().To<CommonPipeDiameterMmUnit>().InSingletonScope();

            // Each mine-section display mode has a matching IMineSectionIndicator in the next
            // block. The two lists are kept one-for-one.
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayInputQMode>().InSingletonScope();
            // Mine-section display modes are singletons, unlike the transient rib scene modes
            // bound earlier. Each mine-section mode object is reused for every resolution.
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayLeaksMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayLeakageFactorMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayRecirculationPercentMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayUsedAirPercentMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayRecirculationMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayUsedAirMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayAirPollutionMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayTotalRibLengthMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayTotalFanPowerMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayTotalFanUsefulPowerMode>().InSingletonScope();
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayRibsVolumeMode>().InSingletonScope();

            // The pairing with the modes above is by name, not by position.
            // DisplayRecirculationMode comes before DisplayUsedAirMode above, while
            // UsedAirIndicator comes before RecirculationIndicator here.
            Kernel.Bind<IMineSectionIndicator>().To<InputQIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<LeaksIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<LeakageFactorIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<RecirculationPercentIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<UsedAirPercentIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<UsedAirIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<RecirculationIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<AirPollutionIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<TotalRibLengthIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<TotalFanPowerIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<TotalFanUsefulPowerIndicator>().InSingletonScope();
            Kernel.Bind<IMineSectionIndicator>().To<RibsVolumeIndicator>().InSingletonScope();

            // Unlike the rib property sections bound with ToConstant, this section is bound by
            // type in singleton scope. It is built lazily on first resolution rather than while
            // Initialize runs.
            Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionAirProps>().InSingletonScope();

            // The report is transient, so each request builds a new report object.
            Kernel.Bind<IMineSectionReport>().To<CalculatedAndRequiredQsReport>();

            // Search queries are singletons in one set. Any query bound here is offered alongside
            // those of other modules that bind the same interface.
            Kernel.Bind<ISearchQuery>().To<TwoOrMoreStationsQuery>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<WrongPressureDeltasSearch>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<WrongVentSurveyQsSearch>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<AtmosphereSearch>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<LargeAirVelocitySearch>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<WrongFansSearch>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<WrongAirflowArrowsSearch>().InSingletonScope();
            Kernel.Bind<ISearchQuery>().To<NotCoordinatedQsSearch>().InSingletonScope();
            // AlwaysFreshAirflowSearch is the last search query and joins the same set as the
            // queries above.
            Kernel.Bind<ISearchQuery>().To<AlwaysFreshAirflowSearch>().InSingletonScope();

            // Q and P measurement types are separate singletons in the IMeasurementType set.
            Kernel.Bind<IMeasurementType>().To<UserDefinedQMeasurementType>().InSingletonScope();
            Kernel.Bind<IMeasurementType>().To<UserDefinedPMeasurementType>().InSingletonScope();
            // UserDefinedQMeasurementProps is bound as a measurement props panel, and its text
            // comes from UserDefinedQMeasurementPropsText in Load.
            Kernel.Bind<IMeasurementPropsPanel>().To<UserDefinedQMeasurementProps>().InSingletonScope();
            // Both default props handlers are singletons under the same interface, so both take
            // part whenever the set is resolved.
            Kernel.Bind<IDefaultPropsHandler>().To<RibDefaultPropsHandler>().InSingletonScope();
            Kernel.Bind<IDefaultPropsHandler>().To<DefaultRibTypeHandler>().InSingletonScope();
        }

        /// <summary>
        /// Shows Russian text unless the current language is English. Any language other than
        /// English gets the Russian name.
        /// </summary>
        public override string DisplayName
        {
            // The getter runs on every read, so the returned name follows the language setting at
            // the moment of the call, not the setting at start-up.
            get
            {
                // Only the English flag is tested, so English selects the second string and every
                // other language gets the first.
                if ( !IoC.LanguageIsEnglish )
                {
                    return "Расчет воздухораспределения (просмотр)";
                }
                else
                {
                    // Returned when IoC.LanguageIsEnglish is true.
                    return "Airflow calculation (the viewer)";
                }
            }
        }

        /// <summary>
        /// The group name is looked up in the shared components text module, so it follows the
        /// current UI language.
        /// </summary>
        public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

        /// <summary>
        /// Licence key string for this module, returned as stored.
        /// </summary>
        public override string IsLicensedStr =>
            "EAAAAPxnE8OK4nB4mfYG/SSwSA9lburaF1m6UVFtf7wHKfFn";

        /// <summary>
        /// Registers the UI text modules for the forms and panels of this module. It is separate
        /// from Initialize, which registers the behaviour.
        /// </summary>
        public override void Load()
        {
            // Text modules are unscoped, so each resolution builds new text objects. As with
            // Initialize, each line adds another entry to the IUITextModule set.
            Kernel.Bind<IUITextModule>().To<AirDefaultsOptionFormTextView>();
            Kernel.Bind<IUITextModule>().To<AirOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<BulkheadPermeabilityFormText>();
            Kernel.Bind<IUITextModule>().To<CrossSectionTypesFormText>();
            Kernel.Bind<IUITextModule>().To<SurfaceTypesFormText>();
            // Each form or panel text type has its own binding. A form without a matching entry
            // here finds no text module from this module.
            Kernel.Bind<IUITextModule>().To<RibTypesFormText>();
            // held by no file: Kernel.Bind<IUITextModule>().To<FanTemplateFormText>();
            Kernel.Bind<IUITextModule>().To<CreateCurveFormText>();
            // held by no file: Kernel.Bind<IUITextModule>().To<FanCurveFormText>();
            Kernel.Bind<IUITextModule>().To<SealPropsSectionText>();
            // HeaterVentilationPropsText supplies text for HeaterVentilationProps, which
            // Initialize binds as a property section constant.
            Kernel.Bind<IUITextModule>().To<HeaterVentilationPropsText>();
            Kernel.Bind<IUITextModule>().To<RibEndNodeCommonPropsText>();
            Kernel.Bind<IUITextModule>().To<RibEndNodeAirPropsText>();
            Kernel.Bind<IUITextModule>().To<VentWindowBulkheadPropsText>();
            Kernel.Bind<IUITextModule>().To<VentModeSelectorText>();
            Kernel.Bind<IUITextModule>().To<RibAirResistancePropsText>();
            Kernel.Bind<IUITextModule>().To<FanPropsText>();
            // RibbonAirTabText provides the text for RibbonAirTab, which Initialize binds as a
            // ribbon tab.
            Kernel.Bind<IUITextModule>().To<RibbonAirTabText>();
            Kernel.Bind<IUITextModule>().To<MineSectionAirPropsText>();
            Kernel.Bind<IUITextModule>().To<RecirculationPlantAirflowTypePropsText>();
            // held by no file: Kernel.Bind<IUITextModule>().To<RibContextualTabText>();
            Kernel.Bind<IUITextModule>().To<PressureChartFormText>();
            // The measurement list and measurement creator each have their own text module, bound
            // next to each other.
            Kernel.Bind<IUITextModule>().To<MeasurementListText>();
            Kernel.Bind<IUITextModule>().To<MeasurementCreatorText>();
            Kernel.Bind<IUITextModule>().To<UserDefinedQMeasurementPropsText>();
            // VentModeFormText and VentModeSelectorText are separate text modules, each bound
            // once.
            Kernel.Bind<IUITextModule>().To<VentModeFormText>();
            // held by no file: Kernel.Bind<IUITextModule>().To<TChartFormText>();
            Kernel.Bind<IUITextModule>().To<GasConcentrationChartFormText>();
        }
    }
}
