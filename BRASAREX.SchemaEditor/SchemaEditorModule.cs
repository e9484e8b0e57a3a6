/*
 * Registers the schema editor's services with the module's dependency-injection kernel. It also
 * exposes the module's identity, display texts and license string to the host through overridden
 * members. Initialize binds commands, display modes, indicators, checkup rules, object handlers,
 * property sections, ribbon tabs, panels, selectors, cost quantities and export templates, and
 * Load binds only UI text modules. Many interfaces receive several implementations, and each added
 * line registers another one alongside the earlier ones rather than replacing them. Lifetimes
 * differ by group: some bindings are shared singletons, some transient, some pre-built constants,
 * and the rest take the kernel's default scope.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemaEditor.Verification;
using RibsOfSubSectionsRule = BRASAREX.SchemaEditor.Verification.RibsOfSubSectionsRule;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Модуль редактора схем
    /// </summary>
    public class SchemaEditorModule : ModuleInfoBase
    {
        /// <summary>
        /// Код модуля для взаимодействия
        /// </summary>
        public readonly Guid IdValue = new Guid("3616a94e-fd63-401d-ba1f-b5fe623adc24");

        /// <summary>
        /// Обработчик события изменения проекции
        /// </summary>
        private readonly ChangeProjectionHandler _changeProjectionHandler = new ChangeProjectionHandler();

        /// <summary>
        /// Код модуля для взаимодействия
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Инициализация сссылок
        /// </summary>
        public override void Initialize()
        {
            // Copy handlers are singletons, so one MeasurementCopyHandler instance serves every
            // copy operation, and any field it sets stays set for the next copy.
            Kernel.Bind<IVisualObjectCopyHandler>().To<MeasurementCopyHandler>().InSingletonScope();
            // Post-copy work is bound under its own interface, separate from the copy handler
            // above, but with the same singleton lifetime.
            Kernel.Bind<IVisualObjectPostCopyHandler>().To<PositionRefMarkPostCopyHandler>().InSingletonScope();

            // Seven display modes are bound to ISceneDisplayMode without an explicit scope, so
            // they get the kernel's default lifetime. Deleting a line here removes that mode from
            // the set registered for the interface.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayEditMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeNumbersMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeElevationMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodeXYMode>();
            Kernel.Bind<ISceneDisplayMode>().To<CompareSchemesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<ViewMilestoneMode>();
            Kernel.Bind<ISceneDisplayMode>().To<ReplaceRibItemsMode>();

            // End-node indicators are three singletons under IRibEndNodeIndicator, and each
            // instance is shared by every resolution of that interface.
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeElevationIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeNumberIndicator>().InSingletonScope();
            Kernel.Bind<IRibEndNodeIndicator>().To<RibEndNodeXYIndicator>().InSingletonScope();
            // Inner-node indicators use a separate interface, IRibInnerNodeIndicator, with two
            // implementations, so they are resolved apart from the end-node indicators above.
            Kernel.Bind<IRibInnerNodeIndicator>().To<RibInnerNodeElevationIndicator>().InSingletonScope();
            Kernel.Bind<IRibInnerNodeIndicator>().To<RibInnerNodeXYIndicator>().InSingletonScope();

            // Two IAlgorithm implementations are registered without an explicit scope, unlike the
            // singleton pre-render template on the next line.
            Kernel.Bind<IAlgorithm>().To<EditAlgorithm>();
            Kernel.Bind<IAlgorithm>().To<CompareAlgorithm>();
            // The rib-item pre-render template is a singleton, while the rib post-render template
            // bound further down has no explicit scope.
            Kernel.Bind<IRibItemPreRenderTemplate>().To<CompareRibItemTemplate>().InSingletonScope();

            // Seventeen checkup rules are bound as singletons under ICheckupRule. Each rule
            // instance is reused for every check, so any field a rule sets stays set for the next
            // run.
            Kernel.Bind<ICheckupRule>().To<SchemeAvailabilityRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<LayersNotUsedRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RepetitiveRibsRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<LayersWithoutHeightMarkRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<UncoupledNodesRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<NodesWithoutElevationRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<NoMineSectionsRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<MineSitesNoLinkWithRibsRule>().InSingletonScope();
            // The name resolves through the alias declared with the usings, which points at the
            // Verification type. An alias takes precedence over same-named types brought in by
            // namespace imports at the same level.
            Kernel.Bind<ICheckupRule>().To<RibsOfSubSectionsRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RibsNoLinkWithMineSections>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<TiltAngleRibSegmentsRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<TiltAngleRibRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RibsPropertiesManuallyRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RibsWithInvalidResistanceRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RibItemsInvalidRangeMilestoneRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RibItemsWithInvalidMilestoneRule>().InSingletonScope();
            Kernel.Bind<ICheckupRule>().To<RibsWithInvalidMilestoneRule>().InSingletonScope();

            // Eight delete handlers are transient, so every resolution creates new instances and
            // no handler state survives from one delete to the next.
            Kernel.Bind<IVisualObjectDeleteHandler>().To<RibDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<RibItemDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<RibInnerNodeDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<NodeRefMarkDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<RibEndNodeDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<IndicatorsDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<IndicatorsRefMarkDeleteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectDeleteHandler>().To<RibItemRefLineDeleteHandler>().InTransientScope();

            // Ten movement handlers are transient like the delete handlers, so each resolution
            // builds fresh objects.
            Kernel.Bind<IVisualObjectMovementHandler>().To<RibMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<RibItemMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<NodeMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<RibEndNodeMovementHandler>().InTransientScope();
            // The node rotation handler is registered under the movement interface, so it belongs
            // to the same handler set as the movement handlers.
            Kernel.Bind<IVisualObjectMovementHandler>().To<NodeRotationHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<NodeRefMarkMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<IndicatorsMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<IndicatorsRefMarkMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<RibIndicatorsMovementHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectMovementHandler>().To<RibItemRefLineMovementHandler>().InTransientScope();

            // Both paste handlers are transient, whereas the copy handler bound at the top of the
            // method is a singleton, so the copy and paste sides have different lifetimes.
            Kernel.Bind<IVisualObjectPasteHandler>().To<RibPasteHandler>().InTransientScope();
            Kernel.Bind<IVisualObjectPasteHandler>().To<NodePasteHandler>().InTransientScope();

            //Одиночные, добавляются в одно место
            Kernel.Bind<IMenuItem>().To<SetRibItemNamesMenuItem>();

            // Sixteen property sections are bound with ToConstant. Each object is built here,
            // while Initialize runs, with its parameterless constructor, and that same instance is
            // returned on every resolution. Because new is called directly, the kernel injects
            // nothing into these constructors.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibGeneralProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibItemGeneralPropsSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibItemNotesSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new NodeGeneralPropsSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new NodeDocumentSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibIndicatorProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibEndNodeIndicatorProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibItemIndicatorPropsSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new IndicatorFontPropsSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new BackgroundImagePropsSection());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibInnerNodeIndicatorsProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibMineSectionProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibEndNodeProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibInnerNodeProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibCoordinatesProps());
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new RibEndNodeGeneralProps());
        
            //Ribbon
            Kernel.Bind<IRibbonTab>().To<RibbonEditTab>();
            // Together with the tab above, three ribbon tabs are bound under IRibbonTab, while the
            // four tabs that follow go under IContextualRibbonTab, a separate interface resolved
            // on its own.
            Kernel.Bind<IRibbonTab>().To<RibbonSchemaTab>();
            Kernel.Bind<IRibbonTab>().To<RibbonEconomicCostsTab>();
            Kernel.Bind<IContextualRibbonTab>().To<RibbonNodeTab>();
            Kernel.Bind<IContextualRibbonTab>().To<RibbonRibTab>();
            Kernel.Bind<IContextualRibbonTab>().To<RibbonRibItemTab>();
            Kernel.Bind<IContextualRibbonTab>().To<RibbonRibEndNodeTab>();


            // Three shell panels are bound with the default scope, among them the panels whose
            // text modules are bound later in Load.
            Kernel.Bind<IShellPanel>().To<PropertiesPanel>();
            Kernel.Bind<IShellPanel>().To<LayerPanel>();
            Kernel.Bind<IShellPanel>().To<MilestonePanel>();

            // This is the only IShellActivationHandler this module registers.
            Kernel.Bind<IShellActivationHandler>().To<SchemaEditorActivationHandler>();

            // Twelve similar-object selectors are bound as shared singletons, so each selector
            // keeps one instance for every selection request.
            Kernel.Bind<ISimilarObjectsSelector>().To<ObjectsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibEndNodesSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<NodesWithTheSameCodeSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibItemsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibItemsWithTheSameCodeSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibItemsFromTheSameCategorySelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsWithVentWindowsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RibsWithSealsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<AtmosphereNodesSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<LayerObjectsSelector>().InSingletonScope();
            Kernel.Bind<ISimilarObjectsSelector>().To<RefMarksSelector>().InSingletonScope();

            // A single optimization rib selector is bound here, as a singleton.
            Kernel.Bind<IRibNetOptimizationRibSelector>().To<RibThicknessSavingSelector>().InSingletonScope();
            
            //Одиночные, добавляются в одно место
            //Копировать и вставить
            Kernel.Bind<IShellCommand>().To<SelectPathShellCommand>();
            // Shell commands from here to the economic-cost block are bound by type with no
            // explicit scope. The layer commands further down are instead fixed instances created
            // in this method.
            Kernel.Bind<IShellCommand>().To<AddRibShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddMultipleRibsShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddRibInnerNodeShellCommand>();
            Kernel.Bind<IShellCommand>().To<CutShellCommand>();
            Kernel.Bind<IShellCommand>().To<CopyShellCommand>();
            Kernel.Bind<IShellCommand>().To<PasteShellCommand>();
            //Выделить
            Kernel.Bind<IShellCommand>().To<SelectAllShellCommand>();
            Kernel.Bind<IShellCommand>().To<InvertSelectionShellCommand>();
            Kernel.Bind<IShellCommand>().To<SelectSimilarObjectsShellCommand>();
            //Редактировать
            Kernel.Bind<IShellCommand>().To<EditSelectedObjectShellCommand>();
            Kernel.Bind<IShellCommand>().To<MoveObjectsDownShellCommand>();
            Kernel.Bind<IShellCommand>().To<MoveObjectsUpShellCommand>();
            Kernel.Bind<IShellCommand>().To<UndoLastCommandShellCommand>();
            Kernel.Bind<IShellCommand>().To<EnableEditModeShellCommand>();
            Kernel.Bind<IShellCommand>().To<DeleteSelectedObjectsShellCommand>();
            //Схема
            Kernel.Bind<IShellCommand>().To<ScaleSelectedObjectsUpShellCommand>();
            Kernel.Bind<IShellCommand>().To<ScaleSelectedObjectsDownShellCommand>();
            Kernel.Bind<IShellCommand>().To<SplitRibShellCommand>();
            //Редактировать
            Kernel.Bind<IShellCommand>().To<FilterSelectedObjectsShellCommand>();
            //Дополнительно
            Kernel.Bind<IShellCommand>().To<AddRefMarkShellCommand>();
            Kernel.Bind<IShellCommand>().To<RotateNodeLeftShellCommand>();
            Kernel.Bind<IShellCommand>().To<RotateNodeRightShellCommand>();
            Kernel.Bind<IShellCommand>().To<ConnectRibToOtherRibsShellCommand>();
            Kernel.Bind<IShellCommand>().To<DisconnectRibShellCommand>();
            Kernel.Bind<IShellCommand>().To<IncreaseRibThicknessShellCommand>();
            Kernel.Bind<IShellCommand>().To<DecreaseRibThicknessShellCommand>();
            Kernel.Bind<IShellCommand>().To<MergeSelectedRibsShellCommand>();
            Kernel.Bind<IShellCommand>().To<ChangeSelectedObjectsDirectionShellCommand>();
            Kernel.Bind<IShellCommand>().To<ConnectEndNodeToOtherNodesCommand>();
            Kernel.Bind<IShellCommand>().To<DisconnectRibEndNodeShellCommand>();
            Kernel.Bind<IShellCommand>().To<MoveRibItemForwardShellCommand>();
            Kernel.Bind<IShellCommand>().To<MoveRibItemBackwardShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetNorthShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetGeolocationScaleShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetSchemaScaleShellCommand>();
            Kernel.Bind<IShellCommand>().To<RotateSchemaShellCommand>();
            Kernel.Bind<IShellCommand>().To<MoveSchemaShellCommand>();
            Kernel.Bind<IShellCommand>().To<OptimizeNetShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetObjectNumbersShellCommand>();
            Kernel.Bind<IShellCommand>().To<ReplaceRibItemsShellCommand>();
            Kernel.Bind<IShellCommand>().To<OpenLayerPanelShellCommand>();
            Kernel.Bind<IShellCommand>().To<AddNewLayerShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetUnitsShellCommand>();
            Kernel.Bind<IShellCommand>().To<SelectInsideShellCommand>();
            Kernel.Bind<IShellCommand>().To<SetProjectionTypeShellCommand>();
            Kernel.Bind<IShellCommand>().To<ClearSelectionShellCommand>();
            Kernel.Bind<IShellCommand>().To<EditSchemaScaleShellCommand>();
            Kernel.Bind<IShellCommand>().To<MeasureSchemaDistanceShellCommand>();
            Kernel.Bind<IShellCommand>().To<EditSchemaNorthShellCommand>();
            Kernel.Bind<IShellCommand>().To<IntegrateNodeOnRibsShellCommand>();
            Kernel.Bind<IShellCommand>().To<ExportToExcelRibDataShellCommand>();
            // Comparison support is spread over several bindings in this method:
            // CompareSchemesMode, CompareAlgorithm, CompareRibItemTemplate, CompareRibTemplate and
            // this command. Each is a separate line, so removing one leaves the others registered.
            Kernel.Bind<IShellCommand>().To<CompareSchemesShellCommand>();
            // The two economic-cost commands pair with RibbonEconomicCostsTab above and with the
            // cost quantities and units bound just below.
            Kernel.Bind<IShellCommand>().To<CalculateEconomicCostsShellCommand>();
            Kernel.Bind<IShellCommand>().To<OpenEconomicCostsShellCommand>();

            //Экономические затраты
            Kernel.Bind<IPhysicalQuantity>().To<RibItemCapitalCostsQuantity>().InSingletonScope();
            // Together with the line above, two cost quantities and four cost units are
            // singletons. The unit names come in Rub and ThRub variants, one pair for capital
            // costs and one pair for per-year operating costs.
            Kernel.Bind<IPhysicalQuantity>().To<RibItemOperatingCostsQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibItemCapitalCostsRubUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibItemCapitalCostsThRubUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibItemOperatingCostsRubPerYearUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<RibItemOperatingCostsThRubPerYearUnit>().InSingletonScope();

            //Шаблоны отрисовки
            Kernel.Bind<IRibPostRenderTemplate>().To<CompareRibTemplate>();

            //Единственные команды с параметрами
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(0));
            // Together with the line above, nine constant SetCurrentLayerShellCommand instances
            // are bound, with constructor arguments 0 through 8. Each is a distinct object under
            // IShellCommand, so the range of argument values is exactly what these lines list.
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(1));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(2));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(3));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(4));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(5));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(6));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(7));
            Kernel.Bind<IShellCommand>().ToConstant(new SetCurrentLayerShellCommand(8));

            // ExportAllDataTemplate, PipeProperties
            Kernel.Bind<IDataExportTemplate>().To<ExportAllDataTemplate>();
            // Together with the line above, seven data export templates are registered without an
            // explicit scope.
            Kernel.Bind<IDataExportTemplate>().To<MainVentParamsExportTemplate>();
            Kernel.Bind<IDataExportTemplate>().To<PressureDistributionExportTemplate>();
            Kernel.Bind<IDataExportTemplate>().To<MaxAirSpeedExportTemplate>();
            Kernel.Bind<IDataExportTemplate>().To<DeviationExportTemplate>();
            Kernel.Bind<IDataExportTemplate>().To<RibsObjectsParametersExportTemplate>();
            Kernel.Bind<IDataExportTemplate>().To<PipelinesExportTemplates>();
        }

        /// <summary>
        /// The value is computed on every read, so a change of IoC.LanguageIsEnglish shows on the
        /// next access. For example, when it is true the property returns "Schema editor";
        /// otherwise it returns the Russian text.
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Schema editor" : "Редактор сети выработок";

        /// <summary>
        /// The group name is looked up from IoC.Language by the ComponentsId key on every read, so
        /// it follows whichever language that provider currently serves.
        /// </summary>
        public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

        /// <summary>
        /// The same string literal is returned on every read. It depends on no state of the module.
        /// </summary>
        public override string IsLicensedStr =>
            "EAAAAC0619RZcMxXWhWYCaiRqTUZzP+2QRxsZwQWkp1YSkSW";

        /// <summary>
        /// Load registers only IUITextModule bindings, twenty-eight of them, all without an
        /// explicit scope. This keeps the UI text modules apart from the service bindings made in
        /// Initialize.
        /// </summary>
        public override void Load()
        {
            //Тексты
            Kernel.Bind<IUITextModule>().To<SettingRibItemWindowTextModule>();
            Kernel.Bind<IUITextModule>().To<SimilarObjectsSelectorFormTextModule>();
            Kernel.Bind<IUITextModule>().To<SetObjectNumbersFormText>();
            Kernel.Bind<IUITextModule>().To<SchemaOptimizationParamsFormText>();
            Kernel.Bind<IUITextModule>().To<ReplaceRibItemsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<LayerPanelTextModule>();
            Kernel.Bind<IUITextModule>().To<MilestonePanelTextModule>();
            Kernel.Bind<IUITextModule>().To<BackgroundImagePropsSectionText>();
            Kernel.Bind<IUITextModule>().To<IndicatorFontPropsSectionText>();
            Kernel.Bind<IUITextModule>().To<NodeDocumentSectionText>();
            Kernel.Bind<IUITextModule>().To<NodeGeneralPropsSectionText>();
            Kernel.Bind<IUITextModule>().To<RibGeneralPropsSectionText>();
            Kernel.Bind<IUITextModule>().To<RibItemGeneralPropsSectionText>();
            Kernel.Bind<IUITextModule>().To<RibbonSchemaTabText>();
            Kernel.Bind<IUITextModule>().To<RibbonEconomicCostsTabText>();
            Kernel.Bind<IUITextModule>().To<RibbonRibTabText>();
            Kernel.Bind<IUITextModule>().To<RibbonRibEndNodeTabText>();
            Kernel.Bind<IUITextModule>().To<RibbonRibItemTabText>();
            Kernel.Bind<IUITextModule>().To<ProjectionTypeFormText>();
            Kernel.Bind<IUITextModule>().To<CompareSchemesPanelText>();
            Kernel.Bind<IUITextModule>().To<SchemaScaleWindowText>();
            Kernel.Bind<IUITextModule>().To<RibEndNodePropsText>();
            Kernel.Bind<IUITextModule>().To<RibInnerNodePropsText>();
            Kernel.Bind<IUITextModule>().To<PropertiesPanelText>();
            Kernel.Bind<IUITextModule>().To<RibEndNodeGeneralPropsText>();
            Kernel.Bind<IUITextModule>().To<ExportRibDataFormText>();
            Kernel.Bind<IUITextModule>().To<CompareSchemesFormText>();
            Kernel.Bind<IUITextModule>().To<EconomicCostsFormText>();
        }
    }
}
