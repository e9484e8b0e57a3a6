using System;
using BRASAREX.WelmeRen.Common;
using Ninject;
using BRASAREX.AirflowProperties;

namespace BRASAREX.OptimalControl
{
    /// <summary>
    /// The module that implements airflow optimization.
    /// </summary>
    public class AirControlModule : ModuleInfoBase
    {
        #region IModuleInfo members

        /// <summary>
        /// Gets the unique module ID.
        /// </summary>
        public readonly Guid IdValue = new Guid("de9082f0-76a5-4df4-8da5-acea2e738bbb");
        /// <summary>
        /// The value comes from a readonly instance field, so it is fixed for the lifetime of the
        /// module; changing the GUID makes the shell treat this as a different module.
        /// </summary>
        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Initialise the module data
        /// </summary>
        /// <remarks>
        /// This method is called when everything is loaded.
        /// </remarks>
        public override void Initialize()
        {
            // Register all visual object properties sections
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new FanProps());
            // Both sections are bound as constants, so every resolution of
            // IVisualObjectPropertiesSection returns these same two instances.
            Kernel.Bind<IVisualObjectPropertiesSection>().ToConstant(new BulkheadProps());

            // Register scene pre-render templates for all special objects
            Kernel.Bind<IRibItemPreRenderTemplate>().To<ControlledObjectsTemplate>().InSingletonScope();
            // Singleton scope means each template is created once and the same instance renders
            // every item.
            Kernel.Bind<IRibItemPreRenderTemplate>().To<OpenedBulkheadsTemplate>().InSingletonScope();

            // Register scene display modes
            Kernel.Bind<ISceneDisplayMode>().To<DisplayObjectsUsedForControlMode>();
            // These bindings have no scope, so each resolution creates a new display mode
            // instance.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayBulkheadMinQsMode>();
            Kernel.Bind<ISceneDisplayMode>().To<DisplayFanMaxPressureMode>();
            // All four modes resolve through the same interface, so Ninject returns them together
            // as a multi-binding.
            Kernel.Bind<ISceneDisplayMode>().To<DisplayOpenedBulkheadsMode>();

            // Register ribbon item indicators
            Kernel.Bind<IRibItemIndicator>().To<BulkheadMinQIndicator>().InSingletonScope();
            // Each indicator keeps a single instance, which keeps its IdValue field identical for
            // every lookup.
            Kernel.Bind<IRibItemIndicator>().To<FanMaxPressureIndicator>().InSingletonScope();

            // Register air control UI ribbon, which is the container for all algorithm parameters
            Kernel.Bind<IExtraUIElement>().To<AirControlRibbon>().InSingletonScope();

            // Register settings handlers
            Kernel.Bind<ISettingsHandler>().To<BulkheadMaxRHandler>().InSingletonScope();
            // Each handler owns one setting name and writes into AirControlProperties.Default, so
            // the three handlers share that object.
            Kernel.Bind<ISettingsHandler>().To<BulkheadMaxIterationCountHandler>().InSingletonScope();
            // The MinQSource handler saves an enum as its integer value; see the handler below.
            Kernel.Bind<ISettingsHandler>().To<MinQSourceHandler>().InSingletonScope();

            // Register all commands
            Kernel.Bind<IShellCommand>().To<ApplyOptimalControlCommand>();
            // Without a scope, each resolution of IShellCommand creates new command instances.
            Kernel.Bind<IShellCommand>().To<EditAirControlParametersCommand>();
        }

