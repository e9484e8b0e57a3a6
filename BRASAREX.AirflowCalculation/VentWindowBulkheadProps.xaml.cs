/*
 * Property panel that edits the resistance settings of selected rib items that are bulkheads but
 * not seals, for one ventilation mode at a time. Init collects the applicable selection and fills
 * each control through PropertyValue, which shows a value only when every edited item agrees. Save
 * writes filled inputs back through SetPropertyValue. When the scene's default mode is current and
 * user modes exist, both reading and writing span every user mode. Shell events save before and
 * reload after airflow or deviation calculations, and a mode change saves under the old mode and
 * then reloads under the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Свойства перемычки.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    internal partial class VentWindowBulkheadProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Items the panel reads from and writes to, refilled by Init from the scene selection;
        /// while it is empty, the shell-event handler does nothing.
        /// </summary>
        private readonly List<IRibItem> _editedBulkheads = new();

        /// <summary>
        /// User modes captured by Init; when the default mode is current and this list is not
        /// empty, reads and writes cover all of them instead of one mode.
        /// </summary>
        private List<UserVentMode> _ventModes = new();

        private Guid _currentVentModeId = IoC.Scene.DefaultVentMode;

        public VentWindowBulkheadProps()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Each call subscribes one more anonymous handler to shell events.
        /// </summary>
        public void RegisterEventHandlers()
        {
            IoC.Shell.OnShellEvent += delegate(object _, ShellEventArgs e)
            {
                // Skipping while no bulkhead is edited also keeps the First() calls below from
                // throwing.
                if (_editedBulkheads.Count <= 0)
                    return;
                // Pending inputs are written before a calculation starts, and Init re-reads after
                // it completes so results such as the calculated resistance and pressure
                // difference are refreshed.
                if (e.EventId == FanProps.AirflowCalculationStartedEventId)
                    Save();
                if (e.EventId == FanProps.AirflowCalculationCompletedEventId)
                    Init(_editedBulkheads.First());
                if (e.EventId == FanProps.DeviationCalculationStartedEventId)
                    Save();
                if (e.EventId == FanProps.DeviationCalculationCompletedEventId)
                    Init(_editedBulkheads.First());
                // Goes through the property setter, which saves under the old mode before
                // switching.
                if (e.EventId == VentModeSelectorVM.VentModeChangeEventId)
                    CurrentVentModeId = _ventModeSelector.CurrentVentModeId;
            };
        }


        /// <summary>
        /// Уникальный идентификатор.
        /// </summary>
        // ReSharper disable once ConvertToAutoProperty
        public Guid Id => new("fbff47ed-88e1-40ea-b572-f7636fad57ec");


        /// <summary>
        /// Порядковый индекс.
        /// </summary>
        public double OrderIndex => 1;


        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? "Aerodynamic resistance" : "Аэродинамическое сопротивление";


        /// <summary>
        /// Идентификатор вкладки.
        /// </summary>
        // ReSharper disable once ConvertToAutoProperty
        public Guid TabId => new("6e2a6a6d-7c1b-4329-916a-a7ccd3cfaf98");


        /// <summary>
        /// Отображаемое имя вкладки.
        /// </summary>
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.VentilationId);


        /// <summary>
        /// Порядковый индекс вкладки.
        /// </summary>
        public double TabOrderIndex => 2;


        /// <summary>
        /// UI панели.
        /// </summary>
        public System.Windows.FrameworkElement UI => this;


        /// <summary>
        /// Проверяет применим ли тип вкладки для указанного объекта.
        /// </summary>
        /// <param name="visualObject"></param>
        /// <returns></returns>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            // Non-rib objects and ribs without a template never qualify.
            if (ribItem?.Template == null)
                return false;

            var isBulkhead = ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty);
            var isSeal = ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty);

            // Only items with the bulkhead property enabled and the seal property not enabled
            // qualify.
            return isBulkhead && !isSeal;
        }


        /// <summary>
        /// Выделенные запоры.
        /// </summary>
        private IEnumerable<IRibItem> SelectedBulkheads =>
            IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>();


        /// <summary>
        /// Инициализация панели.
        /// </summary>
        /// <param name="visualObject"></param>
        public void Initialize(IVisualObject visualObject)
        {
            // Opening the panel always restarts from the scene's default mode, dropping any mode
            // picked earlier.
            _currentVentModeId = IoC.Scene.DefaultVentMode;
            Init(visualObject);
        }


        /// <summary>
        /// Returns the setting only when all edited bulkheads agree under the given equality,
        /// otherwise defaultValue, which leaves the control blank or unselected. In the default
        /// mode with user modes present, values must also agree across every user mode: an area of
        /// 2.0 in one mode and 2.5 in another gives null. Requires at least one edited bulkhead.
        /// </summary>
        private T PropertyValue<T>(Func<IRibItem, Guid, T> propertyValue, Func<T, T, bool> equality, T defaultValue)
        {
            var bulkhead = _editedBulkheads.First();
            // The reference is the first bulkhead's value in the first user mode; the fallback to
            // the default mode only applies to an empty list, which the branch below never uses.
            var firstVentModeId = (_ventModes.FirstOrDefault() as VentMode)?.Id ?? IoC.Scene.DefaultVentMode;

            if (IsDefaultVentMode && _ventModes.Any())
            {
                var firstValue = propertyValue(bulkhead, firstVentModeId);
                // One differing value for any bulkhead in any user mode makes the whole result
                // mixed.
                if (_editedBulkheads.Any(editedBulkhead =>
                        _ventModes.Select(ventMode => propertyValue(editedBulkhead, ((VentMode)ventMode).Id))
                            .Any(value => !equality(value, firstValue))))
                    return defaultValue;
                return firstValue;
            }

            // Otherwise only the current mode is compared: three bulkheads with types 0, 0 and 1
            // give defaultValue -1.
            var currentValue = propertyValue(bulkhead, CurrentVentModeId);
            if (!_editedBulkheads.All(editedBulkhead =>
                    equality(propertyValue(editedBulkhead, CurrentVentModeId), currentValue)))
                return defaultValue;
            return currentValue;
        }


        /// <summary>
        /// Mirrors PropertyValue: in the default mode with user modes present, the same value is
        /// written into every user mode; otherwise only into the current mode.
        /// </summary>
        private void SetPropertyValue<T>(IRibItem bulkhead, Action<IRibItem, Guid, T> setAction, T value)
        {
            if (IsDefaultVentMode && _ventModes.Count > 0)
                foreach (var ventMode in _ventModes)
                    setAction(bulkhead, ((VentMode)ventMode).Id, value);
            else
                setAction(bulkhead, CurrentVentModeId, value);
        }


        /// <summary>
        /// The edited set comes from the scene selection, not from visualObject; a non-null
        /// visualObject only decides whether the mode selector list is repopulated.
        /// </summary>
        private void Init(IVisualObject visualObject)
        {
            _editedBulkheads.Clear();
            _editedBulkheads.AddRange(SelectedBulkheads);

            if (!_editedBulkheads.Any())
                return;

            // Re-read on every Init so PropertyValue and SetPropertyValue use the modes that exist
            // now.
            _ventModes = VentModeService.Default.VentModes.OfType<UserVentMode>().ToList();

            // The enum value doubles as the combo index (0 to 2), and Save casts the index back;
            // -1 clears the selection when bulkheads disagree.
            _cbResistanceType.SelectedIndex = PropertyValue(
                (ribItem, mode) => (int)ribItem.RCalculationType(mode),
                (value1, value2) => value1 == value2, -1);
            // Called directly so the visible parameter group matches the loaded index even if no
            // selection-change event fires.
            CbResistanceTypeChanged(this, null);

            var ventWindowAreaValue = PropertyValue(
                (ribItem, mode) => (double?)ribItem.VentWindowArea(mode),
                (value1, value2) => value1 != null && value2 != null && Math.Abs((double)value1 - (double)value2) < 0.01,
                null);
            UIControlHelpers.ConfigureByValue(_tbVentWindowArea, RibCrossAreaQuantity.IdValue, ventWindowAreaValue);

            var userDefinedRValue = PropertyValue(
                (ribItem, mode) => (double?)ribItem.BulkheadUserDefinedR(mode),
                (value1, value2) => value1 != null && value2 != null &&
                                    Math.Abs((double)value1 - (double)value2) < 0.00001, null);
            UIControlHelpers.ConfigureByValue(_tbResistance, AirResistanceQuantity.IdValue, userDefinedRValue);

            var surveyQValue = PropertyValue(
                (ribItem, mode) => (double?)ribItem.BulkheadVentSurveyQ(mode),
                (value1, value2) => value1 != null && value2 != null && Math.Abs((double)value1 - (double)value2) < 0.1,
                null);
            UIControlHelpers.ConfigureByValue(_tbQ, AirQQuantity.IdValue, surveyQValue);

            var airPDeltaValue = PropertyValue(
                (ribItem, mode) => (double?)ribItem.BulkheadAirPDelta(mode),
                (value1, value2) => value1 != null && value2 != null && Math.Abs((double)value1 - (double)value2) < 0.01,
                null);
            UIControlHelpers.ConfigureByValue(_tbDeltaP, AirPressureQuantity.IdValue, airPDeltaValue);


            DisplayResistance();
            DisplayDepressionDelta();
            if (visualObject != null)
                _ventModeSelector.PopulateVentModes();
        }


        /// <summary>
        /// Вывод сопротивления в окно.
        /// </summary>
        private void DisplayResistance()
        {
            var unitStr = IoC.UnitStr(AirResistanceQuantity.IdValue);
            // With more than one bulkhead the computed resistance is never shown, even if all
            // values agree.
            if (_editedBulkheads.Count > 1)
            {
                _tCalculatedResistance.Text = "R = <...> " + unitStr;
                return;
            }

            // For a single bulkhead in the default mode, R is shown only if it matches within 1e-5
            // across all user modes.
            var r = PropertyValue(
                (ribItem, mode) => (double?)ribItem.CalculateBulkheadR(mode),
                (value1, value2) => value1 != null && value2 != null && Math.Abs((double)value1 - (double)value2) < 1e-5,
                null);

            _tCalculatedResistance.Text = r == null
                ? "R = <...> " + unitStr
                : "R = " + IoC.UnitDisplayValueStr(AirResistanceQuantity.IdValue, r) + " " + unitStr;
        }


        /// <summary>
        /// Вывод расчетной депрессии в окно.
        /// </summary>
        private void DisplayDepressionDelta()
        {
            // Unlike the resistance display, this shows a value for several bulkheads as long as
            // they agree within 1e-3.
            var value = PropertyValue(
                (ribItem, mode) => (double?)ribItem.TgdBulkheadAirPDelta(mode),
                (value1, value2) => value1 != null && value2 != null && Math.Abs((double)value1 - (double)value2) < 1e-3,
                null);


            UIControlHelpers.ConfigureByValue(_tbCalculatedDeltaP, AirPressureQuantity.IdValue, value);
        }


        /// <summary>
        /// Hides all three groups, then shows the one for the selected index; -1 (mixed) leaves
        /// every group hidden.
        /// </summary>
        private void CbResistanceTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            _gProjectParams.Visibility = Visibility.Collapsed;
            _gUserDefinedParams.Visibility = Visibility.Collapsed;
            _gVdsParams.Visibility = Visibility.Collapsed;
            switch (_cbResistanceType.SelectedIndex)
            {
                case 0:
                    _gProjectParams.Visibility = Visibility.Visible;
                    break;
                case 1:
                    _gVdsParams.Visibility = Visibility.Visible;
                    break;
                case 2:
                    _gUserDefinedParams.Visibility = Visibility.Visible;
                    break;
            }
        }


        /// <summary>
        /// Сохранение изменений в панели.
        /// </summary>
        /// <returns></returns>
        public ISceneCommand Save()
        {
            // Nothing is written while the panel is hidden, including Save calls from shell events
            // and mode switches.
            if (!PanelIsVisible)
                return null;

            foreach (var bulkhead in _editedBulkheads)
            {
                // With a mixed type (-1) each bulkhead keeps its own calculation type.
                if (_cbResistanceType.SelectedIndex != -1)
                {
                    SetPropertyValue(bulkhead,
                        (ribItem, mode, value) => ribItem.SetRCalculationType(value, mode),
                        (AirRCalculationTypes)_cbResistanceType.SelectedIndex);
                }

                // Stays null unless ReadValue calls back with a value; null skips the write, so
                // each bulkhead keeps its stored area.
                double? ventWindowArea = null;
                UIControlHelpers.ReadValue(_tbVentWindowArea, RibCrossAreaQuantity.IdValue, false,
                    area => { ventWindowArea = area.Value; });
                if (ventWindowArea != null)
                    SetPropertyValue(bulkhead,
                        (ribItem, mode, value) => ribItem.SetVentWindowArea((double)value, mode), ventWindowArea);


                double? bulkheadUserDefinedR = null;
                UIControlHelpers.ReadValue(_tbResistance, AirResistanceQuantity.IdValue, false,
                    resistance => { bulkheadUserDefinedR = resistance.Value; });
                if (bulkheadUserDefinedR != null)
                    SetPropertyValue(bulkhead,
                        (ribItem, mode, value) => ribItem.SetBulkheadUserDefinedR((double)value, mode),
                        bulkheadUserDefinedR);

                double? bulkheadVentSurveyQ = null;
                UIControlHelpers.ReadValue(_tbQ, AirQQuantity.IdValue, false, q => { bulkheadVentSurveyQ = q.Value; });
                if (bulkheadVentSurveyQ != null)
                    SetPropertyValue(bulkhead,
                        (ribItem, mode, value) => ribItem.SetBulkheadVentSurveyQ((double)value, mode),
                        bulkheadVentSurveyQ);

                double? bulkheadAirPDelta = null;
                UIControlHelpers.ReadValue(_tbDeltaP, AirPressureQuantity.IdValue, false,
                    pDelta => { bulkheadAirPDelta = pDelta.Value; });
                if (bulkheadAirPDelta != null)
                    SetPropertyValue(bulkhead,
                        (ribItem, mode, value) => ribItem.SetBulkheadAirPDelta((double)value, mode),
                        bulkheadAirPDelta);

                // Items without a rib are updated but not re-rendered.
                if (bulkhead.Rib != null)
                    bulkhead.Rib.Render(false);
            }

            // Both paths return null, so no scene command is produced.
            return null;
        }


        /// <summary>
        /// Открыта ли панель.
        /// </summary>
        public bool PanelIsVisible { get; set; }


        /// <summary>
        /// Может ли размер панели регулироваться.
        /// </summary>
        public bool IsResizable => false;


        /// <summary>
        /// Setting the same id does nothing. Otherwise the order matters: Save runs while the old
        /// id is still current so edits land in the old mode, then Init(null) reloads for the new
        /// mode without repopulating the selector.
        /// </summary>
        public Guid CurrentVentModeId
        {
            get => _currentVentModeId;
            set
            {
                if (_currentVentModeId == value) return;
                Save();
                _currentVentModeId = value;
                Init(null);
            }
        }

        /// <summary>
        /// Switches PropertyValue and SetPropertyValue to their all-user-modes behaviour.
        /// </summary>
        public bool IsDefaultVentMode => CurrentVentModeId == IoC.Scene.DefaultVentMode;
    }
}
