/*
 * Shows the color legend for power input in the left shell container and syncs it with the
 * PowerInput entries of RibAirGradientOptions.Default. Initialize pushes the stored color schema
 * and bounds into _gradientControl, converting them to the display unit of RibEnergyInputQuantity,
 * and sets the unit label and decimal places. It runs again after a scene reload and on the shared
 * unit-change shell event. ValueRangeChanged and ColorSchemaChanged store the user's edits back
 * into the options and refresh the scene. _panelIsInitializing suppresses the range write-back
 * while Initialize runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal partial class PowerInputGradientPanel : UserControl, IShellPanel
    {
        // expose the public member via a private static member
        private static PowerInputGradientPanel _default;

        // On first access, the static member is set to
        // a new instance of the object.
        public static PowerInputGradientPanel Default
        {
            // Returns one lazily created instance, made on the first access of Default.
            get { return _default ?? (_default = new PowerInputGradientPanel()); }
        }

        public readonly Guid IdValue = new Guid("CFD1AD0E-F12C-4B5C-90C1-7A6CE5F9DAB3");

        private bool _panelIsInitializing;

        /// <summary>
        /// Holds a GUID shared with the other gradient panels, so all of them react to the same
        /// unit-change event.
        /// </summary>
        public static readonly Guid UnitChangedEventId =
            new Guid("8F2DC4AF-8C5B-4E6C-B51C-64187258738E");

        public PowerInputGradientPanel()
        {
            InitializeComponent();

            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;

            // Reinitializes after a scene reload or a unit change, so the legend reflects the
            // current options and display units.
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
            get { return IoC.LanguageIsEnglish ? "Power Input" : "Энергозатраты"; }
        }

        public double OrderIndex
        {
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
            // Blocks ValueRangeChanged from storing the values that are being assigned below; it
            // is reset once loading ends.
            _panelIsInitializing = true;

            RibAirGradientOptions options = RibAirGradientOptions.Default;
            _gradientControl.ColorSchema = options.PowerInputColorSchema;
            // Power bounds use RibEnergyInputQuantity rather than the pressure quantity, so their
            // conversion, unit label and digits all come from that quantity.
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(RibEnergyInputQuantity.IdValue, options.MaxPowerInput).Value;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(RibEnergyInputQuantity.IdValue, options.MinPowerInput).Value;
            _gradientControl.UnitOfMeasure = IoC.UnitStr(RibEnergyInputQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(RibEnergyInputQuantity.IdValue);
            _gradientControl.Refresh();

            _panelIsInitializing = false;
        }

        private void ValueRangeChanged(object sender, EventArgs e)
        {
            if (_panelIsInitializing)
                return;

            // Converts both displayed bounds back to internal energy-input units before saving
            // them to the shared options.
            RibAirGradientOptions.Default.MaxPowerInput = IoC.UnitInternalValue(RibEnergyInputQuantity.IdValue, _gradientControl.MaxGradientValue).Value;
            RibAirGradientOptions.Default.MinPowerInput = IoC.UnitInternalValue(RibEnergyInputQuantity.IdValue, _gradientControl.MinGradientValue).Value;
            // Redraws the scene so the new range is applied to the colors.
            IoC.Scene.Refresh();
        }

        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            // Saves the selected schema and redraws; this handler does not check the initializing
            // flag.
            RibAirGradientOptions.Default.PowerInputColorSchema = _gradientControl.ColorSchema;
            IoC.Scene.Refresh();
        }

        public void Activate(){}

        public void Deactivate(){}

        #endregion
    }
}
