/*
 * Displays and edits the colour schema and the minimum and maximum explosion pressure held in the
 * shared ExplosionPressureGradientOptions.Default, through a gradient control in a shell panel
 * placed in the LeftPanel container. Initialize copies the options into the control, converting
 * pressures from internal to display units. It runs again whenever the scene reloads or the shell
 * raises UnitChangedEventId. Edits flow back the other way: a range edit is converted to internal
 * units and stored, a colour schema edit is stored directly, and each is followed by a scene
 * refresh.
 */
using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan
{
    internal partial class PressureDistributionPanel : UserControl, IShellPanel
    {
        /// <summary>
        /// Backing field for Default; the instance is created on first access and reused
        /// afterwards.
        /// </summary>
        private static PressureDistributionPanel _default;
        public readonly Guid IdValue = new Guid("e8aa0e44-7db8-4555-886e-3f537ddabd1b");
        /// <summary>
        /// Доступ к экземпляру панели
        /// </summary>
        public static PressureDistributionPanel Default
        {
            get { return _default ?? (_default = new PressureDistributionPanel()); }
        }

        public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

        public PressureDistributionPanel()
        {
            InitializeComponent();
            PanelIsVisible = true;
            _gradientControl.CanChangeColor = true;
            // Each instance subscribes to both the scene reload and the shell event, so the
            // display is refreshed after a reload or a unit change. These handlers are never
            // unsubscribed in this class.
            IoC.Scene.SceneReloaded += (o, e) => Initialize();
            IoC.Shell.OnShellEvent += (o, e) =>
            {
                if (e.EventId == UnitChangedEventId)
                    Initialize();
            };
        }

        #region IShellPanel Members

        /// <summary>
        /// Уникальный индетификатор панели
        /// </summary>
        public Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Имя контейнера для панели
        /// </summary>
        public string ContainerName
        {
            get { return "LeftPanel"; }
        }

        /// <summary>
        /// Заголовок панели
        /// </summary>
        public string ShortHeader
        {
            get { return IoC.LanguageIsEnglish ? "Pressure distribution" : "Распределение давления"; }
        }

        /// <summary>
        /// Индекс позиции панели
        /// </summary>
        public double OrderIndex
        {
            get { return 13; }
        }

        /// <summary>
        /// Визуальное представление панели
        /// </summary>
        public System.Windows.FrameworkElement UI
        {
            get { return this; }
        }

        public bool PanelIsVisible { get; set; }
        /// <summary>
        /// Является ли панель доступной только в режиме редактирования
        /// </summary>
        public bool IsForEditModeOnly { get { return false; } }

        private bool _panelIsInitializing;

        /// <summary>
        /// Инициализация UI панели согласно настройкам
        /// </summary>
        public void Initialize()
        {
            // Set before the control is touched and cleared at the end, so ValueRangeChanged
            // ignores changes made during this method.
            _panelIsInitializing = true;

            var gradientOptions = ExplosionPressureGradientOptions.Default;
            _gradientControl.ColorSchema = gradientOptions.ColorSchema;
            // The options hold pressures in internal units, while the control shows them in the
            // current display unit, so both bounds are converted before they are set.
            _gradientControl.MaxGradientValue = IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue, gradientOptions.MaxPressure, true).Value;
            _gradientControl.MinGradientValue = IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue, gradientOptions.MinPressure, true).Value;
            _gradientControl.UnitOfMeasure = IoC.UnitStr(ExplosionPressureQuantity.IdValue);
            _gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(ExplosionPressureQuantity.IdValue);
            _gradientControl.Refresh();

            _panelIsInitializing = false;
        }

        /// <summary>
        /// Converts the control's range from display values to internal units, writes it to the
        /// shared options, and then refreshes the scene so the new bounds are drawn. It returns
        /// early while Initialize is running, so values that are being loaded are not written
        /// straight back.
        /// </summary>
        void ValueRangeChanged(object sender, EventArgs e)
        {
            if (_panelIsInitializing)
                return;
            ExplosionPressureGradientOptions.Default.MaxPressure = IoC.UnitInternalValue(ExplosionPressureQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
            ExplosionPressureGradientOptions.Default.MinPressure = IoC.UnitInternalValue(ExplosionPressureQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;
            IoC.Scene.Refresh();
        }

        void ColorSchemaChanged(object sender, EventArgs e)
        {
            ExplosionPressureGradientOptions.Default.ColorSchema = _gradientControl.ColorSchema;
            IoC.Scene.Refresh();
        }

        /// <summary>
        /// Обработка события об активации панели
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Обработка события о деактиваци панели
        /// </summary>
        public void Deactivate()
        {
        }

        #endregion
    }

}
