/*
 * Registers the application shell's components with a Ninject kernel: how each interface maps to a
 * concrete type, and how long each instance lives. The only logic is in Load, which Ninject calls
 * when the module is loaded into a kernel. Plain To<> bindings get a new object on every
 * resolution. ToConstant bindings return one object, fixed when Load runs. InSingletonScope
 * bindings create one object lazily and keep it for the kernel's lifetime. Many interfaces get
 * several bindings, so consumers are expected to collect every implementation through
 * multi-injection rather than ask for a single one.
 */
using Ninject.Modules;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX.WelmeRen.Core.Services;
using BRASAREX;
using BRASAREX.AirflowProperties;

namespace BRASAREX
{
    /// <summary>
    /// Ninject module that holds every shell binding. Loading it into a kernel, either through the
    /// kernel's constructor or through Load(module), runs Load against that kernel through the
    /// inherited Kernel property.
    /// </summary>
    public class ShellModule : NinjectModule
    {
        public void Initialize()
        {
            
        }

        /// <summary>
        /// Registers all bindings in one pass. Nothing here creates the bound types except the
        /// ToConstant arguments, which are evaluated right here. Every other object is built later,
        /// when something resolves it. Loading the module twice into the same kernel would register
        /// every binding twice, and multi-injected collections would then contain duplicates.
        /// </summary>
        public override void Load()
        {
            // Привязки с составными элементами
            Kernel.Bind<ILayer>().To<Layer>();
            // These scene element bindings have no scope, so Ninject's default transient scope
            // applies. Each request for IRib, INode and the like yields a fresh instance, which
            // suits elements that are created many times per schema.
            Kernel.Bind<IRib>().To<Rib>();
            Kernel.Bind<IRibEndNode>().To<RibEndNode>();
            Kernel.Bind<IRibInnerNode>().To<RibInnerNode>();
            Kernel.Bind<IRibItem>().To<RibItem>();
            Kernel.Bind<INode>().To<Node>();
            Kernel.Bind<IViewFrame>().To<ViewFrame>();
            // IViewFrame and IBackgroundImage are also transient. Two resolutions never share
            // state.
            Kernel.Bind<IBackgroundImage>().To<BackgroundImage>();

            //Сервисы
            Kernel.Bind<ISceneClipboard>().ToConstant(SceneClipboard.Default);
            // Each ToConstant reads the static Default property once, during Load. Every later
            // resolution of the interface returns that same object, even if Default were to point
            // elsewhere afterwards. The services are therefore shared between everything the
            // kernel builds and any code that reads Default directly.
            Kernel.Bind<IScene>().ToConstant(Scene.Default);
            Kernel.Bind<IStatusBarService>().ToConstant(StatusBarService.Default);
            Kernel.Bind<IAlgorithmManager>().ToConstant(AlgorithmManager.Default);
            Kernel.Bind<IRibItemTemplateService>().ToConstant(RibItemTemplateService.Default);
            Kernel.Bind<IMessageBoxService>().ToConstant(MessageBoxService.Default);
            Kernel.Bind<IRibItemDisplayNameService>().ToConstant(RibItemDisplayNameService.Default);
            Kernel.Bind<IRecentFilesService>().ToConstant(RecentFilesService.Default);
            Kernel.Bind<ICommandHistoryService>().ToConstant(CommandHistoryService.Default);
            Kernel.Bind<INodeTemplateService>().ToConstant(NodeTemplateService.Default);
            Kernel.Bind<IGeolocationService>().ToConstant(GeolocationService.Default);
            Kernel.Bind<IRenderCacheService>().ToConstant(RenderCacheService.Default);
            // The notification service interface is satisfied by the view model's Default object,
            // so UI code and service consumers see one notification state.
            Kernel.Bind<INotificationService>().ToConstant(NotificationControlVM.Default);
            Kernel.Bind<IElementDictionaryService>().ToConstant(ElementDictionaryService.Default);
            Kernel.Bind<IKeyboardShortcutService>().ToConstant(KeyboardShortcutService.Default);
            Kernel.Bind<IPhysicalQuantityService>().ToConstant(PhysicalQuantityService.Default);
            Kernel.Bind<IUILanguageService>().ToConstant(UILanguageService.Default);
            Kernel.Bind<IMineSectionService>().ToConstant(MineSectionService.Default);
            // This is the only service in the block that is not a constant. InTransientScope,
            // which is the default anyway, gives every consumer its own change tracker, so
            // tracking state is never shared between two resolutions.
            Kernel.Bind<IFileChangeTrackingService>().To<FileChangeTrackingService>().InTransientScope();
            // MeasurementService.Default is read at this point in Load, like the other constants
            // above.
            Kernel.Bind<IMeasurementService>().ToConstant(MeasurementService.Default);

            // Поставщик данных из базы данных (BRASAREX/DbDataProvider): открытие и сохранение схем в базе
            Kernel.Bind<IDataProvider>().To<DbDataProvider.DatabaseDataProvider>();
            // IMenuItem and IShellCommand receive more bindings further down. These two database
            // menu items and commands join the same multi-injected collections as the rest, rather
            // than replacing anything.
            Kernel.Bind<IMenuItem>().To<DbDataProvider.OpenSchemaFromDatabaseMenuItem>();
            Kernel.Bind<IMenuItem>().To<DbDataProvider.SaveSchemaToDatabaseMenuItem>();
            // The open and save database commands are transient. Each resolution of the
            // IShellCommand collection builds new instances of them.
            Kernel.Bind<IShellCommand>().To<DbDataProvider.OpenSchemaFromDatabaseCommand>();
            Kernel.Bind<IShellCommand>().To<DbDataProvider.SaveSchemaToDatabaseCommand>();

            // Режимы отображения схемы
            Kernel.Bind<ISceneDisplayMode>().To<ScenePanningDisplayMode>();
            // ISceneDisplayMode is bound again in the display mode block below. Ninject
            // accumulates every binding for an interface, so all of them appear together when the
            // modes are injected as a collection.
            Kernel.Bind<ISceneDisplayMode>().To<TurnOffAllIndicatorsDisplayMode>();

            // Алгоритм панорамирования 
            Kernel.Bind<IAlgorithm>().To<PanAlgorithm>();

            // Панели
            Kernel.Bind<IShellPanel>().To<DocumentPanel>();
            // Four panel implementations share IShellPanel. A single Get<IShellPanel>() would fail
            // with Ninject's ambiguous binding error, so panels have to be taken as a collection.
            // The same holds for every other interface here that has more than one binding.
            Kernel.Bind<IShellPanel>().To<TextSearchPanel>();
            Kernel.Bind<IShellPanel>().To<MineSectionPanel>();
            Kernel.Bind<IShellPanel>().To<SchemeCheckupPanelView>();


            // Формы настроек
            Kernel.Bind<IOptions>().ToConstant(Options.Default);
            // IOptions is a constant taken from Options.Default, while each options form is
            // transient, so a form gets a new instance on every resolution while reading the
            // shared options object.
            Kernel.Bind<IOptionsForm>().To<RibOptionsForm>();
            Kernel.Bind<IOptionsForm>().To<RibItemOptionsForm>();
            Kernel.Bind<IOptionsForm>().To<RibEndNodeOptionsForm>();
            Kernel.Bind<IOptionsForm>().To<IndicatorsForm>();
            Kernel.Bind<IOptionsForm>().To<ShellOptionsForm>();
            Kernel.Bind<IOptionsForm>().To<DisplayOptionsForm>();

            // Секции шахты
            Kernel.Bind<IMineSectionPropertiesSection>().To<MineSectionGeneralProps>().InSingletonScope();

            // Шаблоны
            Kernel.Bind<IRibBorderPreRenderTemplate>().To<LayerColorRibBorderTemplate>().InSingletonScope();
            // Unlike the surrounding templates, the highlighter and selection templates have no
            // scope and are rebuilt on each resolution. The pre-render, border and post-render
            // templates are created once and reused.
            Kernel.Bind<IRibHighlighterRenderTemplate>().To<RibStandardHighlighterTemplate>();
            Kernel.Bind<IRibSelectionRenderTemplate>().To<RibStandardSelectionTemplate>();
            // Three IRibPreRenderTemplate bindings and four IRibBorderPreRenderTemplate bindings
            // are registered across this block, interleaved with other interfaces. Each interface
            // collects its own implementations whatever order the lines appear in.
            Kernel.Bind<IRibPreRenderTemplate>().To<LayerColorRibTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<VerticalRibTemplate>().InSingletonScope();
            Kernel.Bind<IRibPostRenderTemplate>().To<RibDirectionTemplate>().InSingletonScope();
            // InSingletonScope is per binding. Each template class here gets exactly one instance
            // for the kernel's lifetime, created the first time it is resolved.
            Kernel.Bind<IRibBorderPreRenderTemplate>().To<DottedRibBorderTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<SubnetColorRibTemplate>().InSingletonScope();
            Kernel.Bind<IRibPreRenderTemplate>().To<MineSectionColorRibTemplate>().InSingletonScope();
            Kernel.Bind<IRibBorderPreRenderTemplate>().To<SubnetColorRibBorderTemplate>().InSingletonScope();
            Kernel.Bind<IRibBorderPreRenderTemplate>().To<MineSectionColorRibBorderTemplate>().InSingletonScope();

            // The end node templates follow the same split as the rib templates: one selection and
            // one highlighter implementation, and two pre-render implementations, all singletons.
            Kernel.Bind<IRibEndNodeSelectionTemplate>().To<RibEndNodeStandardSelectionTemplate>().InSingletonScope();
            Kernel.Bind<IRibEndNodeHighlighterTemplate>().To<RibEndNodeStandardHighlighterTemplate>().InSingletonScope();
            Kernel.Bind<IRibEndNodePreRenderTemplate>().To<LayerColorOnRibEndNodePreRenderTemplate>().InSingletonScope();
            // Registering a second IRibEndNodePreRenderTemplate means consumers must take the end
            // node pre-render templates as a collection.
            Kernel.Bind<IRibEndNodePreRenderTemplate>().To<PendentRibEndNodePreRenderTemplate>().InSingletonScope();

            // Обработчики настрек
            Kernel.Bind<ISettingsHandler>().To<AngleBetweenNorthAndVerticalHandler>().InSingletonScope();
            // Every settings handler is a singleton, so any state a handler keeps between reading
            // and writing settings survives across resolutions. One more ISettingsHandler is
            // registered after the menu items further down, and it joins this same collection.
            Kernel.Bind<ISettingsHandler>().To<ScaleHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<RibItemDisplayNamesHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<DisplaySettingsHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<RibEndNodeColorSaveHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<AirflowArrowAreAboveRibsSaveHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<RibDirectionArrowSizeSaveHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<SchemaVersionSaveHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<IndicatorsHaveUnitsSaveHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<IndicatorsHaveNamesSaveHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<LastSceneViewVisibleAreaHandler>().InSingletonScope();
            // Bound as ISettingsHandler like its neighbours. The kernel accepts any class that
            // implements the interface, whatever its name suggests.
            Kernel.Bind<ISettingsHandler>().To<LastSceneViewNavigatorViewport>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<OverheadAngleHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<ProjectionTypeHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<OYDistortionHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<OZDistortionHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<OYAngleHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<LastUsedDisplaySettingsHandler>().InSingletonScope();
            Kernel.Bind<ISettingsHandler>().To<AddRibModeHandler>().InSingletonScope();
            // This block ends with the twentieth ISettingsHandler binding. Together with the one
            // registered later, the kernel holds twenty-one settings handler bindings.
            Kernel.Bind<ISettingsHandler>().To<LayerElevationsDisplayHandler>().InSingletonScope();

            // Режимы отображения
            Kernel.Bind<ISceneDisplayMode>().To<DisplayGeneralRibItemMode>();
            // Display modes are transient. Each resolution of the ISceneDisplayMode collection
            // constructs all of them anew, together with the two registered near the panning
            // algorithm.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayLayerColorOnRibBordersMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayLayerColorOnRibsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibEndNodesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayBackgroundMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayLayerColorOnRibEndNodesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibNameMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibItemDescriptionMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibIdMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayBulkheadsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayHeatAndGasReleaseMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayEmergencyMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayPendentNodesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayFansModes>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplaySubnetColorOnRibsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibInnerNodesMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayRibDirectionsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayMineSectionColorOnRibsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayMineSectionColorOnRibBordersMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplaySubnetColorOnRibBordersMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayIndicatorsInAutoLocationsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayUnderEachOtherNodesMode>();
            // With this line the ISceneDisplayMode collection holds twenty-five bindings: two from
            // the earlier block and twenty-three here.
            Kernel.Bind<ISceneDisplayMode>().To<ShowSelectedMineSectionMode>();

            // Команды оболочки и команды, используемые в горячих клавишах
            Kernel.Bind<IShellCommand>().To<CreateNewSchemaCommand>();
            // Shell commands are transient apart from the parameterised constants further down. A
            // class listed here is constructed again each time the command collection is resolved.
            Kernel.Bind<IShellCommand>().To<SaveSchemaShellCommand>();
            Kernel.Bind<IShellCommand>().To<OpenSchemaCommand>();
            Kernel.Bind<IShellCommand>().To<OpenAboutWindowCommand>();
            Kernel.Bind<IShellCommand>().To<OpenMainPropertiesWindowCommand>();
            Kernel.Bind<IShellCommand>().To<OpenTechSupportSiteCommand>();
            Kernel.Bind<IShellCommand>().To<AddBackgroundCommand>();
            Kernel.Bind<IShellCommand>().To<AddViewFrameCommand>();
            Kernel.Bind<IShellCommand>().To<EnableScenePanningCommand>();
            // The fully qualified name makes the compiler bind exactly the RestoreSceneViewCommand
            // declared in BRASAREX.WelmeRen.Common.
            Kernel.Bind<IShellCommand>().To<BRASAREX.WelmeRen.Common.RestoreSceneViewCommand>();
            Kernel.Bind<IShellCommand>().To<ZoomInCommand>();
            Kernel.Bind<IShellCommand>().To<ZoomOutCommand>();
            Kernel.Bind<IShellCommand>().To<DisplayHideAllBackgroundsCommand>();
            Kernel.Bind<IShellCommand>().To<EnableBackgroundEditMode>();
            Kernel.Bind<IShellCommand>().To<ClearSceneBackgroundCommand>();
            Kernel.Bind<IShellCommand>().To<DisplayFullSchemaCommand>();
            Kernel.Bind<IShellCommand>().To<DisplayHideAllLayersCommand>();
            Kernel.Bind<IShellCommand>().To<SaveCurrentSettingsCommand>();
            Kernel.Bind<IShellCommand>().To<ApplyDefaultSettingsCommand>();
            Kernel.Bind<IShellCommand>().To<SetLicenseKeyCommand>();
            Kernel.Bind<IShellCommand>().To<InstallStandardFontCommand>();
            Kernel.Bind<IShellCommand>().To<PrintAllCommand>();
            Kernel.Bind<IShellCommand>().To<PrintCurrentScreenCommand>();
            Kernel.Bind<IShellCommand>().To<PrintSelectedAreaCommand>();
            Kernel.Bind<IShellCommand>().To<HidePanelContainerCommand>();
            Kernel.Bind<IShellCommand>().To<ShowPanelContainerCommand>();
            Kernel.Bind<IShellCommand>().To<WithdrawActivationCommand>();
            Kernel.Bind<IShellCommand>().To<TurnOffAllIndicatorsCommand>();
            Kernel.Bind<IShellCommand>().To<SetOneHundredPercentScaleCommand>();
            Kernel.Bind<IShellCommand>().To<OpenSearchPanelCommand>();
            Kernel.Bind<IShellCommand>().To<OpenDocumentPanelCommand>();
            Kernel.Bind<IShellCommand>().To<DeleteAllDocumentsShellCommand>();
            Kernel.Bind<IShellCommand>().To<OpenShortcutEditorCommand>();
            // RepeatLastShellCommand is also written with its full namespace, so the binding
            // targets that specific type.
            Kernel.Bind<IShellCommand>().To<BRASAREX.WelmeRen.Common.RepeatLastShellCommand>();
            Kernel.Bind<IShellCommand>().To<TurnOrthoModeOnOffCommand>();
            Kernel.Bind<IShellCommand>().To<TurnVerticalsHorizontalsModeOnOffCommand>();
            Kernel.Bind<IShellCommand>().To<TurnSharedSegmentsModeOnOffCommand>();
            Kernel.Bind<IShellCommand>().To<TurnParallelSegmentsModeOnOffCommand>();
            Kernel.Bind<IShellCommand>().To<TurnSharedNormalsModeOnOffCommand>();
            Kernel.Bind<IShellCommand>().To<ChangeUILanguageShellCommand>();
            Kernel.Bind<IShellCommand>().To<OpenMineSectionsPanelCommand>();
            Kernel.Bind<IShellCommand>().To<TurnOffAllCommand>();
            Kernel.Bind<IShellCommand>().To<TurnOnAllDisabledIndicatorsCommand>();
            Kernel.Bind<IShellCommand>().To<AddVisualImageCommand>();

            // Nine ApplyDisplaySettingsCommand objects are built here with arguments 0 through 8.
            // Each is bound as its own constant, so the collection holds nine distinct, long-lived
            // instances of the class. Their constructors run during Load, not on first resolution.
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(0));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(1));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(2));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(3));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(4));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(5));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(6));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(7));
            Kernel.Bind<IShellCommand>().ToConstant(new ApplyDisplaySettingsCommand(8));
            // The same pattern gives nine OpenViewFrameCommand instances with arguments 0 through
            // 8. Each is constructed during Load and returned unchanged on every resolution.
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(0));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(1));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(2));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(3));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(4));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(5));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(6));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(7));
            Kernel.Bind<IShellCommand>().ToConstant(new OpenViewFrameCommand(8));

            // Обработчики документов
            Kernel.Bind<IDocumentDeletionHandler>().To<NodeDocumentDeletionHandler>().InSingletonScope();
            // The document deletion and import handlers are singletons. Each keeps one instance
            // across all uses.
            Kernel.Bind<IDocumentImportHandler>().To<DocumentImportHandler>().InSingletonScope();

            // Вкладки ленты
            Kernel.Bind<IRibbonTab>().To<RibbonViewTab>();
            // The three ribbon tabs are transient and share IRibbonTab, so the ribbon must resolve
            // them as a collection.
            Kernel.Bind<IRibbonTab>().To<RibbonDisplayTab>();
            Kernel.Bind<IRibbonTab>().To<RibbonHandbooksTab>();

            // Индикаторы
            Kernel.Bind<IRibIndicator>().To<RibNameIndicator>().InSingletonScope();
            // IRibIndicator has two singleton bindings. The item description indicator is bound to
            // a separate interface, IRibItemIndicator.
            Kernel.Bind<IRibIndicator>().To<RibIdIndicator>().InSingletonScope();
            Kernel.Bind<IRibItemIndicator>().To<RibItemDescriptionIndicator>().InSingletonScope();

            // The delete handler is transient and gets a new instance each time. The file drop
            // handler on the next line is a singleton.
            Kernel.Bind<IVisualObjectDeleteHandler>().To<BackgroundImageDeleteHandler>().InTransientScope();
            // BackgroundDropHandler is created once and reused for every resolution of
            // IFileDropHandler.
            Kernel.Bind<IFileDropHandler>().To<BackgroundDropHandler>().InSingletonScope();

            // These four menu items join the two database menu items registered earlier in the
            // same IMenuItem collection. All of them are transient.
            Kernel.Bind<IMenuItem>().To<SetLicenseKeyMenuItem>();
            Kernel.Bind<IMenuItem>().To<InstallStandardFontMenuItem>();
            Kernel.Bind<IMenuItem>().To<WithdrawActivationMenuItem>();
            Kernel.Bind<IMenuItem>().To<ChangeUILanguageMenuItem>();

            // This settings handler sits apart from the main block but is registered as one more
            // ISettingsHandler singleton.
            Kernel.Bind<ISettingsHandler>().To<RibEndNodeDefaultColorHandler>().InSingletonScope();
            // The activation handler has no scope, so each resolution builds a new one.
            Kernel.Bind<IShellActivationHandler>().To<ShellActivationHandler>();

            // Корректоры
            Kernel.Bind<IMouseLocationCorrector>().To<OrthoViewMode>().InSingletonScope();
            // All six mouse location correctors are singletons. Any on/off or mode state held
            // inside a corrector stays the same object for the kernel's lifetime.
            Kernel.Bind<IMouseLocationCorrector>().To<SharedVerticalViewMode>().InSingletonScope();
            Kernel.Bind<IMouseLocationCorrector>().To<SharedHorizontalViewMode>().InSingletonScope();
            Kernel.Bind<IMouseLocationCorrector>().To<SharedSegmentViewMode>().InSingletonScope();
            Kernel.Bind<IMouseLocationCorrector>().To<ParallelSegmentsViewMode>().InSingletonScope();
            Kernel.Bind<IMouseLocationCorrector>().To<SharedNormalViewMode>().InSingletonScope();

            // Обработчики сохранения
            Kernel.Bind<ISaveHandler>().To<QuantityServiceSaveHandler>();
            // Save handlers are transient, while the matching load handlers below are singletons.
            // A save handler therefore never shares fields with an earlier save handler instance.
            Kernel.Bind<ISaveHandler>().To<MineSectionSaveHandler>();
            Kernel.Bind<ISaveHandler>().To<MeasurementSaveHandler>();
            Kernel.Bind<ISaveHandler>().To<RibItemEconomicCostsTemplateSaveHandler>();
            // PrintEngine is a namespace prefix resolved against the file's imports, and it
            // selects the print templates save handler.
            Kernel.Bind<ISaveHandler>().To<PrintEngine.PrintTemplatesSaveHandler>();

            // Five load handlers are registered as singletons, one for each of the five save
            // handlers above.
            Kernel.Bind<ILoadHandler>().To<QuantityServiceLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<MineSectionLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<MeasurementLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<RibItemEconomicCostsTemplateLoadHandler>().InSingletonScope();
            Kernel.Bind<ILoadHandler>().To<PrintEngine.PrintTemplatesLoadHandler>().InSingletonScope();

            // The background schema handler is registered under ICheckHandler, not ILoadHandler,
            // and is addressed by its full namespace.
            Kernel.Bind<ICheckHandler>().To<BRASAREX.WelmeRen.Common.Shell.Services.Backgrounds.BackgroundSchemaLoadHandler>().InSingletonScope();

            // Единицы измерения и размерности
            Kernel.Bind<ISystemOfUnits>().To<StandardSystemOfUnits>().InSingletonScope();
            // The three unit systems are singletons under ISystemOfUnits and must be taken as a
            // collection.
            Kernel.Bind<ISystemOfUnits>().To<PostSovietUnionSystemOfUnits>().InSingletonScope();
            Kernel.Bind<ISystemOfUnits>().To<ImperialSystemOfUnits>().InSingletonScope();


            // Ten physical quantities are registered, each a singleton.
            Kernel.Bind<IPhysicalQuantity>().To<EnginePowerQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<GasEmissionQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<GasConcentrationQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<MethaneConcentrationQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<CarbonMonoxideConcentrationQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<HydrogenConcentrationQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<FuelConsumptionQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<EngineEfficiencyQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<ExplosionEnergyQuantity>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantity>().To<ExplosionPressureQuantity>().InSingletonScope();

            
            // Thirty-four unit bindings follow, all singletons under the single interface
            // IPhysicalQuantityUnit. The kernel does not group them by quantity. Only the classes
            // themselves can link a unit to its quantity.
            Kernel.Bind<IPhysicalQuantityUnit>().To<EnginePowerWattUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<EnginePowerKiloWattUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<EnginePowerHorsepowerUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionM3PerSUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionLiterPerSUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionFt3PerSUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionUkGallonPerSUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionUsGallonPerSUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionM3PerMinuteUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasConcentrationPercentUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasConcentrationPpmUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<MethaneConcentrationPercentUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<MethaneConcentrationPpmUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<CarbonMonoxideConcentrationPercentUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<CarbonMonoxideConcentrationPpmUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<HydrogenConcentrationPercentUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<HydrogenConcentrationPpmUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<GasEmissionFt3PerMinuteUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FuelConsumptionKgPerKWattHourUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FuelConsumptionGPerKWattHourUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<FuelConsumptionLbPerHorsepowerHourUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<EngineEfficiencyPercentUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionEnergyKJUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionEnergyMJUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureKPascalUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureMPascalUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressurePascalUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureDaPascalUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureLbPerFt2Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureLbPerIn2Unit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureMilliInchWaterColumnUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureMmMercuryColumnUnit>().InSingletonScope();
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureMmWaterColumnUnit>().InSingletonScope();
            // This is the last unit binding.
            Kernel.Bind<IPhysicalQuantityUnit>().To<ExplosionPressureStandartAtmosphereUnit>().InSingletonScope();

            //Языки
            Kernel.Bind<IUILanguage>().To<EnglishUILanguage>();
            // Two UI languages are registered. Both are transient, so each resolution of the
            // language collection creates new language objects.
            Kernel.Bind<IUILanguage>().To<RussianUILanguage>();

            // Режим отображения для секций
            Kernel.Bind<IMineSectionDisplayMode>().To<DisplayMineSectionColorMode>().InSingletonScope();

            // Отчет для секций
            Kernel.Bind<IMineSectionReport>().To<MineSectionTreeReport>();

            // Шаблон для секций
            Kernel.Bind<IMineSectionRenderTemplate>().To<MineSectionColorTemplate>().InSingletonScope();

            //Запросы
            Kernel.Bind<ISearchQuery>().To<PendentNodesSearch>().InSingletonScope();
            // The two search queries are singletons under ISearchQuery.
            Kernel.Bind<ISearchQuery>().To<UnderEachOtherNodesSearch>().InSingletonScope();

            // Правила проверки
            Kernel.Bind<ICheckupRule>().To<SubNetCheckupRule>().InSingletonScope();
            // The two checkup rules are singletons under ICheckupRule, and a collection is needed
            // to obtain both.
            Kernel.Bind<ICheckupRule>().To<NotSetupFanParametersRule>().InSingletonScope();


            // UI text modules are transient. Each resolution of IUITextModule builds all forty of
            // them, from the common text module down to the date-time panel text.
            Kernel.Bind<IUITextModule>().To<CommonUITextModule>();
            Kernel.Bind<IUITextModule>().To<UILanguagesFormText>();
            Kernel.Bind<IUITextModule>().To<AboutWindowTextModule>();
            Kernel.Bind<IUITextModule>().To<ChangeLogWindowText>();
            Kernel.Bind<IUITextModule>().To<UpdatingFormTextModule>();
            Kernel.Bind<IUITextModule>().To<ShellOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<RibOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<FontPropertiesPanelTextModule>();
            Kernel.Bind<IUITextModule>().To<RibItemOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<RibEndNodeOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<DisplayOptionsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<IndicatorsFormTextModule>();
            Kernel.Bind<IUITextModule>().To<NumericTextBoxTextModule>();
            Kernel.Bind<IUITextModule>().To<ColorPickerTextModule>();
            Kernel.Bind<IUITextModule>().To<BackstageMenuTextMenu>();
            Kernel.Bind<IUITextModule>().To<ModuleActivationFormTextModule>();
            Kernel.Bind<IUITextModule>().To<ErrorWindowTextModule>();
            Kernel.Bind<IUITextModule>().To<RibbonViewTabTextModule>();
            Kernel.Bind<IUITextModule>().To<NotificationControlTextModule>();
            Kernel.Bind<IUITextModule>().To<PanelContainerTextModule>();
            Kernel.Bind<IUITextModule>().To<DocumentPanelTextModule>();
            Kernel.Bind<IUITextModule>().To<RenameFormTextModule>();
            Kernel.Bind<IUITextModule>().To<TextSearchPanelTextModule>();
            Kernel.Bind<IUITextModule>().To<ViewModePanelTextModule>();
            Kernel.Bind<IUITextModule>().To<ShortcutEditorFormTextModule>();
            Kernel.Bind<IUITextModule>().To<DocumentSelectionFormText>();
            Kernel.Bind<IUITextModule>().To<RibbonDisplayTabText>();
            Kernel.Bind<IUITextModule>().To<RibbonHandbooksTabText>();
            Kernel.Bind<IUITextModule>().To<ElementDictionaryFormText>();
            Kernel.Bind<IUITextModule>().To<PrintEngine.ExportSettingsText>();
            Kernel.Bind<IUITextModule>().To<PrintEngine.PrintPreviewFormText>();
            Kernel.Bind<IUITextModule>().To<TimeSpanControlText>();
            Kernel.Bind<IUITextModule>().To<MineSectionPanelText>();
            Kernel.Bind<IUITextModule>().To<MineSectionGeneralPropsText>();
            Kernel.Bind<IUITextModule>().To<MineSectionReportFormText>();
            Kernel.Bind<IUITextModule>().To<GradientControlText>();
            Kernel.Bind<IUITextModule>().To<VerificationPanelText>();
            Kernel.Bind<IUITextModule>().To<SchemaControlPanelText>();
            Kernel.Bind<IUITextModule>().To<SchemaCheckupOptionsFormText>();
            // Last binding in Load. Every IUITextModule binding is a plain To<> without a scope.
            Kernel.Bind<IUITextModule>().To<DatetimePanelText>();
        }

    }
}
