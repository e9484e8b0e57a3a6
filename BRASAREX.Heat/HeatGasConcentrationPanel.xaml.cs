/*
 * Provides a WPF side panel that shows and edits the colour schema and the tolerable range for gas
 * concentration in the current heat model. The constructor subscribes to shell events and re-runs
 * Initialize when the unit-changed event arrives. Initialize copies the model values into the
 * gradient control, converted to display units. ValueRangeChanged and ColorSchemaChanged write the
 * control's values back, converted to internal units, then redraw the scene. All three return
 * without doing anything when there is no current heat model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Interaction logic for HeatGasConcentrationPanel.xaml
    /// </summary>
    internal partial class HeatGasConcentrationPanel : UserControl, IShellPanel
    {
        #region Кэшированные инструменты и константы

        /// <summary>
        /// RelativeHumidityPanel declares the same Guid, so one shell event re-initialises both
        /// panels.
        /// </summary>
        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");


        #endregion

        #region Переменные

        /// <summary>
        /// Backing field for Default; it stays null until Default is first read.
        /// </summary>
        private static HeatGasConcentrationPanel _default;

        #endregion
        #region Свойства

        /// <summary>
        /// Экземпляр данной панели. Формируется один раз при первом вызове.
        /// </summary>
        public static HeatGasConcentrationPanel Default => _default ?? (_default = new HeatGasConcentrationPanel());

        #endregion

        /// <summary>
        /// Returned through Id to identify this panel to the shell.
        /// </summary>
        public readonly Guid IdValue = new Guid("4ef25402-c859-458c-b074-332ef1aea94e");

        public HeatGasConcentrationPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;
            // Every shell event reaches this handler. Only the unit-changed id re-reads the model,
            // so the gradient is shown again in the newly chosen unit.
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId == UnitChangedEventId)
                {
                    Initialize();
                }
            };
        }

        #region Методы IShellPanel

        public Guid Id => IdValue;

        public string ContainerName => "LeftPanel";

        public string ShortHeader
        {
            get
            {
                 if (!IoC.LanguageIsEnglish)
                 {
                     return "Концентрация газа (теплофизика)";
                 }
                 return "Gas Concentration (heat)";
            }
        }

        /// <summary>
        /// Ordering value of 20 for this panel; the relative humidity panel uses 12.
        /// </summary>
        public double OrderIndex => 20;

        public FrameworkElement UI => this;

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly => false;

        /// <summary>
        /// Order matters here: the colour schema, bounds, unit label and digit count are all set
        /// first, and only then is the control refreshed.
        /// </summary>
        public void Initialize()
        {
            HeatModel model = HeatModelResults.CurrentHeatModel;

            if (model == null)
            {
                return;
            }

            _gradientControl.ColorSchema = model.GasConcentrarionColorSchema;

            double maxTolerableGasConcentration = model.MaxTolerableGasConcentration;
            // UnitDisplayValue converts the stored internal value into the user's display unit for
            // gas concentration; the result's Value becomes the gradient's upper bound.
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, maxTolerableGasConcentration, true).Value;

            double minTolerableGasConcentration = model.MinTolerableGasConcentration;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, minTolerableGasConcentration, true).Value;

            _gradientControl.UnitOfMeasure = IoC.UnitStr(GasConcentrationQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(GasConcentrationQuantity.IdValue);

            // Refresh runs once, after all properties are set, so the redraw uses the final
            // values.
            _gradientControl.Refresh();
        }

        /// <summary>
        /// Reverses the conversion in Initialize. Both bounds are written back with
        /// UnitInternalValue, even when only one of them was edited.
        /// </summary>
        private void ValueRangeChanged(object sender, EventArgs e)
        {
            AirflowProperties.HeatModel model = HeatModelResults.CurrentHeatModel;

            if (model == null)
            {
                return;
            }

            model.MaxTolerableGasConcentration = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
            model.MinTolerableGasConcentration = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;

            // Redraws the scene so it picks up the new range.
            IoC.Scene.Refresh();
        }

        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            AirflowProperties.HeatModel model = HeatModelResults.CurrentHeatModel;

            if (model == null)
            {
                return;
            }

            // Stores the schema chosen in the control on the model, then redraws the scene.
            model.GasConcentrarionColorSchema = _gradientControl.ColorSchema;

            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Activate and Deactivate do nothing; all setup happens in the constructor and in
        /// Initialize.
        /// </summary>
        public void Activate()
        {

        }

        public void Deactivate()
        {

        }

        #endregion
    }
}