        /// <summary>
        /// Gets the module display name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                // Any non-English language falls back to the Russian name.
                return !IoC.LanguageIsEnglish
                                    ? "Оптимальное управление воздухораспределением"
                                    : "Airflow optimization";
            }
        }

        /// <summary>
        /// Gets the group name.
        /// </summary>
        public override string GroupName
        {
            get { return IoC.Language.Text(CommonUITextModule.ComponentsId); }
        }

        /// <summary>
        /// Gets the module license status.
        /// </summary>
        public override string IsLicensedStr
        {
            // The shell reads this fixed string as the module's license status and gives no other
            // meaning to it here.
            get { return "EAAAACR7gYrdNy3//V5fAR07pVHNnERGR7A18ZMgu9F8GurB"; }
        }

        /// <summary>
        /// Perform module loading activities
        /// </summary>
        public override void Load()
        {
            // Register all UI text modules
            Kernel.Bind<IUITextModule>().To<BulkheadPropsText>();
            // These text modules are bound in Load instead of Initialize, so UI text is available
            // before Initialize runs after everything has loaded.
            Kernel.Bind<IUITextModule>().To<FanPropsText>();
            Kernel.Bind<IUITextModule>().To<AirControlParamsText>();
            Kernel.Bind<IUITextModule>().To<AirControlCalculationFormText>();
            Kernel.Bind<IUITextModule>().To<AirControlRibbonText>();
        }

        #endregion
    }

    /// <summary>
    /// The handler for the maximum bulkhead resistance setting.
    /// </summary>
    internal class BulkheadMaxRHandler : ISettingsHandler
    {
        /// <summary>
        /// Gets the unique identifier of the setting.
        /// </summary>
        public string SettingName
        {
            // This name is the key the value is stored under; renaming it stops saved values from
            // being read back.
            get { return "AirControl.BulkheadMaxResistance"; }
        }

        /// <summary>
        /// Gets the setting value.
        /// </summary>
        public string SettingValue()
        {
            // Invariant culture keeps the decimal separator as a dot, so a value saved under one
            // locale still parses under another.
            return AirControlProperties.Default.BulkheadMaxResistance.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the value of the setting.
        /// </summary>
        /// <param name="settingValue">The setting's value.</param>
        public void LoadSetting(string settingValue)
        {
            // A null value means nothing was stored, and the current default stays unchanged. An
            // empty or malformed string throws FormatException from double.Parse.
            if (settingValue == null)
                return;
            AirControlProperties.Default.BulkheadMaxResistance =
                double.Parse(settingValue, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The handler for the setting defining the maximum number of iterations.
    /// </summary>
    internal class BulkheadMaxIterationCountHandler : ISettingsHandler
    {
        /// <summary>
        /// Gets the unique identifier of the setting.
        /// </summary>
        public string SettingName
        {
            get { return "AirControl.BulkheadMaxIterationCount"; }
        }

        /// <summary>
        /// Gets the setting value.
        /// </summary>
        public string SettingValue()
        {
            return AirControlProperties.Default.BulkheadMaxIterationCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the value of the setting.
        /// </summary>
        /// <param name="settingValue">The setting's value.</param>
        public void LoadSetting(string settingValue)
        {
            if (settingValue == null)
                return;
            // A value outside the Int32 range throws OverflowException, and non-numeric text
            // throws FormatException.
            AirControlProperties.Default.BulkheadMaxIterationCount =
                int.Parse(settingValue, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The handler for the setting indicating from what sources should we take minimum quantities for bulkheads.
    /// </summary>
    internal class MinQSourceHandler : ISettingsHandler
    {
        /// <summary>
        /// Gets the unique identifier of the setting.
        /// </summary>
        public string SettingName
        {
            get { return "AirControl.MinQSource"; }
        }

        /// <summary>
        /// Gets the setting value.
        /// </summary>
        public string SettingValue()
        {
            // The enum is stored as its underlying integer, so reordering or renumbering
            // MinQSources members changes how saved values are read.
            return ((int) AirControlProperties.Default.MinQSource).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the value of the setting.
        /// </summary>
        /// <param name="settingValue">The setting's value.</param>
        public void LoadSetting(string settingValue)
        {
            if (settingValue == null)
                return;
            var u = int.Parse(settingValue, System.Globalization.CultureInfo.InvariantCulture);
            // The cast does no range check, so an integer with no matching MinQSources member is
            // stored as it stands.
            AirControlProperties.Default.MinQSource = (MinQSources)u;
        }
    }
}
