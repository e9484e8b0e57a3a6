/*
 * Provides a WPF side panel for the relative humidity colour gradient of the current heat model.
 * It follows the same flow as the gas concentration panel but uses AirRelativeHumidityQuantity and
 * the model's humidity fields. On a unit-changed shell event, Initialize loads the model's schema
 * and tolerable humidity range into the gradient control in display units. The range and schema
 * handlers store the edited values back in internal units and refresh the scene. Each step does
 * nothing when HeatModelResults has no current model, and Default hands out one shared instance.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Interaction logic for RelativeHumidityPanel.xaml
    /// </summary>
    internal partial class RelativeHumidityPanel : UserControl, IShellPanel
    {
        #region Кэшированные инструменты и константы

        /// <summary>
        /// Same Guid as in HeatGasConcentrationPanel; one unit change re-initialises both panels.
        /// </summary>
        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");


        #endregion

        #region Переменные

        /// <summary>
        /// Created lazily on the first read of Default and reused after that.
        /// </summary>
        private static RelativeHumidityPanel _default;

        #endregion
        #region Свойства

        /// <summary>
        /// Экземпляр данной панели. Формируется один раз при первом вызове.
        /// </summary>
        public static RelativeHumidityPanel Default => _default ?? (_default = new RelativeHumidityPanel());

        #endregion

        /// <summary>
        /// The value the shell sees through Id.
        /// </summary>
        public readonly Guid IdValue = new Guid("cfd28a1c-5523-4d8e-a4d2-fe94db074680");

        public RelativeHumidityPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;
            // The handler filters shell events by Guid. Only a unit change triggers Initialize, so
            // humidity is redisplayed in the new unit.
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
                    return "Относительная влажность";
                }
                return "Relative Humidity";
            }
        }

        /// <summary>
        /// Ordering value of 12; the gas concentration panel uses 20.
        /// </summary>
        public double OrderIndex => 12;

        public FrameworkElement UI => this;

        public bool PanelIsVisible { get; set; }

        public bool IsForEditModeOnly => false;

        /// <summary>
        /// Initialize fills the control from the model in this order: schema, upper bound, lower
        /// bound, unit string, decimal digits, and finally Refresh.
        /// </summary>
        public void Initialize()
        {
            HeatModel model = HeatModelResults.CurrentHeatModel;

            if (model == null)
            {
                return;
            }

            _gradientControl.ColorSchema = model.HumidityColorSchema;

            double maxTolerableHumidity = model.MaxTolerableHumidity;
            // The stored internal humidity is converted to the user's display unit before it
            // becomes the gradient's maximum; the minimum below is handled the same way.
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirRelativeHumidityQuantity.IdValue, maxTolerableHumidity, true).Value;

            double minTolerableHumidity = model.MinTolerableHumidity;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirRelativeHumidityQuantity.IdValue, minTolerableHumidity, true).Value;

            _gradientControl.UnitOfMeasure = IoC.UnitStr(AirRelativeHumidityQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirRelativeHumidityQuantity.IdValue);

            // One redraw, after every property has been set.
            _gradientControl.Refresh();
        }

        /// <summary>
        /// The inverse of Initialize. Both bounds are converted back with UnitInternalValue and
        /// both are written, whichever one changed.
        /// </summary>
        private void ValueRangeChanged(object sender, EventArgs e)
        {
            HeatModel model = HeatModelResults.CurrentHeatModel;

            if (model == null)
            {
                return;
            }

            model.MaxTolerableHumidity = IoC.UnitInternalValue(AirRelativeHumidityQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
            model.MinTolerableHumidity = IoC.UnitInternalValue(AirRelativeHumidityQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;

            // Redraws the scene with the new tolerable range.
            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Copies the schema picked in the control onto the model, then redraws the scene.
        /// </summary>
        private void ColorSchemaChanged(object sender, EventArgs e)
        {
            HeatModel model = HeatModelResults.CurrentHeatModel;

            if (model == null)
            {
                return;
            }

            model.HumidityColorSchema = _gradientControl.ColorSchema;

            IoC.Scene.Refresh();
        }

        /// <summary>
        /// No work on activation or deactivation; the state lives in the constructor subscription
        /// and Initialize.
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
