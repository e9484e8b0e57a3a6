/*
 * Shows the left-panel legend for the financial cost of ventilation and keeps a gradient control
 * and RibAirGradientOptions in step both ways. Initialize copies the colour schema, the
 * currency-based unit and the cost range from the options into the control, and it runs again on
 * every scene reload. The change handlers copy user edits back into the options and refresh the
 * scene so the new colouring is drawn.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for VentCostGradientPanel.xaml
    /// </summary>
    internal partial class VentCostGradientPanel : UserControl, IShellPanel
    {
        private static VentCostGradientPanel _default;

        public static VentCostGradientPanel Default
        {
            // Built on first access and reused afterwards, so callers of Default share one
            // instance and one SceneReloaded subscription.
            get { return _default ?? (_default = new VentCostGradientPanel()); }
        }

        public VentCostGradientPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;
            // Re-reads the options on each scene reload, so the legend follows the values that
            // come with the new scene.
            IoC.Scene.SceneReloaded += (o, e) => Initialize();
        }

        /// <summary>
        /// True only while Initialize runs. It lets ValueRangeChanged tell range changes made by
        /// Initialize apart from changes made by the user.
        /// </summary>
        private bool _panelIsInitialized;

        public readonly Guid IdValue = new Guid("e0464f44-2383-4144-ab5e-c33ea43da260");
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
            get { return IoC.LanguageIsEnglish ? "Financial Cost" : "Финзатраты"; }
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
            _panelIsInitialized = true;
            var options = RibAirGradientOptions.Default;
            _gradientControl.ColorSchema = options.VentCostColorSchema;
            // With CurrencyName "EUR" this gives "EUR/y" in English and "EUR/г" otherwise.
            _gradientControl.UnitOfMeasure = AirOptions.Default.CurrencyName
                                             + (IoC.LanguageIsEnglish ? "/y" : "/г");
            _gradientControl.MaxGradientValue = options.MaxVentCost;
            _gradientControl.MinGradientValue = options.MinVentCost;
            _gradientControl.Refresh();
            _panelIsInitialized = false;
        }

        private void ValueRangeChanged(object sender, EventArgs e)
        {
            // Without this check, a range event raised when Initialize sets the maximum would copy
            // the control's old minimum into the options before Initialize reads the minimum from
            // them.
            if (_panelIsInitialized) return;
            RibAirGradientOptions.Default.MaxVentCost = _gradientControl.MaxGradientValue;
            RibAirGradientOptions.Default.MinVentCost = _gradientControl.MinGradientValue;
            IoC.Scene.Refresh();
        }

        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            RibAirGradientOptions.Default.VentCostColorSchema = _gradientControl.ColorSchema;
            IoC.Scene.Refresh();
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }
    }
}
