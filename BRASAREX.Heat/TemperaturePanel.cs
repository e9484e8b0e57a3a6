/*
 * Shows the current heat model's air-temperature color scale in the left shell panel. The panel
 * lets the user edit the scale's colors and its tolerable minimum and maximum. Initialize copies
 * the model's internally stored bounds into the gradient control in display units, and the change
 * handlers convert them back and refresh the scene. A unit-changed shell event triggers Initialize
 * again, so the bounds and unit label follow the current units.
 */
using System;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Interaction logic for TemperaturePanel.xaml
    /// </summary>
    internal partial class TemperaturePanel : IShellPanel
    {
        private static TemperaturePanel _default;

        public static TemperaturePanel Default
        {
            // Created on first read and then reused. The constructor is public, though, so other
            // instances can exist, and each one subscribes its own shell handler.
            get { return _default ?? (_default = new TemperaturePanel()); }
        }

        public readonly Guid IdValue = new Guid("11b80c75-69fa-44ce-bef1-e2404ea2df50");
        public readonly static Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

        public TemperaturePanel()
        {
            InitializeComponent();
            PanelIsVisible = true;

            _gradientControl.CanChangeColor = true;

            // Re-reads the model whenever the shell raises the unit-changed event, so the
            // displayed bounds are converted into the new unit.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId == UnitChangedEventId)
                {
                    Initialize();
                }
            };
        }

        public Guid Id { get { return IdValue; } }

        public string ContainerName { get { return "LeftPanel"; } }

        public string ShortHeader
        {
            get { return IoC.LanguageIsEnglish ? "Air Temperature (heat)" : "Температура воздуха (теплофизика)"; }
        }

        public double OrderIndex { get { return 12; } }

        public FrameworkElement UI { get { return this; } }

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly { get { return false; } }

        public void Initialize()
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            // Without a current heat model, the gradient control keeps its previous contents.
            if (heatModel == null) return;

            _gradientControl.ColorSchema = heatModel.AirTColorSchema;

            double maxTolerableAirT = heatModel.MaxTolerableAirT;
            // Model bounds are stored in internal units and converted to the current display unit
            // before being shown.
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, maxTolerableAirT, true).Value;
            double minTolerableAirT = heatModel.MinTolerableAirT;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, minTolerableAirT, true).Value;
            _gradientControl.UnitOfMeasure = IoC.UnitStr(AirTemperatureQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirTemperatureQuantity.IdValue);
            // Refresh runs last so the control redraws with the schema, bounds, unit and precision
            // already set.
            _gradientControl.Refresh();
        }

        void ValueRangeChanged(object sender, EventArgs e)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null) return;

            // Both bounds are converted back from display to internal units and written before a
            // single scene refresh.
            heatModel.MaxTolerableAirT = IoC.UnitInternalValue(AirTemperatureQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
            heatModel.MinTolerableAirT = IoC.UnitInternalValue(AirTemperatureQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;
            IoC.Scene.Refresh();
        }

        void ColorSchemaChanged(object sender, EventArgs e)
        {
            var heatModel = HeatModelResults.CurrentHeatModel;
            if (heatModel == null) return;

            // The edited color schema is stored on the model, and the scene is redrawn with it.
            heatModel.AirTColorSchema = _gradientControl.ColorSchema;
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
