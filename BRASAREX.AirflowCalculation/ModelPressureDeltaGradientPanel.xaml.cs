/*
 * Shows the color legend for the modelled pressure drop in the left shell container and keeps it
 * in step with the shared RibAirGradientOptions.Default settings. Initialize copies the stored
 * color schema and min/max bounds into _gradientControl, converting the bounds from internal to
 * display pressure units. It runs again after each scene reload and each unit-change shell event.
 * ValueRangeChanged and ColorSchemaChanged do the reverse: they write the control's values back
 * into the options and then refresh the scene. The _panelIsInitializing flag stops the range
 * write-back while Initialize is loading values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal partial class ModelPressureDeltaGradientPanel : UserControl, IShellPanel
    {
        // expose the public member via a private static member
        private static ModelPressureDeltaGradientPanel _default;

        // On first access, the static member is set to
        // a new instance of the object.
        public static ModelPressureDeltaGradientPanel Default
        {
            // Creates the panel on the first read and returns that same instance afterwards; the
            // constructor is public, so other instances can still be built.
            get { return _default ?? (_default = new ModelPressureDeltaGradientPanel()); }
        }

        public readonly Guid IdValue = new Guid("49E4549D-FD3F-480D-A1C5-7A0C4678E9BD");

        private bool _panelIsInitializing;

        /// <summary>
        /// Holds the same GUID as the sibling gradient panels, so one unit-change shell event makes
        /// each of them reload.
        /// </summary>
        public static readonly Guid UnitChangedEventId =
            new Guid("8F2DC4AF-8C5B-4E6C-B51C-64187258738E");

        public ModelPressureDeltaGradientPanel()
        {
            InitializeComponent();

            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;

            // Both subscriptions rerun Initialize, so the legend picks up reloaded scene options
            // and newly chosen display units.
            IoC.Scene.SceneReloaded += (o, e) => Initialize();
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if(e.EventId == UnitChangedEventId)
                    Initialize();
            };
        }

        #region IShellPanel Members

        public Guid Id
        {
            get { return IdValue; }
        }        

        public string ContainerName
        {
            get { return "LeftPanel"; }
        }

        public string ShortHeader
        {
            get { return IoC.LanguageIsEnglish ? "Calculated Pressure Drops" : "Модельное падение давления"; }
        }

        public double OrderIndex
        {
            // Uses the same order value as the sibling gradient panels.
            get { return 12; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly
        {
            get { return false; }
        }

        public void Initialize()
        {
            // Stays set while the control is being filled, so that ValueRangeChanged ignores the
            // values Initialize itself assigns; it is cleared at the end.
            _panelIsInitializing = true;

            RibAirGradientOptions options = RibAirGradientOptions.Default;
            _gradientControl.ColorSchema = options.ModelDeltaPColorSchema;
            // Bounds are stored in internal units and shown in the user's pressure unit, so they
            // pass through UnitDisplayValue here and through UnitInternalValue on write-back.
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirPressureQuantity.IdValue, options.MaxModelDeltaP).Value;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirPressureQuantity.IdValue, options.MinModelDeltaP).Value;
            _gradientControl.UnitOfMeasure = IoC.UnitStr(AirPressureQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirPressureQuantity.IdValue);
            _gradientControl.Refresh();

            _panelIsInitializing = false;
        }

        private void ValueRangeChanged(object sender, EventArgs e)
        {
            if (_panelIsInitializing)
                return;

            // Converts the edited display values back to internal pressure units before storing
            // them; both bounds are written each time, even if only one of them changed.
            RibAirGradientOptions.Default.MaxModelDeltaP = IoC.UnitInternalValue(AirPressureQuantity.IdValue, _gradientControl.MaxGradientValue).Value;
            RibAirGradientOptions.Default.MinModelDeltaP = IoC.UnitInternalValue(AirPressureQuantity.IdValue, _gradientControl.MinGradientValue).Value;
            // Redraws the scene so its elements are recolored against the new range.
            IoC.Scene.Refresh();
        }

        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            // Has no initializing guard, so the schema is written back whenever this handler runs.
            RibAirGradientOptions.Default.ModelDeltaPColorSchema = _gradientControl.ColorSchema;
            IoC.Scene.Refresh();
        }

        public void Activate(){}

        public void Deactivate(){}

        #endregion
    }
}
