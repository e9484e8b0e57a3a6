/*
 * Registers the pipe network analysis plug-in with the Ninject kernel it inherits from
 * ModuleInfoBase. Initialize binds the search queries, file, load, save and split handlers, the
 * ribbon tab and shell commands, property sections, render templates, display modes, indicators,
 * physical quantities with their units, and option handlers. Load binds only the UI text modules.
 * Most interfaces here get several implementations, so they have to be resolved as collections,
 * such as GetAll or an injected enumerable; a plain single Get on such an interface finds more
 * than one binding and fails. The host also reads the fixed Id, a language-dependent display name,
 * a group name and a licensing string.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;
using BRASAREX.PipeCalculation.Units.Liquid;
using BRASAREX.PipeCalculation.UI.Options;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Holds no fields of its own; Kernel and the overridden members all come from ModuleInfoBase.
	/// </summary>
	public class PipeCalculationModule:ModuleInfoBase
	{
		/// <summary>
		/// Static readonly, so the value is fixed for the process and can be read without an
		/// instance. Id returns this same field, so the two can never disagree.
		/// </summary>
		public static readonly Guid IdValue = new Guid("70d9b637-ad98-4002-b04c-d37d816b7e6b");
		public override Guid Id {
			get { return IdValue; }
		}
		
		/// <summary>
		/// Only adds bindings and resolves nothing. No implementation type is built here except the
		/// five property sections bound with ToConstant. Bindings ending in InSingletonScope give
		/// one shared instance per kernel, created the first time it is resolved. Bindings without
		/// a scope are transient: every resolution, including each enumeration of a collection,
		/// constructs new objects.
		/// </summary>
		public override void Initialize()
		{
			// поиск по сегментам трубопровода
			Kernel.Bind<ISearchQuery>().To<LargeWaterVelocitySearch>().InSingletonScope();
			// This is the second ISearchQuery binding, so search queries can only be resolved as a
			// set. Both are singletons, so any state a query keeps between searches is shared by
			// every caller.
			Kernel.Bind<ISearchQuery>().To<WaterShortageQuery>().InSingletonScope();
			
			// Обработчик закидывания файлов с насосными установками
			Kernel.Bind<BRASAREX.WelmeRen.Common.IFileDropHandler>().To<PumpFileDropHandler>().InSingletonScope();
			// The drop handler and the default-properties handler are singletons, so anything they
			// remember lasts for the life of the kernel.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IDefaultPropsHandler>().To<DefaultPipeTypeHandler>().InSingletonScope();
			
			// The ribbon tab and the six shell commands have no scope call, so Ninject builds
			// fresh instances on each resolution. State set on one command object is therefore not
			// seen by the next.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibbonTab>().To<PipeRibbonTab>();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IShellCommand>().To<OpenPipeEditorCommand>();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IShellCommand>().To<OpenPumpEditorCommand>();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IShellCommand>().To<CalculateWaterFlowCommand>();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IShellCommand>().To<LoadPumpsCommand>();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IShellCommand>().To<SavePumpsCommand>();	  
			Kernel.Bind<BRASAREX.WelmeRen.Common.IShellCommand>().To<EditWaterFlowCalculationParametersCommand>();
			// ToConstant constructs each properties section right here, during Initialize, and
			// returns that same object on every resolution. Unlike the lazy singletons,
			// construction is eager, so an exception in one of these constructors would surface
			// from Initialize itself.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection>().ToConstant(new PipeProps());
			Kernel.Bind<BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection>().ToConstant(new PipeNodeProps());
			Kernel.Bind<BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection>().ToConstant(new PumpProps());
			Kernel.Bind<BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection>().ToConstant(new ValveProps());
			Kernel.Bind<BRASAREX.WelmeRen.Common.IVisualObjectPropertiesSection>().ToConstant(new WaterReducerProps());
			
			// The two load handlers are singletons, while the save handlers bound next are
			// transient and are created anew each time the save handler set is resolved.
			Kernel.Bind<BRASAREX.WelmeRen.Common.ILoadHandler>().To<PipeTemplateServiceLoadHandler>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ILoadHandler>().To<PumpTemplateServiceLoadHandler>().InSingletonScope();
			
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISaveHandler>().To<PipeTemplateServiceSaveHandler>();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISaveHandler>().To<PumpTemplateServiceSaveHandler>();
			
			// A single split handler for pipes, shared as a singleton.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibSplitHandler>().To<PipeRibSplitHandler>().InSingletonScope();
			
			// visual objects
			// -- end nodes
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodePostRenderTemplate>().To<WaterConsumerTemplate>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodePostRenderTemplate>().To<WaterTankTemplate>().InSingletonScope();
						
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodePreRenderTemplate>().To<WaterShortageTemplate>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodePostRenderTemplate>().To<WaterConsumerValveTemplate>().InSingletonScope();
			
			// -- pipes
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibPreRenderTemplate>().To<PipeTypeColorTemplate>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibPostRenderTemplate>().To<WaterflowDirectionTemplate>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibPostRenderTemplate>().To<LargeWaterVelocityTemplate>().InSingletonScope();
			
			// -- items
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibItemPreRenderTemplate>().To<PumpDirectionsTemplate>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibItemPreRenderTemplate>().To<ClosedWaterReducerTemplate>().InSingletonScope();
			
			// UI
			// - modes
			Kernel.Bind<ISceneDisplayMode>().To<DisplayModelPMode>();			
			Kernel.Bind<ISceneDisplayMode>().To<DisplayPipeDeltaPMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterFlowDemandsMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterReducersOutputPMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayPumpDirectionsMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterShortageMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayClosedWaterReducersMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterBalancesMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterTapPressureMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayLargeWaterVelocityMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterFlowMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayConsumersMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayTanksMode>();			
			Kernel.Bind<ISceneDisplayMode>().To<DisplayPipeDiametersMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayPipeTypeColorInsideMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterflowDirectionsMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayWaterVelocityMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayPressureNaturalMode>();
			Kernel.Bind<ISceneDisplayMode>().To<DisplayNodeDescription>();
			
			// - indicators
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibIndicator>().To<PipeDiameterIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibIndicator>().To<PipeWaterFlowIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibIndicator>().To<PipeWaterVelocityIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibIndicator>().To<PipeDeltaPIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibIndicator>().To<PipePressureNaturalIndicator>().InSingletonScope();				
			// - end nodes indicators
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodeIndicator>().To<WaterBalanceIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodeIndicator>().To<WaterTapPressureIndicator>().InSingletonScope();
			
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodeIndicator>().To<RequiredWaterFlowIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodeIndicator>().To<CalculatedPIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibEndNodeIndicator>().To<NodeDescriptionIndicator>().InSingletonScope();

			// - item indicators
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibItemIndicator>().To<WaterReducerOutputPIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibItemIndicator>().To<WaterReducerDeltaPIndicator>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IRibItemIndicator>().To<WaterReducerResistanceIndicator>().InSingletonScope();			
			
			// DISPLAY unit - pressure is pipe pressure
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PipePressureQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PipeDiameterQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PipeSpecificRQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PipeHydraulicRQuantity>().InSingletonScope();						
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<WaterFlowQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<WaterVelocityQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PipeLengthQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PipeRQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PumpPressureQuantity>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantity>().To<PumpSpeedQuantity>().InSingletonScope();
			
			// Pump pressure units are split into two blocks: six here and four more near the end
			// of the method. All ten join the same unit collection.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureFootWaterUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureMWaterUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressurePsiUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureInchWaterUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressurePaUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureMmWaterUnit>().InSingletonScope();			
			
			// Six pipe pressure units, kept as singletons like every unit binding in this method.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipePressureMeterUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipePressureMPaUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipePressureTechnicalAtmosphereUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipePressurePsiUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipePressureFootUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipePressureBarUnit>().InSingletonScope();
			
			// The diameter has just two units, millimetres and inches.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeDiameterMmUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeDiameterInUnit>().InSingletonScope();
			
			// Four specific resistance units here. Two more, the mega-scaled variants, are
			// registered further down.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeSpecificRNS2PerM9Unit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeSpecificRNS2PerM8Unit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeSpecificRS2PerM6Unit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeSpecificRS2PerFt6Unit>().InSingletonScope();
			
			// Six water flow units, from cubic metres per hour to cubic feet per hour.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterFlowM3PerHourUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterFlowLiterPerSUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterFlowUsGallonPerMinuteUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterFlowUkGallonPerMinuteUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterFlowFt3PerMinuteUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterFlowFt3PerHourUnit>().InSingletonScope();
			
			// The velocity and length quantities each get one metric unit and one imperial unit.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterVelocityMeterPerSUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<WaterVelocityFeetPerSUnit>().InSingletonScope();
			
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeLengthMeterUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeLengthFootUnit>().InSingletonScope();
			
			// Three resistance units, bound alongside the specific resistance units above.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeRNS2PerM8Unit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeRS2PerM5Unit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeRS2PerFt5Unit>().InSingletonScope();
			
			// Pump speed can be shown in revolutions per minute or in hertz.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpSpeedRpmUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpSpeedHertzUnit>().InSingletonScope();
			
			
			// A single density unit, in kilograms per cubic metre.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<LiquidDensityKgPerM3Unit>().InSingletonScope();
			
			// Four hydraulic resistance units, each a singleton.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<HydraulicResistanceAtkinsonUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<HydraulicResistanceKMurgUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<HydraulicResistanceMurgUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<HydraulicResistanceMMurgUnit>().InSingletonScope();
			
			
			// These complete the specific resistance units started earlier, adding the mega-scaled
			// forms.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeSpecificRMegaNS2PerM8Unit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PipeSpecificRMegaNS2PerM9Unit>().InSingletonScope();
			
			// These finish the pump pressure units begun in the first block.
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureMPaUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureKWaterUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureAtmosphereUnit>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.IPhysicalQuantityUnit>().To<PumpPressureBarUnit>().InSingletonScope();
			
			// OPTIONS
			Kernel.Bind<BRASAREX.WelmeRen.Common.IOptionsForm>().To<PipeOptionsForm>().InSingletonScope();			
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISettingsHandler>().To<WaterFlowMaxIterationCountHandler>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISettingsHandler>().To<WaterFlowMaxErrorHandler>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISettingsHandler>().To<WaterFlowCalculationMethodHandler>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISettingsHandler>().To<WaterFlowContourFlowMethodFactorStepHandler>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISettingsHandler>().To<WaterFlowFixedQPumpMaxPressureHandler>().InSingletonScope();
			Kernel.Bind<BRASAREX.WelmeRen.Common.ISettingsHandler>().To<WaterFlowFixedQPumpDeltaHandler>().InSingletonScope();
		}
		
		/// <summary>
		/// Reads the language flag on every access instead of caching, so after a language switch
		/// the next read returns the matching text. Any non-English language gets the Russian
		/// title, which means water supply network calculation.
		/// </summary>
		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Расчет водопроводов";
				else
					return "Pipe network analysis";
			}
		}
		
		/// <summary>
		/// Takes the caption from the shared text lookup keyed by the common components id, not
		/// from one of this module's own text modules.
		/// </summary>
		public override string GroupName {
			get {
				return IoC.Language.Text(CommonUITextModule.ComponentsId);
			}
		}
		
		/// <summary>
		/// Returns the same literal on every read; nothing in this module reads or changes it.
		/// </summary>
		public override string IsLicensedStr { get {
			return "EAAAAG2JC/6f9FeLHU2jsCa5fMzUZptytxanSfDFdK0timM5";
		}}
		
		/// <summary>
		/// Binds the eleven text modules, all transient, so each resolution of the IUITextModule
		/// set builds new text objects. Load registers nothing else; every other service comes from
		/// Initialize.
		/// </summary>
		public override void Load()
		{
			Kernel.Bind<IUITextModule>().To<PipePropsText>();
			Kernel.Bind<IUITextModule>().To<PipeNodePropsText>();
			Kernel.Bind<IUITextModule>().To<PipeRibbonTabText>();
			Kernel.Bind<IUITextModule>().To<PipeEditorText>();
			Kernel.Bind<IUITextModule>().To<PumpEditorText>();
			Kernel.Bind<IUITextModule>().To<PumpPropsText>();
			Kernel.Bind<IUITextModule>().To<WaterFlowCalculationFormText>();
			Kernel.Bind<IUITextModule>().To<WaterFlowCalculationParamsFormText>();
			Kernel.Bind<IUITextModule>().To<ValvePropsText>();
			Kernel.Bind<IUITextModule>().To<PipeOptionsFormText>();
			Kernel.Bind<IUITextModule>().To<WaterReducerPropsText>();
		}
	}
}
