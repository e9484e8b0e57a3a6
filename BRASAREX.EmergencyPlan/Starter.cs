/*
 * Registers the emergency response plan module with the host's Ninject kernel. It supplies a
 * module id, display and group names, and a fixed string for IsLicensedStr, then binds services in
 * two passes. Initialize binds rules, rib and node templates, property sections, display modes,
 * indicators, handlers, selectors, shell commands and measurement units, each as one of several
 * implementations of a shared interface. Load binds only the UI text modules. Both passes write
 * into the inherited Kernel, which is the only state they share. The scope chosen for each binding
 * decides whether every resolution gets a new object (plain To) or the same object for the
 * kernel's lifetime (InSingletonScope or ToConstant).
 */
using ClosedXML.Excel;
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.Service.Responsible_Contacts_Model;
using BRASAREX.EmergencyPlan.Service.Responsible_Persons_Model;
using BRASAREX.EmergencyPlan.Service.Sensors_Model;
using BRASAREX.EmergencyPlan.UI.Forms.Phone_Book;
using BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor;
using BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons;
using BRASAREX.EmergencyPlan.UI.Forms.SensorsData;
using BRASAREX.Heat;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Common;
using BRASAREX.WelmeRen.Common.Common.ObjectWithRefMarks.UI;
using BRASAREX;
using Microsoft.Win32;
using Ninject;
using System;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// A module descriptor derived from ModuleInfoBase with no instance fields of its own.
    /// Everything it produces lives either in the static IdValue or in the inherited Kernel.
    /// </summary>
    public class ПозицияМодуль : ModuleInfoBase
    {
        /// <summary>
        /// Parsed once when the type is initialized. Because it is static readonly, every instance
        /// and every caller sees the same Guid. Id below returns it, so changing this literal
        /// changes the identifier every instance of the module reports.
        /// </summary>
        public readonly static Guid IdValue = new Guid("7fc316c8-1dd3-4490-becd-75be11f62bbb");

        public override Guid Id => IdValue;

        /// <summary>
        /// Most interfaces here get several bindings, and Ninject's Bind appends a binding rather
        /// than replacing an earlier one. They are meant to be resolved together, through GetAll or
        /// an injected sequence. Asking a Ninject kernel for a single instance of an interface with
        /// more than one matching binding fails with an activation error.
        /// </summary>
        public override void Initialize()
        {
            // Verification rules are singletons: one instance per kernel serves every run, so any
            // fields a rule holds persist from one verification to the next.
            Kernel
                .Bind<IVerificationRule>()
                .To<PositionDocsRule>()
                .InSingletonScope();

            Kernel
                .Bind<IVerificationRule>()
                .To<PositionRibsRule>()
                .InSingletonScope();

            // Six ICheckupRule bindings follow, each a singleton. Resolving all checkup rules
            // therefore returns the same six objects every time.
            Kernel
                .Bind<ICheckupRule>()
                .To<PositionMissingRule>()
                .InSingletonScope();

            Kernel
                .Bind<ICheckupRule>()
                .To<NotSetupPlaceOfActionPositionRule>()
                .InSingletonScope();

            Kernel
                .Bind<ICheckupRule>()
                .To<NotSetupExitOfPositionRule>()
                .InSingletonScope();

            Kernel
                .Bind<ICheckupRule>()
                .To<NotSetupRescueExitOfPositionRule>()
                .InSingletonScope();

            Kernel
                .Bind<ICheckupRule>()
                .To<NotSetupEmergencyExitOfPositionRule>()
                .InSingletonScope();

            Kernel
                .Bind<ICheckupRule>()
                .To<NotAttachDocumentToPositionRule>()
                .InSingletonScope();

            // DestroyedRibTemplate is the first of eight IRibPostRenderTemplate bindings in this
            // method, and the rest come further down. Only three of the eight are singletons: this
            // one, EscapewayTemplate and DangerousOverturningRibTemplate.
            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<DestroyedRibTemplate>()
                .InSingletonScope();

            // Rib item templates have no scope call, so Ninject's default transient scope applies
            // and each resolution builds new template objects. Every IRibItemTemplate binding
            // below, from RescueRouteDirection through SquadCommander, follows the same pattern.
            Kernel
                .Bind<IRibItemTemplate>()
                .To<RescueRouteDirection>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<ExplosionLocation>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<FireLocation>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<GasEmission>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<FireSource>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<SpreadOfFire>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<ExplosionWavePropagation>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<WaterIntrusionLocation>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<SoufflaryGasDischarge>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<Explosion>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<SuddenGasDischarge>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<GasAndDustExplosionLocation>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<MountainImpactLocation>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<FatalityTraumatized>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<Traumatized>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<UndergroundBase>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<GroundBase>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<DepartmentOnMove>();
            Kernel
                .Bind<IRibItemTemplate>()
                .To<DepartmentAtPlaceWork>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<PersonIssuingRespiratorsInMotion>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<PlatoonCommander>();

            Kernel
                .Bind<IRibItemTemplate>()
                .To<SquadCommander>();

            // Two node templates, Position and PositionCopy, are both transient.
            Kernel
                .Bind<INodeTemplate>()
                .To<Position>();

            Kernel
                .Bind<INodeTemplate>()
                .To<PositionCopy>();

            // ToConstant registers an instance created right here while Initialize runs, and hands
            // that same object to every consumer. The kernel does not construct these property
            // sections, so they receive no constructor dependencies from it. Any state a section
            // holds is shared by everyone who resolves it.
            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new PositionProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RescueRouteDirectionPropertiesSection());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RibAccidentGeneralProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RibPathProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RibAccidentCalculationsProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RibRelationsProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new PositionRelationsProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RibItemPathProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new StationProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new PositionCoordinatesProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RefMarksProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new ExplosionProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new FireProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new GasEmissionLocationProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new InitialExplosionPressureProps());

            Kernel
                .Bind<IVisualObjectPropertiesSection>()
                .ToConstant(new RibEndNodeAccidentProps());


            // Every scene display mode binding uses the default transient scope, so no mode object
            // is shared between two resolutions.
            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayPositionMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayPositionColorOnRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayPositionColorOnRibBordersMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayReserveEscapewaysMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayNotUsedRibMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayBlackBordersOnNotUsedRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayWhiteContentsOnNotUsedRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayRescueRouteDirectionsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayNotPassableRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayDestroyedRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayDangerousOverturningRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayDeadEndInoperativeRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayImpossibleMovementRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplaySmokeMovementRibsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<ApplyingErPlanMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayDynamicSmokeMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayNotUsedStationsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayPositionCopyMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayExplosionPressureMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayPressureDistributionGradientMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayRibAirOverturningDepressionMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayRibGasConcentrationMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayRibGasConcentrationGradientMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayRibSmokeMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayDestroyedByExplosionBulkheadsMode>();

            Kernel
                .Bind<ISceneDisplayMode>()
                .To<DisplayGasEmissionConcentrationsMode>();


            // One end-node indicator covers explosion pressure, and three rib item indicators
            // cover methane, carbon monoxide and hydrogen concentration. Four rib indicators are
            // bound further down. Every indicator binding is a singleton.
            Kernel
                .Bind<IRibEndNodeIndicator>()
                .To<RibEndNodeExplosionPressureIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IRibItemIndicator>()
                .To<MethaneConcentrationIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IRibItemIndicator>()
                .To<CarbonMonoxideConcentrationIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IRibItemIndicator>()
                .To<HydrogenConcentrationIndicator>()
                .InSingletonScope();


            // Delete handlers state InTransientScope explicitly, which is the same as Ninject's
            // default for To. Each resolution creates new handler objects, so no handler state
            // carries over from one resolution to the next.
            Kernel
                .Bind<IVisualObjectDeleteHandler>()
                .To<PositionRibDeleteHandler>()
                .InTransientScope();

            Kernel
                .Bind<IVisualObjectDeleteHandler>()
                .To<PositionDeleteHandler>()
                .InTransientScope();

            Kernel
                .Bind<IVisualObjectDeleteHandler>()
                .To<PositionOrCopyDeleteHandler>()
                .InTransientScope();


            // The position reference mark movement handler is transient, like the delete handlers.
            Kernel
                .Bind<IVisualObjectMovementHandler>()
                .To<PositionRefMarkMovementHandler>()
                .InTransientScope();

            // Unlike the delete and movement handlers, the split handler is a singleton, so one
            // instance serves every resolution of IRibSplitHandler.
            Kernel
                .Bind<IRibSplitHandler>()
                .To<PositionRibSplitHandler>()
                .InSingletonScope();

            // Two visibility templates are registered: StationVisibilityTemplate here and
            // NotUsedRibTemplate further down, both singletons.
            Kernel
                .Bind<IVisualObjectVisilibityTemplate>()
                .To<StationVisibilityTemplate>()
                .InSingletonScope();
            // Five IRibPreRenderTemplate bindings appear in this method, all singletons:
            // PositionColorInsideRibTemplate, RibGasConcentrationColorTemplate,
            // PressureDistributionGradientTemplate, ErPlanRibTemplate and WhiteNotUsedRibTemplate.
            // Border pre-render templates are a separate interface with two singleton bindings.
            Kernel
                .Bind<IRibPreRenderTemplate>()
                .To<PositionColorInsideRibTemplate>()
                .InSingletonScope();

            Kernel
                .Bind<IRibPreRenderTemplate>()
                .To<RibGasConcentrationColorTemplate>()
                .InSingletonScope();

            Kernel
                .Bind<IRibPreRenderTemplate>()
                .To<PressureDistributionGradientTemplate>()
                .InSingletonScope();

            Kernel
                .Bind<IRibBorderPreRenderTemplate>()
                .To<PositionColorOnBordersTemplate>()
                .InSingletonScope();

            // EscapewayTemplate is the second post-render template and, like DestroyedRibTemplate,
            // is a singleton.
            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<EscapewayTemplate>()
                .InSingletonScope();

            Kernel
                .Bind<IRibPreRenderTemplate>()
                .To<ErPlanRibTemplate>()
                .InSingletonScope();

            Kernel
                .Bind<IRibBorderPreRenderTemplate>()
                .To<BlackBordersOnNotUsedRibTemplate>()
                .InSingletonScope();

            Kernel
                .Bind<IRibPreRenderTemplate>()
                .To<WhiteNotUsedRibTemplate>()
                .InSingletonScope();



            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<DangerousOverturningRibTemplate>()
                .InSingletonScope();

            // From here on the post-render templates have no scope call and are transient.
            // Resolving all post-render templates twice returns the same three singleton objects
            // both times, but five new objects each time for NotPassable, DeadEnd, Smoke, Fired
            // and ImpossibleMovement.
            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<NotPassableRibTemplate>();

            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<DeadEndRibTemplate>();

            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<SmokeRibTemplate>();

            Kernel
                    .Bind<IRibPostRenderTemplate>()
                    .To<FiredRibTemplate>();

            Kernel
                .Bind<IRibPostRenderTemplate>()
                .To<ImpossibleMovementRibTemplate>();

            // This is the only node pre-render template, and it is a singleton.
            Kernel
                .Bind<INodePreRenderTemplate>()
                .To<DangerousPositionPreRenderTemplate>()
                .InSingletonScope();

            // Four rib indicators are bound here, all singletons: methane, carbon monoxide,
            // hydrogen and air overturning depression. They are registered under IRibIndicator, a
            // different interface from the rib item indicators bound earlier.
            Kernel
                .Bind<IRibIndicator>()
                .To<RibMethaneConcentrationIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IRibIndicator>()
                .To<RibCarbonMonoxideConcentrationIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IRibIndicator>()
                .To<RibHydrogenConcentrationIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IRibIndicator>()
                .To<RibAirOverturningDepressionIndicator>()
                .InSingletonScope();

            Kernel
                .Bind<IVisualObjectVisilibityTemplate>()
                .To<NotUsedRibTemplate>()
                .InSingletonScope();

            // The one rib item pre-render template is a singleton.
            Kernel
                .Bind<IRibItemPreRenderTemplate>()
                .To<DestroyedByExplosionBulkheadTemplate>()
                .InSingletonScope();


            // A new PositionOptionsForm is created each time IOptionsForm is resolved.
            Kernel
                .Bind<IOptionsForm>()
                .To<PositionOptionsForm>();



            // Position redactor sections are transient and are bound in this sequence: common,
            // events, paths, routes. Load registers a text module for each under the matching
            // name, in the same sequence.
            Kernel
                .Bind<IPositionRedactorSection>()
                .To<CommonPositionRedactorSection>();

            Kernel
                .Bind<IPositionRedactorSection>()
                .To<EventsPositionRedactorSection>();

            Kernel
                .Bind<IPositionRedactorSection>()
                .To<PathsPositionRedactorSection>();

            Kernel
                .Bind<IPositionRedactorSection>()
                .To<RoutesPositionRedactorSection>();

            // The shell panel is bound to the static PositionListPanel.Default instance. The
            // kernel and any code that reads that static property share one panel object.
            Kernel
                .Bind<IShellPanel>()
                .ToConstant(PositionListPanel.Default);

            // Two ordinary ribbon tabs and one contextual tab are transient. RibbonRibTab is
            // registered as an extra UI element rather than as a ribbon tab, and it is the only
            // singleton in this group.
            Kernel
                .Bind<IRibbonTab>()
                .To<RibbonBrasarexTab>();

            Kernel
                .Bind<IRibbonTab>()
                .To<RibbonAccidentTab>();

            Kernel
                .Bind<IContextualRibbonTab>()
                .To<RibbonPositionTab>();

            Kernel
                .Bind<IExtraUIElement>()
                .To<RibbonRibTab>()
                .InSingletonScope();

            // Settings handlers mix scopes. The first seven, up to the explosion pressure colour
            // schema, are transient, while the ten gas concentration handlers after them are
            // singletons. Resolving all handlers twice returns the same ten gas objects both times
            // and seven new objects for the rest.
            Kernel
                .Bind<ISettingsHandler>()
                .To<SmokeMaxDurationHandler>();

            Kernel
                .Bind<ISettingsHandler>()
                .To<DrawEscapewaysInsideHandler>();

            Kernel
                .Bind<ISettingsHandler>()
                .To<UnusedRibsSmokeHandler>();

            Kernel
                .Bind<ISettingsHandler>()
                .To<DrawTransparentSmokeHandler>();
            Kernel
                .Bind<ISettingsHandler>()
                .To<MinExplosionPressureHandler>();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MaxExplosionPressureHandler>();

            Kernel
                .Bind<ISettingsHandler>()
                .To<ExplosionPressureColorSchemaHandler>();

            // Gas handlers come in threes per gas, colour schema then maximum then minimum, for
            // methane, carbon monoxide and hydrogen in turn. A single gas type handler follows
            // them.
            Kernel
                .Bind<ISettingsHandler>()
                .To<MethaneConcentrationColorSchemaHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MaxMethaneConcentrationHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MinMethaneConcentrationHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<CarbonMonoxideConcentrationColorSchemaHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MaxCarbonMonoxideConcentrationHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MinCarbonMonoxideConcentrationHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<HydrogenConcentrationColorSchemaHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MaxHydrogenConcentrationHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<MinHydrogenConcentrationHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ISettingsHandler>()
                .To<GasTypeConcentrationHandler>()
                .InSingletonScope();


            // Four data sets each have a save handler and a load handler: rescue party,
            // responsible contacts, responsible persons and sensors. Save handlers are transient
            // and load handlers are singletons. Fields in a load handler therefore persist from
            // one load to the next, while each resolution of the save handlers yields fresh
            // objects.
            Kernel
                .Bind<ISaveHandler>()
                .To<RescuePartySaveHandler>();

            Kernel
                .Bind<ISaveHandler>()
                .To<ResponsibleContactsSaveHandler>();

            Kernel
                .Bind<ISaveHandler>()
                .To<ResponsiblePersonsSaveHandler>();

            Kernel
                .Bind<ISaveHandler>()
                .To<SensorsSaveHandler>();

            Kernel
                .Bind<ILoadHandler>()
                .To<RescuePartyLoadHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ILoadHandler>()
                .To<ResponsibleContactsLoadHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ILoadHandler>()
                .To<ResponsiblePersonsLoadHandler>()
                .InSingletonScope();

            Kernel
                .Bind<ILoadHandler>()
                .To<SensorsLoadHandler>()
                .InSingletonScope();


            // The confirmation handler for deleting a position with copies is a singleton.
            Kernel
                .Bind<IDeleteConfirmationHandler>()
                .To<PositionWithCopiesDeleteConfirmationHandler>()
                .InSingletonScope();


            // Five similar-object selectors are registered, all singletons. They select positions
            // with the same vent mode, ribs from the same main position, positions with the same
            // accident type, a position with its copies, and positions with all copies.
            Kernel
                .Bind<ISimilarObjectsSelector>()
                .To<PositionsWithTheSameVentModeSelector>()
                .InSingletonScope();

            Kernel
                .Bind<ISimilarObjectsSelector>()
                .To<RibsFromTheSameMainPositionSelector>()
                .InSingletonScope();

            Kernel
                .Bind<ISimilarObjectsSelector>()
                .To<PositionsWithTheSameAccidentTypeSelector>()
                .InSingletonScope();

            Kernel
                .Bind<ISimilarObjectsSelector>()
                .To<PositionWithCopiesSelector>()
                .InSingletonScope();

            Kernel
                .Bind<ISimilarObjectsSelector>()
                .To<PositionsWithAllCopiesSelector>()
                .InSingletonScope();


            // Every shell command binding is transient, so each resolution builds new command
            // objects. The list covers the mode toggle, smoke display and editing, position
            // location, escapeways and rescue routes, copies and operating parts, reports, exit
            // time measurement, explosion, gas emission, airflow stability and fire resistance
            // work.
            Kernel
                .Bind<IShellCommand>()
                .To<TurnBrasarexModeOnCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<DisplaySmokeCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<FindCriticalFirePowerCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<EditSmokeParamsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SaveSmokeToSchemeCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<ClearSmokeFromSchemeCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<DeleteAllPositionRibsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<DeleteAllEscapewaysCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<DeleteAllRescueRoutesCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectPositionLocationCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectEscapewaysCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<AutoSelectEscapewaysCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectRescueRoutesCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<RemovePositionLocationCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<RemoveEscapewaysCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<RemoveRescueRoutesCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<CreatePositionCopyCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<CopyOperatingPartCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<OpenPositionPanelCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<DownloadAllReportsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<ShowDangerousPositionsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<PrintPositionAreaCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<ExportEmergencyResponsePlanCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<MeasureExitTimeCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<MeasureGroupExitTimeCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<EditRegulationsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectReserveEscapewaysCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectRibsPositionCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectEscapewaysPositionCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectReserveEscapewaysPositionCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SelectRescueRoutesPositionCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<CalculateTravelTimeCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SimulateExplosionCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<CalculateGasEmissionCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<CreateImpactWaveChartCommand>();
            Kernel
                .Bind<IShellCommand>()
                .To<RunAirflowStabilityCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<RunFireResistanceAnalysisCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<EditFireResistanceAnalysisParamsCommand>();

            // Responsible persons and sensors each get a save, a load and an open command,
            // covering the same two data sets as the save and load handlers bound above.
            Kernel
                .Bind<IShellCommand>()
                .To<SaveResponsiblePersonsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<LoadResponsiblePersonsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<OpenResponsiblePersonsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<SaveSensorsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<LoadSensorsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<OpenSensorsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<EditFindCriticalFirePowerParamsCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<OpenPositionRedactorCommand>();

            Kernel
                .Bind<IShellCommand>()
                .To<RenumberPositionsCommand>();

            // Adding an operating part in positions is bound twice under separate types: once as a
            // shell command and once as a menu item.
            Kernel
                .Bind<IShellCommand>()
                .To<AddOperatingPartInPositionsCommand>();

            Kernel
                .Bind<IMenuItem>()
                .To<AddOperatingPartInPositionsMenuItem>();


            // The id update handlers for positions and ribs are both singletons.
            Kernel
                .Bind<IVisualObjectIdUpdateHandler>()
                .To<PositionIdUpdateHandler>()
                .InSingletonScope();

            Kernel
                .Bind<IVisualObjectIdUpdateHandler>()
                .To<RibIdUpdateHandler>()
                .InSingletonScope();


            // Three search queries, for not passable ribs, dangerous overturning ribs and not used
            // stations, are singletons.
            Kernel
                .Bind<ISearchQuery>()
                .To<NotPassableRibSearch>()
                .InSingletonScope();

            Kernel
                .Bind<ISearchQuery>()
                .To<DangerousOverturningRibSearch>()
                .InSingletonScope();

            Kernel
                .Bind<ISearchQuery>()
                .To<NotUsedStationsSearch>()
                .InSingletonScope();


            // Physical quantities and their units are all singletons. There are three quantities
            // (travelling speed, fire heat emission power and coal dust concentration) and seven
            // units: one for fire power, four for travelling speed and two for coal dust
            // concentration.
            Kernel
                .Bind<IPhysicalQuantity>()
                .To<TravellingSpeedQuantity>()
                .InSingletonScope();
            Kernel
                .Bind<IPhysicalQuantity>()
                .To<FireHeatEmissionPowerQuantity>()
                .InSingletonScope();
            Kernel
                .Bind<IPhysicalQuantity>()
                .To<CoalDustConcentrationQuantity>()
                .InSingletonScope();

            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<FireHeatEmissionPowerMWattUnit>()
                .InSingletonScope();

            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<TravellingSpeedMeterPerSUnit>()
                .InSingletonScope();

            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<TravellingSpeedMeterPerMinuteUnit>()
                .InSingletonScope();
            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<TravellingSpeedFeetPerSUnit>()
                .InSingletonScope();
            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<TravellingSpeedFeetPerMinuteUnit>()
                .InSingletonScope();

            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<CoalDustConcentrationPercentageUnit>()
                .InSingletonScope();
            Kernel
                .Bind<IPhysicalQuantityUnit>()
                .To<CoalDustConcentrationKgPerM3Unit>()
                .InSingletonScope();
        }



        /// <summary>
        /// The name is chosen from two fixed strings on every read, so a language change shows the
        /// next time the property is read. Any language other than English gets the Russian text.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Emergency response plan";
                return "План ликвидации аварий";
            }
        }

        /// <summary>
        /// Unlike DisplayName, the group name comes from the language service using a key shared
        /// through CommonUITextModule, so it follows whatever text that service returns for the
        /// key.
        /// </summary>
        public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

        /// <summary>
        /// The same fixed constant is returned on every read, and nothing in this class reads or
        /// checks it.
        /// </summary>
        public override string IsLicensedStr => "EAAAAAL66GJ3nGD096shKprGaE0pY3xIZeT3mAGYoynxUXfs";

        /// <summary>
        /// The second binding pass registers IUITextModule implementations only, each transient,
        /// into the same Kernel as Initialize. Many of them share a base name with a UI type bound
        /// there, such as PositionPropsText alongside PositionProps.
        /// </summary>
        public override void Load()
        {
            // Texts for the gas concentration panel, the position options form and both
            // position-related ribbon tabs come first.
            Kernel
                .Bind<IUITextModule>()
                .To<GasConcentrationPanelText>();

            Kernel
                .Bind<IUITextModule>()
                .To<PositionOptionsFormTextModule>();
            Kernel
                .Bind<IUITextModule>()
                .To<RibbonPositionTabText>();

            Kernel
                .Bind<IUITextModule>()
                .To<RibbonAccidentTabText>();



            Kernel
                .Bind<IUITextModule>()
                .To<PositionPropsText>();


            // Timeline and status form texts for smoke and airflow stability calculations.
            Kernel
                .Bind<IUITextModule>()
                .To<SmokeTimeLineText>();

            Kernel
                .Bind<IUITextModule>()
                .To<AirflowStabilityCalculationTimeLineText>();

            Kernel
                .Bind<IUITextModule>()
                .To<AirflowStabilityStatusFormText>();



            Kernel
                .Bind<IUITextModule>()
                .To<AutomaticEscapewaysFormText>();
            Kernel
                .Bind<IUITextModule>()
                .To<AutomaticEscapewaysFormText>();

            // Text for the position list panel, whose instance is bound as the shell panel in
            // Initialize.
            Kernel
                .Bind<IUITextModule>()
                .To<PositionListPanelText>();


            // Texts for the rib item path, explosion, fire, gas emission location and rib end node
            // property sections. Each shares a base name with a ToConstant section registered in
            // Initialize.
            Kernel
                .Bind<IUITextModule>()
                .To<RibItemsPathPropsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<ExplosionPropsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<FirePropsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<GasEmissionLocationPropsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<RibEndNodeAccidentPropsText>();



            // Texts for the group and worker exit time panels, followed by texts for the
            // calculation forms: explosion chart and simulation, gas emission, fire resistance and
            // airflow stability.
            Kernel
                .Bind<IUITextModule>()
                .To<MeasureGroupExitTimePanelText>();

            Kernel
                .Bind<IUITextModule>()
                .To<MeasureWorkerExitTimePanelText>();


            Kernel
                .Bind<IUITextModule>()
                .To<ExplosionChartFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<ExplosionSimulationFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<GasEmissionCalculationFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<FireResistanceAnalysisFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<AirflowStabilityFormText>();


            // RibAccidentGeneralPropsText, RibPathPropsText and RibAccidentCalculationsPropsText
            // share base names with property sections bound with ToConstant in Initialize.
            Kernel
                .Bind<IUITextModule>()
                .To<RibAccidentGeneralPropsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<RibPathPropsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<RibAccidentCalculationsPropsText>();

            // Parameter form texts for smoke, airflow stability and fire resistance analysis.
            Kernel
                .Bind<IUITextModule>()
                .To<SmokeParamsFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<AirFlowStabilityParamsText>();

            Kernel
                .Bind<IUITextModule>()
                .To<FireResistanceAnalysisParamsFormText>();



            Kernel
                .Bind<IUITextModule>()
                .To<PositionCoordinatesPropsText>();



            // Chart form texts for the impact wave and for exit time measurement, including the
            // rescuers variant.
            Kernel
                .Bind<IUITextModule>()
                .To<ImpactWaveChartFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<MeasureExitTimeChartFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<MeasureExitTimeChartRescuersFormText>();

            // Texts for the phone book, responsible persons and sensors forms. These are followed
            // by the position redactor form and its four sections, in the same order as the
            // IPositionRedactorSection bindings in Initialize.
            Kernel
                .Bind<IUITextModule>()
                .To<PhoneBookFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<ResponsiblePersonsFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<SensorsFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<PositionRedactorFormText>();

            Kernel
                .Bind<IUITextModule>()
                .To<CommonPositionRedactorSectionText>();

            Kernel
                .Bind<IUITextModule>()
                .To<EventsPositionRedactorSectionText>();

            Kernel
                .Bind<IUITextModule>()
                .To<PathsPositionRedactorSectionText>();

            Kernel
                .Bind<IUITextModule>()
                .To<RoutesPositionRedactorSectionText>();
        }
    }
}
