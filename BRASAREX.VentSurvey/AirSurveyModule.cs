/*
 * Registers the ventilation-survey components with the Ninject kernel so other parts of the
 * program can find them through the interfaces they are bound to. Initialize binds the working
 * pieces: measurement types, ribbon elements, property sections, scene and mine-section display
 * modes, indicators, pre-render templates, a checkup rule, settings handlers, shell commands,
 * searches, props panels, the options form and the ventilation-journal classes. Load binds only
 * the UI text modules that go with them. Many interfaces get several bindings here. Ninject
 * refuses a single-instance request when more than one binding matches, so these interfaces are
 * meant to be resolved as collections. The module identifies itself by a fixed Guid and gives a
 * display name that depends on the language.
 */
#region Using directives

using System;
using BRASAREX.WelmeRen.Common;
using Ninject.Modules;
using BRASAREX.VentSurvey.Verifications;
using BRASAREX.AirflowProperties;
using BRASAREX.VentJournal;

#endregion

namespace BRASAREX.VentSurvey
{
    public class AirSurveyModule : ModuleInfoBase
    {
        /// <summary>
        /// Fixed value returned by Id. It is an instance field, not a static one, so it can be read
        /// only from a module object. Changing the Guid gives the module a different identity.
        /// </summary>
        public readonly Guid IdValue =
            new Guid ("00c5096e-cbc8-4091-af8c-ac97d38aa3ae");

        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Each To&lt;&gt; binding names the concrete class Ninject builds on request.
        /// InSingletonScope keeps the first instance built for the rest of the kernel's life.
        /// Bindings without a scope are transient and produce a new object on every request.
        /// </summary>
        public override void Initialize ()
        {
            // AtmospherePMeasurementType answers false from IsApplicable for any visual object it
            // is given. It is still registered alongside the other measurement types.
            Kernel.Bind<IMeasurementType> ().To<AtmospherePMeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<CorrectedPMeasurementType> ().InSingletonScope ();
            // Two ribbon elements share the IExtraUIElement interface, and each is one shared
            // instance.
            Kernel.Bind<IExtraUIElement> ().To<AirSurveyRibbon> ().InSingletonScope ();
            Kernel.Bind<IExtraUIElement> ().To<RibItemContextualTab> ().InSingletonScope ();
            // bound by BRASAREX.AirflowCalculation's AirflowViewerModule (one group on the airway's tab): Kernel.Bind<IExtraUIElement> ().To<RibContextualTab> ().InSingletonScope ();
            // ToConstant registers this one instance, created once when the module initialises.
            // Every consumer receives that same object.
            Kernel.Bind<IVisualObjectPropertiesSection> ().ToConstant (new StationAirProps ());
            // Scene display modes have no scope, so every resolution creates fresh mode objects,
            // and any state a mode holds does not carry over between requests.
            Kernel.Bind<ISceneDisplayMode> ().To<DisplayStationQMode> ();
            Kernel.Bind<ISceneDisplayMode> ().To<DisplayModelAirQStationMode> ();
            Kernel.Bind<ISceneDisplayMode> ().To<DisplayStationsWithWrongQMode> ();
            Kernel.Bind<ISceneDisplayMode> ().To<DisplayStationsUsedInCalculationMode> ();
            // The station Q indicators are singletons, so one object per class serves every
            // request.
            Kernel.Bind<IRibItemIndicator> ().To<StationQIndicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationModelQIndicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationAirSpeedQIndicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<CrossSectionalAreaQIndicator> ().InSingletonScope ();
            // Both pre-render templates are shared instances, like the indicators they appear
            // beside.
            Kernel.Bind<IRibItemPreRenderTemplate> ().To<StationWithWrongQTemplate> ().InSingletonScope ();
            Kernel.Bind<IRibItemPreRenderTemplate> ().To<StationUsedInCalculationTemplate> ().InSingletonScope ();
            // This is the only checkup rule added by this module.
            Kernel.Bind<ICheckupRule> ().To<MeteringStationWithoutRequiredAirFlowRule> ().InSingletonScope ();
            // Each settings handler pairs a setting name with a value. In the QDistribution
            // handlers shown, that value lives in the shared QDistributionProperties.Default.
            // SettingValue formats the current value, and LoadSetting writes stored text back,
            // returning at once on null. Numeric handlers parse with the invariant culture, so
            // "0.5" reads the same under any locale. The preserve-directions handler stores true
            // for any text bool.TryParse rejects, while the save-as-measured handler uses
            // bool.Parse, which throws on such text.
            Kernel.Bind<ISettingsHandler> ().To<QDistributionPreserveDirectionsHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionMaxErrorHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionIterationCountHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<PressureDistributionIterationCountHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<PressureDistributionUseRibResistancesHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionUseVisibleRibsOnlyHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<PressureDistributionUseVisibleRibsOnlyHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionCorrectionMaxErrorHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionCorrectionMaxIterationCountHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionSkipPreciseQsHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<PressureDistributionMaxRibRHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<PressureDistributionMinNonZeroQHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<QDistributionSaveAsMeasuredQsHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<AtmospherePressureHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<AtmosphereElevationHandler> ().InSingletonScope ();
            Kernel.Bind<ISettingsHandler> ().To<AtmosphereDensityHandler> ().InSingletonScope ();
            // Shell commands are transient, so each request builds a new command object.
            Kernel.Bind<IShellCommand> ().To<CalculateQDistributionCommand> ();
            Kernel.Bind<IShellCommand> ().To<CalculatePressureDistributionCommand> ();
            Kernel.Bind<IShellCommand> ().To<EditQDistributionParametersCommand> ();
            Kernel.Bind<IShellCommand> ().To<EditPressureDistributionParametersCommand> ();
            Kernel.Bind<IShellCommand> ().To<SetProjectResistancesCommand> ();
            Kernel.Bind<IShellCommand> ().To<SetBulkheadProjectResistanceCommand> ();
            Kernel.Bind<IShellCommand> ().To<SetRibProjectResistanceCommand> ();
            Kernel.Bind<IShellCommand> ().To<EditAtmosphereMeasurementsCommand> ();
            // Search queries are singletons.
            Kernel.Bind<ISearchQuery> ().To<WrongQsStationsSearch> ().InSingletonScope ();
            Kernel.Bind<ISearchQuery> ().To<UsedStationsSearch> ().InSingletonScope ();
            // IMeasurementType is bound in three places in this method. A request for all of them
            // returns the pressure types, this one and the gas types together.
            Kernel.Bind<IMeasurementType> ().To<QByVAndSMeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<QByVAndSMeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<UserDefinedPMeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<CorrectedPressureProps> ().InSingletonScope ();
            // One options form instance is reused each time the form is requested.
            Kernel.Bind<IOptionsForm> ().To<VentSurveyOptionsForm> ().InSingletonScope ();

            // Ventilation journal (BRASAREX.VentJournal): station measurements, station and section properties, report, transfer and export.
            Kernel.Bind<IMeasurementType> ().To<CH4MeasurementType> ().InSingletonScope ();
            // Counting the CH4 binding above, nine gas types are registered. Each gas also gets a
            // props panel and a station indicator below, so a new gas needs an entry in all three
            // groups.
            Kernel.Bind<IMeasurementType> ().To<COMeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<CO2MeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<O2MeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<NOMeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<NO2MeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<NOxMeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<SO2MeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementType> ().To<H2SMeasurementType> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<CH4MeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<COMeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<CO2MeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<O2MeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<NOMeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<NO2MeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<NOxMeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<SO2MeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IMeasurementPropsPanel> ().To<H2SMeasurementProps> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationCH4Indicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationCOIndicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationCO2Indicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationO2Indicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationNOIndicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationNO2Indicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationNOxIndicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationSO2Indicator> ().InSingletonScope ();
            Kernel.Bind<IRibItemIndicator> ().To<StationH2SIndicator> ().InSingletonScope ();
            // This indicator is the one extra station indicator beyond the nine gases. It is
            // paired with DisplayStationNumbersMode on the next line, which is transient like the
            // other scene modes.
            Kernel.Bind<IRibItemIndicator> ().To<StationNumberIndicator> ().InSingletonScope ();
            Kernel.Bind<ISceneDisplayMode> ().To<DisplayStationNumbersMode> ();

            // Station, fan and section properties
            Kernel.Bind<IVisualObjectPropertiesSection> ().ToConstant (new StationProps ());
            // These sections join StationAirProps in the same IVisualObjectPropertiesSection
            // collection. Their constructors run here, during Initialize, rather than on the first
            // request.
            Kernel.Bind<IVisualObjectPropertiesSection> ().ToConstant (new StationSectionProps ());
            Kernel.Bind<IVisualObjectPropertiesSection> ().ToConstant (new FanProps ());
            // The mine-section property sections are singletons and are kept apart from the
            // visual-object sections by their own interface.
            Kernel.Bind<IMineSectionPropertiesSection> ().To<CommonProps> ().InSingletonScope ();
            Kernel.Bind<IMineSectionPropertiesSection> ().To<MineSectionInStations> ().InSingletonScope ();
            Kernel.Bind<IMineSectionPropertiesSection> ().To<MineSectionOutStations> ().InSingletonScope ();

            // Mine-section display modes are transient, while the four indicators below are
            // singletons. Each mode has an indicator of the same kind: input Q, output Q, leaks
            // and leakage factor.
            Kernel.Bind<IMineSectionDisplayMode> ().To<DisplayInputQMode> ();
            Kernel.Bind<IMineSectionDisplayMode> ().To<DisplayOutputQMode> ();
            Kernel.Bind<IMineSectionDisplayMode> ().To<DisplayLeaksMode> ();
            Kernel.Bind<IMineSectionDisplayMode> ().To<DisplayLeakageFactorMode> ();
            Kernel.Bind<IMineSectionIndicator> ().To<InputQIndicator> ().InSingletonScope ();
            Kernel.Bind<IMineSectionIndicator> ().To<OutputQIndicator> ().InSingletonScope ();
            Kernel.Bind<IMineSectionIndicator> ().To<LeaksIndicator> ().InSingletonScope ();
            Kernel.Bind<IMineSectionIndicator> ().To<LeakageFactorIndicator> ().InSingletonScope ();
            // The journal report is transient, so each request builds a new report object.
            Kernel.Bind<IMineSectionReport> ().To<VentJournalReport> ();

            // These four bindings have no scope, so each request yields a new handler, field,
            // command or menu item.
            Kernel.Bind<IVisualObjectDeleteHandler> ().To<StationDeleteHandler> ();
            Kernel.Bind<ISearchableField> ().To<StationNumberField> ();
            Kernel.Bind<IShellCommand> ().To<TransferMeasurementsShellCommand> ();
            Kernel.Bind<IMenuItem> ().To<ExportStationsDataToCsvMenuItem> ();
        }

