/*
 * Registers the heat survey component with the dependency container. Initialize binds its display
 * mode, ribbon, settings handlers, shell commands, air temperature measurement type, measurement
 * properties panel and station temperature indicator, while Load binds the text modules for its
 * forms and ribbon. Several implementations are bound to the same interface, so code that resolves
 * all ISettingsHandler or IShellCommand bindings receives each of them.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	public class HeatSurveyModule : ModuleInfoBase
	{
		public static readonly Guid IdValue = new Guid( "ef909ce6-2e9c-4cd8-b612-289488f06a88" );

		public override Guid Id => IdValue;

		public override void Initialize()
		{
			// No scope is given for the display mode or the ribbon, so they use the container's
			// default scope rather than one shared instance.
			Kernel.Bind<ISceneDisplayMode>().To<DisplayStationTMode>();
			Kernel.Bind<IExtraUIElement>().To<HeatSurveyRibbon>();

			// Each settings handler is bound as a singleton, so every resolution shares one
			// instance and any state that instance holds.
			Kernel.Bind<ISettingsHandler>().To<UseVisibleNodesOnlySaveHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<RibDeltaTIterationCountSaveHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<NodeTIterationCountSaveHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<HeatTransferFactorSaveHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<UseAutoCompressionSaveHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<SetWallTemperaturesHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<UseVisibleRibsOnlyHandler>().InSingletonScope();

			Kernel.Bind<ISettingsHandler>().To<GeothermalHeightStepHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<NeutralLayerElevationHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<NeutralLayerTemperatureHandler>().InSingletonScope();

			// These are the five commands defined in this component, and none of them is bound as
			// a singleton.
			Kernel.Bind<IShellCommand>().To<SetRockTemperaturesCommand>();
			Kernel.Bind<IShellCommand>().To<EditRockTemperatureParamsCommand>();
			Kernel.Bind<IShellCommand>().To<SetRibQsCommand>();
			Kernel.Bind<IShellCommand>().To<DistributeAirTCommand>();
			Kernel.Bind<IShellCommand>().To<EditTemperatureDistributionParamsCommand>();

			Kernel.Bind<IMeasurementType>().To<AirTMeasurementType>().InSingletonScope();
			Kernel.Bind<IMeasurementPropsPanel>().To<UserDefinedTMeasurementProps>().InSingletonScope();

			// StationTIndicator reads DisplayStationTMode.ModeId, which ties this indicator to the
			// display mode bound at the top of Initialize.
			Kernel.Bind<IRibItemIndicator>().To<StationTIndicator>().InSingletonScope();
		}

		public override string DisplayName => IoC.LanguageIsEnglish ? "Temperature survey data processing" : "Обработка данных температурной съемки";

		public override string GroupName => IoC.Language.Text( CommonUITextModule.ComponentsId );

		public override string IsLicensedStr => "EAAAALoGO0WWieDishYTCqOs5PmZTuc5xYlujlzT/ghwRWPs";

		public override void Load()
		{
			Kernel.Bind<IUITextModule>().To<SetWallTemperatureFormText>();
			Kernel.Bind<IUITextModule>().To<TDistributionParamsFormText>();
			Kernel.Bind<IUITextModule>().To<HeatSurveyRibbonText>();
			Kernel.Bind<IUITextModule>().To<UserDefinedTMeasurementPropsText>();
		}
	}
}
