/*
 * Registers the airflow calculation module with the shell. It supplies a fixed identity, a
 * language-dependent display name, a group name and a licence string. Initialize binds the checkup
 * rules, the ribbon, the settings handlers and the shell commands into the Ninject kernel, and
 * Load binds the interface text modules.
 */
using System;
using BRASAREX.AirflowCalculation.Services.Verification;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using Ninject;

namespace BRASAREX.AirflowCalculation
{
	public class AirModule : ModuleInfoBase
	{
		/// <summary>
		/// Fixed module identity; changing it makes the shell treat this as a different module.
		/// </summary>
		public static readonly Guid IdValue = new Guid("797bb271-698d-42c0-9e2c-70b553af9b2c");

		/// <summary>
		/// The Id comes from the static field, so every instance of the module reports the same
		/// Guid.
		/// </summary>
		public override Guid Id => IdValue;

		public override void Initialize()
		{
			// Rules, ribbon and settings handlers are singletons, so the shell sees one shared
			// instance of each; commands are bound per request.
			Kernel.Bind<ICheckupRule>().To<RecyclingCheckNotExecutedRule>().InSingletonScope();
			Kernel.Bind<ICheckupRule>().To<CountOfRecirculationSectionsRule>().InSingletonScope();
			// This rule is named by its full namespace, so it resolves to the type in
			// BRASAREX.AirflowCalculation.Verification and not to anything in the imported
			// Services.Verification namespace.
			Kernel.Bind<ICheckupRule>().To<BRASAREX.AirflowCalculation.Verification.NotTakenNaturalThrustRule>().InSingletonScope();
			Kernel.Bind<IExtraUIElement>().To<AirflowCalculationRibbon>().InSingletonScope();
			// Several bindings share ISettingsHandler, so consumers have to resolve the handlers
			// as a collection, because Ninject rejects a single Get when more than one binding
			// matches.
			Kernel.Bind<ISettingsHandler>().To<AirflowMaxErrorHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowMaxIterationCountHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowUseSealsHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowUseUsualBulkheadsHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowUseHeatersHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowCalculationMethodHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowUseVisibleRibsOnlyHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<SetDirectionRibsOnExpensesHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowCalculateLocalResistancesHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowCalculateAirWeightsHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowAtmosphereTemperatureHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowCalculateByMilestoneSelectionHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowCheckingRecirculationHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<AirflowCalculateGasEmissionHandler>().InSingletonScope();
			Kernel.Bind<ISettingsHandler>().To<EstimateDeviationsMaxPassesHandler>().InSingletonScope();
			// These commands have no scope set, so Ninject's default transient scope gives a fresh
			// instance on each resolution.
			Kernel.Bind<IShellCommand>().To<CalculateAirCommand>();
			Kernel.Bind<IShellCommand>().To<EditAirflowCalculationParametersCommand>();
			Kernel.Bind<IShellCommand>().To<CalculateQDeviationCommand>();
			Kernel.Bind<IShellCommand>().To<SaveCalculatedQsAsMeasuredCommand>();
			Kernel.Bind<IShellCommand>().To<SaveModelQsInStationsCommand>();
			Kernel.Bind<IShellCommand>().To<FindRecirculationShellCommand>();
			Kernel.Bind<IShellCommand>().To<SetRibDirectionsCommand>();
		}

		/// <summary>
		/// The expression body re-reads the language flag on every access, so the name follows the
		/// current language instead of the one active at load.
		/// </summary>
		public override string DisplayName => IoC.LanguageIsEnglish ? "Airflow calculation" : "Расчет воздухораспределения";

		/// <summary>
		/// The group name comes from the shared common text module, so this module is grouped by
		/// that text and not by a string of its own.
		/// </summary>
		public override string GroupName => IoC.Language.Text(CommonUITextModule.ComponentsId);

		public override string IsLicensedStr => "EAAAAK9rowCw6djJ76su6gEySQFYCFaMkYB/FgWPjpY+ujd+";

		public override void Load()
		{
			// Text modules are bound in Load rather than Initialize, so interface texts are
			// available separately from the rest of the bindings.
			Kernel.Bind<IUITextModule>().To<AirflowCalculationFormText>();
			Kernel.Bind<IUITextModule>().To<DeviationCalculationFormText>();
			Kernel.Bind<IUITextModule>().To<AirCalculationParamsFormText>();
			Kernel.Bind<IUITextModule>().To<AirflowCalculationRibbonText>();
			Kernel.Bind<IUITextModule>().To<EstimateDeviationsParamsFormText>();
		}
	}
}