        /// <summary>
        /// Picks the English title when IoC.LanguageIsEnglish is true and the Russian one
        /// otherwise. The check runs on every read, so a language change shows without rebuilding
        /// the module.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                           ? "Ventilation survey data processing"
                           : "Обработка данных воздушно-депрессионной съемки";
            }
        }

        public override string GroupName
        {
            // The group name is looked up through IoC.Language under
            // CommonUITextModule.ComponentsId, so it follows the current language.
            get { return IoC.Language.Text (CommonUITextModule.ComponentsId); }
        }

        public override string IsLicensedStr
        {
            // Returns a fixed string literal. Nothing in this class reads or checks it.
            get { return ("EAAAAMLk+IYT5pcB3a2pF/tWmOWsfXSjfIa0GpHyn46tRkG5"); }
        }

        /// <summary>
        /// Binds the UI text modules, all transient and each bound once here, so a collection
        /// request for IUITextModule includes every one of these classes.
        /// </summary>
        public override void Load ()
        {
            Kernel.Bind<IUITextModule> ().To<QDistributionCalcFormText> ();
            Kernel.Bind<IUITextModule> ().To<QDistributionParamsFormText> ();
            Kernel.Bind<IUITextModule> ().To<PressureDistributionParamsFormText> ();
            Kernel.Bind<IUITextModule> ().To<StationAirPropsText> ();
            Kernel.Bind<IUITextModule> ().To<AirSurveyRibbonText> ();
            // held by no file, no text read from it: Kernel.Bind<IUITextModule> ().To<RibContextualTabText> ();
            Kernel.Bind<IUITextModule> ().To<RibItemContextualTabText> ();
            Kernel.Bind<IUITextModule> ().To<QByVAndSMeasurementPropsText> ();
            Kernel.Bind<IUITextModule> ().To<UserDefinedPMeasurementPropsText> ();
            Kernel.Bind<IUITextModule> ().To<CorrectedPressurePropsText> ();
            Kernel.Bind<IUITextModule> ().To<AtmosphereMeasurementsText> ();
            // held by no file, no text read from it: Kernel.Bind<IUITextModule> ().To<ImportAtmospherePFormText> ();
            Kernel.Bind<IUITextModule> ().To<VentSurveyOptionsFormText> ();

            // Ventilation journal (BRASAREX.VentJournal): station measurements, station and section properties, report, transfer and export.
            Kernel.Bind<IUITextModule> ().To<CommonPropsText> ();
            Kernel.Bind<IUITextModule> ().To<FanPropsText> ();
            Kernel.Bind<IUITextModule> ().To<MeasurementPropsText> ();
            Kernel.Bind<IUITextModule> ().To<MineSectionStationsText> ();
            Kernel.Bind<IUITextModule> ().To<StationPropsText> ();
            Kernel.Bind<IUITextModule> ().To<StationSectionPropsText> ();
            Kernel.Bind<IUITextModule> ().To<VentJournalConfigText> ();
        }
    }
}
