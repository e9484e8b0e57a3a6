/*
 * A window for editing one heat model's settings: it copies the model's values into its controls,
 * keeps dependent options in step as the user changes them, and writes the controls back to the
 * model on Save. EditHeatModel opens it without blocking and reports through a callback, run from
 * Closing, whether Save was used. Simple settings reach the model only on Save. Adding or deleting
 * heat source and fan schedules changes the model at once, so Cancel does not undo them. Adding a
 * fan hides the window while the user picks a fan elsewhere, then shows it again.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace BRASAREX.Heat
{
    internal partial class HeatModelParamsForm : Window
    {
        /// <summary>
        /// The model being edited. It is set once in the constructor, and every save writes
        /// straight into this object.
        /// </summary>
        public HeatModel HeatModel { get; private set; }

        /// <summary>
        /// Backing list for Schedules: one view model per model schedule ordered by start time,
        /// plus one trailing view model with a null schedule that acts as the row for creating a
        /// new schedule.
        /// </summary>
        private readonly SmartCollection<HeatSourceScheduleVM> _sourceSchedules = new SmartCollection<HeatSourceScheduleVM>();
        /// <summary>
        /// Backing list for VentSchedules, ordered by fan display name when filled. Fans added
        /// later are appended at the end.
        /// </summary>
        private readonly SmartCollection<FanScheduleVM> _fanSchedules = new SmartCollection<FanScheduleVM>();

        /// <summary>
        /// Private so that EditHeatModel is the only way in. InitializeComponent must run before
        /// Initialize touches the controls, and HeatModel must be set before Initialize reads it.
        /// DataContext is set last so bindings to Schedules and VentSchedules resolve against a
        /// fully filled form.
        /// </summary>
        private HeatModelParamsForm(HeatModel heatModel)
        {
            if (heatModel == null)
                throw new ArgumentNullException(nameof(heatModel));

            InitializeComponent();
            HeatModel = heatModel;
            Initialize();
            PopulateSchedules();
            PopulateFanSchedules();

            UpdateNoSchedulesWarningVisibility();

            DataContext = this;
            _tbModelDisplayName.Focus();
        }

        /// <summary>
        /// A flag of the form's own, because the window is opened with Show, and
        /// Window.DialogResult can only be set on a window opened with ShowDialog.
        /// </summary>
        private bool FormDialogResult { get; set; }

        /// <summary>
        /// Returns as soon as the window is shown, not when the user is done. afterAction receives
        /// true only if Save set FormDialogResult before closing. Closing by Cancel or by the title
        /// bar reports false.
        /// </summary>
        public static void EditHeatModel(HeatModel heatModel, Action<bool> afterAction = null)
        {
            if (heatModel == null)
                throw new ArgumentNullException(nameof(heatModel));

            var form = new HeatModelParamsForm(heatModel) { Owner = IoC.Shell.OwnerForDialogs };
            // Starts at false so that any way of closing other than Save reports false to
            // afterAction.
            form.FormDialogResult = false;
            form.Closing += (o, e) =>
            {
                if (afterAction != null)
                    afterAction.Invoke(form.FormDialogResult);
            };

            form.DisplayForm();
        }

        /// <summary>
        /// Each read makes a new read-only wrapper around the live private collection, so later
        /// adds and removes still reach bindings through it.
        /// </summary>
        public ReadOnlyObservableCollection<HeatSourceScheduleVM> Schedules => new ReadOnlyObservableCollection<HeatSourceScheduleVM>(_sourceSchedules);
        public ReadOnlyObservableCollection<FanScheduleVM> VentSchedules => new ReadOnlyObservableCollection<FanScheduleVM>(_fanSchedules);
        #region Initialization

        /// <summary>
        /// After copying the values in, the change handlers are called directly with null arguments
        /// so the enable and visibility rules apply to the loaded values. The atmosphere selection
        /// handler is subscribed only at the end, so the SelectedIndex assignments above do not
        /// raise it; it is run once by hand instead.
        /// </summary>
        private void Initialize()
        {
            _tbModelDisplayName.Text = HeatModel.DisplayName;

            _tbEndTime.DurationInSeconds = HeatModel.EndTime;
            _tbTimeDelta.SelectedValue = HeatModel.MaxTimeIncrement;
            UIControlHelpers.Configure(_tbMinQ, AirQQuantity.IdValue, HeatModel.MinQ);

            _cbLimitSavedPartCount.IsChecked = HeatModel.LimitSavedPartCount;
            // Run by hand so the maximum-count row is shown or hidden to match the loaded checkbox
            // before the user touches it.
            CbLimitSavedPartCountChecked(this, null);
            _tbMaxSavedPartCount.SelectedValue = HeatModel.MaxSavedPartCount;

            _tbMinQ.DigitsAfterComma = 5;
            _cbCheckModelTimeIncrement.IsChecked = HeatModel.CheckModelTimeIncrement;

            _tbSaveTimeDelta.SelectedValue = HeatModel.SavePeriod;

            UIControlHelpers.Configure(_tbInputAirTemperature, AirTemperatureQuantity.IdValue, HeatModel.InputAirT);
            UIControlHelpers.Configure(_tbInputAirRH, AirRelativeHumidityQuantity.IdValue, HeatModel.InputAirHumidity);
            UIControlHelpers.Configure(_tbInputGasConcentration, GasConcentrationQuantity.IdValue, HeatModel.InputGasConcentration);
            _cbIncludeAirWeights.IsChecked = HeatModel.HasNaturalVentilation;
            _cbIncludeWallHeat.IsChecked = HeatModel.HasWallHeat;
            _cbIncludeHeatSources.IsChecked = HeatModel.HasHeatSources;
            _cbIncludeGasConcentration.IsChecked = HeatModel.HasGasSources;
            _cbHasAirAutoCompression.IsChecked = HeatModel.HasAutoCompression;
            _cbIncludeAirPersistance.IsChecked = HeatModel.HasAirPersistence;
            _cbIncludeHumidity.IsChecked = HeatModel.HasHumidity;
            _cbIncludeAirTemperature.IsChecked = HeatModel.HasAirTemperature;
            _cbIncludeHumiditySources.IsChecked = HeatModel.HasHumiditySources;
            _cbUseVentSurveyQs.IsChecked = HeatModel.UseVentSurveyQs;
            _cbIncludeAirQRecalculation.IsChecked = HeatModel.RecalculateAir;
            _cbIncludeAirQRecalculation.IsEnabled = !HeatModel.UseVentSurveyQs;
            // The checkbox means "save", the model flag means "do not save", so the value is
            // negated here and again in SaveParameters.
            _cbSaveModelDataToFile.IsChecked = !HeatModel.DoNotSaveModelData;
            _cbUseVisibleRibsOnly.IsChecked = HeatModel.UseVisibleRibsOnly;
            _tbSaveTimeInterval.SelectedValue = HeatModel.LastResultsSaveTimeDelta;
            _cbUsePreviousStepDataInterpolation.IsChecked = HeatModel.UsePreviousStepDataInterpolation;

            // Choosing index 1 when a previous model is set relies on item 1 being tagged "ModelT"
            // and item 0 "NodeT", because SaveParameters and RibInitialTTypeChanged read the Tag,
            // not the index.
            if (HeatModel.PreviousModelId != null)
            {
                _cbRibInitialTType.SelectedIndex = 1;
                _cbModelList.Visibility = Visibility.Visible;
                _tModelList.Visibility = Visibility.Visible;
            }
            else
            {
               _cbRibInitialTType.SelectedIndex = 0;
               _cbModelList.Visibility = Visibility.Collapsed;
               _tModelList.Visibility = Visibility.Collapsed;
            }

            // Maps the variation type to combo indices 0, 1 and 2, the same mapping SaveParameters
            // uses in reverse. Any other type leaves the index unchanged.
            switch (HeatModel.AtmosphereVariation.VariationType)
            {
                case VariationTypes.NoVariation:
                    _cbAtmosphereVariationType.SelectedIndex = 0; break;
                case VariationTypes.OneYearCycle:
                    _cbAtmosphereVariationType.SelectedIndex = 1; break;
                case VariationTypes.TwentyFourHourCycle:
                    _cbAtmosphereVariationType.SelectedIndex = 2; break;
            }

            // Needs the variation index set just above. CbAtmosphereVariationTypeChanged below
            // rebuilds the periods a second time.
            PopulateAtmosphereVariationPeriods();
            PopulateHeatModelList();
            // This can change loaded values. If the model has UseVentSurveyQs and RecalculateAir
            // both true, the recalculation box is unchecked here, and a later Save writes
            // RecalculateAir as false.
            UseVentSurveyQChanged(this, null);
            UseAirTemperatureChanged(this, null);
            UseHumidityChanged(this, null);
            CbAtmosphereVariationTypeChanged(this, null);
            CheckForWarnings(this, null);

            _cbAtmosphereVariationType.SelectionChanged += CbAtmosphereVariationTypeChanged;
        }

        /// <summary>
        /// Builds twelve editable period rows for the selected cycle. In the year cycle, period i
        /// is month i+1. In the 24-hour cycle, period i starts at hour 2*i, so period 5 is labelled
        /// "10:00". With no variation, or with any period count other than twelve, it returns
        /// without touching either list or start picker.
        /// </summary>
        private void PopulateAtmosphereVariationPeriods()
        {
            if (_cbAtmosphereVariationType.SelectedIndex == 0)
                return;

            var variationPeriods = HeatModel.AtmosphereVariation.VariationPeriods;
            if (variationPeriods.Count != 12)
                return;

            // Year variation type
            if (_cbAtmosphereVariationType.SelectedIndex == 1)
            {
                var vmList = new System.Collections.Generic.List<VariationPeriodVM>();
                vmList.Add(new VariationPeriodVM(variationPeriods[0], IoC.LanguageIsEnglish ? "January" : "Январь"));
                vmList.Add(new VariationPeriodVM(variationPeriods[1], IoC.LanguageIsEnglish ? "February" : "Февраль"));
                vmList.Add(new VariationPeriodVM(variationPeriods[2], IoC.LanguageIsEnglish ? "March" :  "Март"));
                vmList.Add(new VariationPeriodVM(variationPeriods[3], IoC.LanguageIsEnglish ? "April"  : "Апрель"));
                vmList.Add(new VariationPeriodVM(variationPeriods[4], IoC.LanguageIsEnglish ? "May"    : "Май"));
                vmList.Add(new VariationPeriodVM(variationPeriods[5], IoC.LanguageIsEnglish ? "June"   : "Июнь"));
                vmList.Add(new VariationPeriodVM(variationPeriods[6], IoC.LanguageIsEnglish ? "July"   : "Июль"));
                vmList.Add(new VariationPeriodVM(variationPeriods[7], IoC.LanguageIsEnglish ? "August" : "Август"));
                vmList.Add(new VariationPeriodVM(variationPeriods[8], IoC.LanguageIsEnglish ? "September" : "Сентябрь"));
                vmList.Add(new VariationPeriodVM(variationPeriods[9], IoC.LanguageIsEnglish ? "October" : "Октябрь"));
                vmList.Add(new VariationPeriodVM(variationPeriods[10], IoC.LanguageIsEnglish ? "November" : "Ноябрь"));
                vmList.Add(new VariationPeriodVM(variationPeriods[11], IoC.LanguageIsEnglish ? "December" : "Декабрь"));

                // A new list on every call. SaveVariationPeriodsParams later calls SaveChanges on
                // each of these items.
                _icYearPeriods.ItemsSource = vmList;
                // The year cycle and the 24-hour cycle both read and write the same StartDateTime.
                _dpYearVariationStartDate.Value = HeatModel.AtmosphereVariation.StartDateTime;
                return;
            }

            // Day variation type
            if (_cbAtmosphereVariationType.SelectedIndex == 2)
            {
                var vmList = new System.Collections.Generic.List<VariationPeriodVM>();
                vmList.Add(new VariationPeriodVM(variationPeriods[0], "00:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[1], "02:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[2], "04:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[3], "06:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[4], "08:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[5], "10:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[6], "12:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[7], "14:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[8], "16:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[9], "18:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[10], "20:00"));
                vmList.Add(new VariationPeriodVM(variationPeriods[11], "22:00"));

                _ic24HourPeriods.ItemsSource = vmList;
                _dp24HoursVariationStartTime.Value = HeatModel.AtmosphereVariation.StartDateTime;
            }
        }

        /// <summary>
        /// Checks the model's schedules, not the view list, so the trailing placeholder row does
        /// not hide the warning.
        /// </summary>
        internal void UpdateNoSchedulesWarningVisibility()
        {
            _bNoSourceWarning.Visibility = HeatModel.SourceSchedules.Any() ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// The placeholder is added after sorting so it always stays the last row.
        /// </summary>
        private void PopulateSchedules()
        {
            _sourceSchedules.Clear();
            _sourceSchedules.AddRange(HeatModel.SourceSchedules.Select(s => new HeatSourceScheduleVM(this, s)).OrderBy(s => s.StartTimeInSeconds));
            AddSpecialSchedule();
        }

        /// <summary>
        /// When the placeholder raises ScheduleWasCreated, it has become a real schedule, so a
        /// fresh placeholder is appended after it. This keeps one empty row at the end.
        /// </summary>
        private void AddSpecialSchedule()
        {
            var specialScheduleVM = new HeatSourceScheduleVM(this, null);
            specialScheduleVM.ScheduleWasCreated += (o, e) =>
            {
                AddSpecialSchedule();
                UpdateNoSchedulesWarningVisibility();
            };

            _sourceSchedules.Add(specialScheduleVM);
        }

        /// <summary>
        /// A placeholder row, which has no Schedule, is ignored without asking. Otherwise the
        /// schedule is removed from the view and the model at once after a Yes answer, and Cancel
        /// does not bring it back.
        /// </summary>
        public void DeleteSchedule(HeatSourceScheduleVM scheduleVM)
        {
            if (scheduleVM == null)
                throw new ArgumentNullException(nameof(scheduleVM));

            if (scheduleVM.Schedule == null)
                return;

            var question = IoC.LanguageIsEnglish ? "Delete that schedule?" : "Удалить расписание?";
            // Any answer other than Yes leaves the schedule in place.
            if (IoC.MessageBox.ShowAskMessage(question, false) != MessageBoxResult.Yes)
                return;

            if (_sourceSchedules.Contains(scheduleVM))
                _sourceSchedules.Remove(scheduleVM);

            HeatModel.RemoveSourceSchedule(scheduleVM.Schedule);
            UpdateNoSchedulesWarningVisibility();
        }

        /// <summary>
        /// Item 0 is "Current model", tagged with this model's own Id. The other models are listed
        /// by name, excluding this one. If PreviousModelId is null or names a model that is not
        /// listed, the selection falls back to item 0, and saving with "ModelT" then stores this
        /// model's own Id.
        /// </summary>
        private void PopulateHeatModelList()
        {
            _cbModelList.Items.Clear();
            _cbModelList.Items.Add(new ComboBoxItem() { Content = IoC.LanguageIsEnglish ? "Current model" : "Текущая модель", Tag = HeatModel.Id });

            foreach (var heatModel in HeatModelService.Default.HeatModels.Where(m => m.Id != HeatModel.Id).OrderBy(m => m.DisplayName))
            {
                var item = new ComboBoxItem() { Content = heatModel.DisplayName, Tag = heatModel.Id };

                _cbModelList.Items.Add(item);

                if (this.HeatModel.PreviousModelId == heatModel.Id)
                    _cbModelList.SelectedItem = item;
            }

            if (_cbModelList.SelectedIndex < 0)
                _cbModelList.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// The end time as currently typed, even if not yet saved. It falls back to the stored
        /// EndTime when the field holds no value.
        /// </summary>
        internal double UserInputModelEndTimeInSeconds
        {
            get
            {
                if (_tbEndTime.DurationInSeconds.HasValue)
                    return _tbEndTime.DurationInSeconds.Value;

                return HeatModel.EndTime;
            }
        }
        #region Events
        /// <summary>
        /// The result is set before CloseForm because the Closing handler reads FormDialogResult
        /// while the window closes.
        /// </summary>
        private void BtSaveButtonClick(object sender, RoutedEventArgs e)
        {
            SaveParameters();
            FormDialogResult = true;
            CloseForm();
        }

        /// <summary>
        /// Each typed number is written only when it is present and valid. An invalid or empty
        /// field silently keeps the model's old value. Checkboxes are always written. The ribbon's
        /// model list is refreshed at the end so a renamed model shows its new name.
        /// </summary>
        private void SaveParameters()
        {
            HeatModel.DisplayName = _tbModelDisplayName.Text.Trim();
            if (_tbEndTime.DurationInSeconds != null)
                HeatModel.EndTime = _tbEndTime.DurationInSeconds.Value;

            if (_tbTimeDelta.SelectedValue != null && _tbTimeDelta.SelectedValueIsValid())
                HeatModel.MaxTimeIncrement = _tbTimeDelta.SelectedValue.Value;

            UIControlHelpers.ReadValue(_tbMinQ, AirQQuantity.IdValue, false, minQ => HeatModel.MinQ = minQ.Value);

            HeatModel.LimitSavedPartCount = _cbLimitSavedPartCount.IsChecked == true;
            // Saved even when the limit is unchecked. The cast drops any fraction, so 12.7 becomes
            // 12.
            if (_tbMaxSavedPartCount.SelectedValue != null && _tbMaxSavedPartCount.SelectedValueIsValid())
                HeatModel.MaxSavedPartCount = (int)_tbMaxSavedPartCount.SelectedValue.Value;

            HeatModel.CheckModelTimeIncrement = _cbCheckModelTimeIncrement.IsChecked == true;

            if (_tbSaveTimeDelta.SelectedValue != null && _tbSaveTimeDelta.SelectedValueIsValid())
                HeatModel.SavePeriod = _tbSaveTimeDelta.SelectedValue.Value;

            UIControlHelpers.ReadValue(_tbInputAirTemperature, AirTemperatureQuantity.IdValue, false, (double? temperature) => HeatModel.InputAirT = temperature.Value);
            UIControlHelpers.ReadValue(_tbInputAirRH, AirRelativeHumidityQuantity.IdValue, false, (double? humidity) => HeatModel.InputAirHumidity = humidity.Value);
            UIControlHelpers.ReadValue(_tbInputGasConcentration, GasConcentrationQuantity.IdValue, false, (double? concentration) => HeatModel.InputGasConcentration = concentration.Value);
            HeatModel.HasNaturalVentilation = _cbIncludeAirWeights.IsChecked == true;
            HeatModel.HasWallHeat = _cbIncludeWallHeat.IsChecked == true;
            HeatModel.HasHeatSources = _cbIncludeHeatSources.IsChecked == true;
            HeatModel.HasGasSources = _cbIncludeGasConcentration.IsChecked == true;
            HeatModel.HasAutoCompression = _cbHasAirAutoCompression.IsChecked == true;
            HeatModel.HasAirPersistence = _cbIncludeAirPersistance.IsChecked == true;
            HeatModel.HasHumidity = _cbIncludeHumidity.IsChecked == true;
            HeatModel.HasAirTemperature = _cbIncludeAirTemperature.IsChecked == true;
            HeatModel.HasHumiditySources = _cbIncludeHumiditySources.IsChecked == true;
            HeatModel.RecalculateAir = _cbIncludeAirQRecalculation.IsChecked == true;
            HeatModel.UseVentSurveyQs = _cbUseVentSurveyQs.IsChecked == true;
            HeatModel.DoNotSaveModelData = _cbSaveModelDataToFile.IsChecked != true;
            HeatModel.UseVisibleRibsOnly = _cbUseVisibleRibsOnly.IsChecked == true;
            HeatModel.UsePreviousStepDataInterpolation = _cbUsePreviousStepDataInterpolation.IsChecked == true;

            var selectedRibInitialTypeItem = _cbRibInitialTType.SelectedItem as ComboBoxItem;
            // A nullable setting: a valid value is stored, an empty field clears it to null, and a
            // non-empty invalid value keeps the old setting.
            if (_tbSaveTimeInterval.SelectedValue != null && _tbSaveTimeInterval.SelectedValueIsValid())
                HeatModel.LastResultsSaveTimeDelta = _tbSaveTimeInterval.SelectedValue;
            else if (_tbSaveTimeInterval.SelectedValue == null)
                HeatModel.LastResultsSaveTimeDelta = null;

            // "NodeT" clears the previous model. "ModelT" stores the Guid tag of the chosen list
            // item, which can be this model's own Id.
            if ((string)selectedRibInitialTypeItem.Tag == "NodeT")
                HeatModel.PreviousModelId = null;
            else if ((string)selectedRibInitialTypeItem.Tag == "ModelT")
            {
                var selectedComboBoxItem = _cbModelList.SelectedItem as ComboBoxItem;
                if (selectedComboBoxItem != null)
                    HeatModel.PreviousModelId = (Guid)selectedComboBoxItem.Tag;
            }

            switch (_cbAtmosphereVariationType.SelectedIndex)
            {
                case 0: HeatModel.AtmosphereVariation.VariationType = VariationTypes.NoVariation; break;
                case 1: HeatModel.AtmosphereVariation.VariationType = VariationTypes.OneYearCycle; break;
                case 2: HeatModel.AtmosphereVariation.VariationType = VariationTypes.TwentyFourHourCycle; break;
            }

            // Runs after VariationType is set, and saves only the cycle chosen in the combo.
            SaveVariationPeriodsParams();

            RibbonHeatTabVM.Default.PopulateHeatModels();
        }

        /// <summary>
        /// Only the visible cycle's rows are saved, so edits made under the other cycle before
        /// switching are dropped. The start time is written only when its picker holds a value.
        /// </summary>
        private void SaveVariationPeriodsParams()
        {
            if (_cbAtmosphereVariationType.SelectedIndex == 0)
                return;

            // Year variation type
            if (_cbAtmosphereVariationType.SelectedIndex == 1)
            {
                foreach (VariationPeriodVM vm in _icYearPeriods.Items)
                    vm.SaveChanges();

                if (_dpYearVariationStartDate.Value != null)
                    HeatModel.AtmosphereVariation.StartDateTime = _dpYearVariationStartDate.Value.Value;

                return;
            }

            // Day variation type
            if (_cbAtmosphereVariationType.SelectedIndex == 2)
            {
                foreach (VariationPeriodVM vm in _ic24HourPeriods.Items)
                    vm.SaveChanges();

                if (_dp24HoursVariationStartTime.Value != null)
                    HeatModel.AtmosphereVariation.StartDateTime = _dp24HoursVariationStartTime.Value.Value;
            }
        }

        /// <summary>
        /// Return anywhere in the window, including inside a text box, saves and closes the form.
        /// </summary>
        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                BtSaveButtonClick(this, null);
        }

        /// <summary>
        /// Returns if raised before the constructor assigns HeatModel. A tag other than the two
        /// known strings leaves visibility unchanged.
        /// </summary>
        private void RibInitialTTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            if (HeatModel == null)
                return;

            var selectedComboBoxItem = _cbRibInitialTType.SelectedItem as ComboBoxItem;
            if (selectedComboBoxItem == null)
                return;

            if ((string)selectedComboBoxItem.Tag == "NodeT")
            {
                _cbModelList.Visibility = Visibility.Collapsed;
                _tModelList.Visibility = Visibility.Collapsed;
                return;
            }

            if ((string)selectedComboBoxItem.Tag == "ModelT")
            {
               _cbModelList.Visibility = Visibility.Visible;
               _tModelList.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Turning survey flows on disables and unchecks recalculation, air weights and
        /// persistence. Turning it off re-enables them without re-checking them. The chained call
        /// can disable persistence again: with survey off and recalculation unchecked, persistence
        /// is enabled here, then disabled by UseAirQRecalculationChanged.
        /// </summary>
        private void UseVentSurveyQChanged(object sender, RoutedEventArgs e)
        {
            var recalculationIsEnabled = _cbUseVentSurveyQs.IsChecked != true;
            _cbIncludeAirQRecalculation.IsEnabled = recalculationIsEnabled;
            if (!_cbIncludeAirQRecalculation.IsEnabled)
                _cbIncludeAirQRecalculation.IsChecked = false;

            _cbIncludeAirWeights.IsEnabled = recalculationIsEnabled;
            if (!_cbIncludeAirWeights.IsEnabled)
                _cbIncludeAirWeights.IsChecked = false;

            _cbIncludeAirPersistance.IsEnabled = recalculationIsEnabled;
            if (!_cbIncludeAirPersistance.IsEnabled)
                _cbIncludeAirPersistance.IsChecked = false;

            UseAirQRecalculationChanged(this, e);
        }

        /// <summary>
        /// Persistence and previous-step interpolation are available only when survey flows are off
        /// and recalculation is on. Otherwise they are disabled and unchecked.
        /// </summary>
        private void UseAirQRecalculationChanged(object sender, RoutedEventArgs e)
        {
            var useSavedQs = _cbUseVentSurveyQs.IsChecked == true;
            var recalculateAir = _cbIncludeAirQRecalculation.IsChecked == true;
            _cbIncludeAirPersistance.IsEnabled = !useSavedQs && recalculateAir;
            if (!_cbIncludeAirPersistance.IsEnabled)
                _cbIncludeAirPersistance.IsChecked = false;

            _cbUsePreviousStepDataInterpolation.IsEnabled = !useSavedQs && recalculateAir;
            if (!_cbUsePreviousStepDataInterpolation.IsEnabled)
                _cbUsePreviousStepDataInterpolation.IsChecked = false;
        }

        /// <summary>
        /// Heat sources, wall heat and auto compression depend on air temperature. Turning it off
        /// disables and unchecks all three.
        /// </summary>
        private void UseAirTemperatureChanged(object sender, RoutedEventArgs e)
        {
            var useAirT = _cbIncludeAirTemperature.IsChecked == true;

            _cbIncludeHeatSources.IsEnabled = useAirT;
            if (!_cbIncludeHeatSources.IsEnabled)
                _cbIncludeHeatSources.IsChecked = false;

            _cbIncludeWallHeat.IsEnabled = useAirT;
            if (!_cbIncludeWallHeat.IsEnabled)
                _cbIncludeWallHeat.IsChecked = false;

            _cbHasAirAutoCompression.IsEnabled = useAirT;
            if (!_cbHasAirAutoCompression.IsEnabled)
                _cbHasAirAutoCompression.IsChecked = false;
        }

        /// <summary>
        /// Humidity sources depend on humidity being modelled.
        /// </summary>
        private void UseHumidityChanged(object sender, RoutedEventArgs e)
        {
            var useHumidity = _cbIncludeHumidity.IsChecked == true;
            _cbIncludeHumiditySources.IsEnabled = useHumidity;
            if (!_cbIncludeHumiditySources.IsEnabled)
                _cbIncludeHumiditySources.IsChecked = false;
        }
        #endregion

        #region Fan Schedules

        private void PopulateFanSchedules()
        {
            _fanSchedules.Clear();
            _fanSchedules.AddRange(HeatModel.FanSchedules.Select(s => new FanScheduleVM(s, this)).OrderBy(s => s.FanDisplayName));
        }

        /// <summary>
        /// Hides the window and starts a selection that accepts only fan items without a schedule
        /// yet, checked against the view list. When the selection finishes or is cancelled, a
        /// chosen fan gets a new schedule added to the model at once, and the window is shown again
        /// in either case.
        /// </summary>
        private void AddFanSchedule(object sender, RoutedEventArgs e)
        {
            HideForm();

            var algorithm = new SelectRibItemAlgorithm()
            {
                RibItemSelector = ribItem => ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty) && !_fanSchedules.Any(s => s.Schedule.FanId == ribItem.Id)
            };

            algorithm.FinishedOrCancelled += (o, args) =>
            {
                if (algorithm.SelectedRibItem != null)
                {
                    var schedule = new FanSchedule() { FanId = algorithm.SelectedRibItem.Id };
                    HeatModel.AddFanSchedule(schedule);
                    _fanSchedules.Add(new FanScheduleVM(schedule, this));
                }

                DisplayForm();
            };

            IoC.Algorithm.Current = algorithm;
        }

        /// <summary>
        /// When IoC.MessageBox is null there is no prompt and the schedule is removed. Removal from
        /// the model is immediate and Cancel does not undo it.
        /// </summary>
        internal void RemoveFanSchedule(FanScheduleVM scheduleVM)
        {
            if (scheduleVM == null)
                throw new ArgumentNullException(nameof(scheduleVM));

            var question = string.Format(IoC.LanguageIsEnglish ? "Delete the schedule of the fan called '{0}'?" : "Удалить расписание для вентилятора '{0}'?", scheduleVM.FanDisplayName);
            if (IoC.MessageBox != null && IoC.MessageBox.ShowAskMessage(question, false) != MessageBoxResult.Yes)
                return;

            if (_fanSchedules.Contains(scheduleVM))
                _fanSchedules.Remove(scheduleVM);

            HeatModel.RemoveFanSchedule(scheduleVM.Schedule);
        }

        /// <summary>
        /// Changing the end time redraws every fan's pressure chart and re-checks the save interval
        /// warning.
        /// </summary>
        private void TbEndTimeSelectedValueChanged(object sender, EventArgs e)
        {
            foreach (var scheduleVM in _fanSchedules)
                scheduleVM.DisplayPressureChart();

            CheckForWarnings(this, null);
        }
        #endregion

        /// <summary>
        /// All three panels are hidden first, so an index outside 0 to 2 leaves none visible. Then
        /// the period rows are rebuilt for the new type.
        /// </summary>
        private void CbAtmosphereVariationTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            _gNoAirVariation.Visibility = Visibility.Collapsed;
            _gYearAirVariation.Visibility = Visibility.Collapsed;
            _g24HoursAirVariation.Visibility = Visibility.Collapsed;

            switch (_cbAtmosphereVariationType.SelectedIndex)
            {
                case 0:
                    _gNoAirVariation.Visibility = Visibility.Visible; break;

                case 1:
                    _gYearAirVariation.Visibility = Visibility.Visible; break;

                case 2:
                    _g24HoursAirVariation.Visibility = Visibility.Visible; break;
            }

            PopulateAtmosphereVariationPeriods();
        }

        #region Form's Visibility
        /// <summary>
        /// Hide keeps the window and its state alive so DisplayForm can bring it back after fan
        /// selection. Only Close raises Closing and the afterAction callback.
        /// </summary>
        internal void HideForm()
        {
            Hide();
        }

        internal void CloseForm()
        {
            Close();
        }

        internal void DisplayForm()
        {
            Show();
        }

        /// <summary>
        /// Only simple settings are discarded. Schedule additions and deletions already made in the
        /// model stay.
        /// </summary>
        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            FormDialogResult = false;
            CloseForm();
        }
        #endregion

        /// <summary>
        /// Shows the maximum count label and box only while the limit is checked.
        /// </summary>
        private void CbLimitSavedPartCountChecked(object sender, RoutedEventArgs e)
        {
            var visibility = _cbLimitSavedPartCount.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            _tMaxSavedPartCount.Visibility = visibility;
            _tbMaxSavedPartCount.Visibility = visibility;
        }

        /// <summary>
        /// Comparisons with a null end time are false, so no warning shows then. For example, an
        /// end time of 172800 seconds with a save period of 30 shows the warning, but an end time
        /// of exactly 86400 does not, because the check is strictly greater.
        /// </summary>
        private void CheckForWarnings(object sender, EventArgs e)
        {
            var endTimeToExceed = _tbEndTime.DurationInSeconds;
            var savePeriod = _tbSaveTimeDelta.SelectedValue;

            //Warning is "endTimeToExceed > 1 day && savePeriod <= 1 min"
            if (savePeriod != null && endTimeToExceed > 24*60*60 && savePeriod <= 60)
            {
                _tSaveTimeDeltaWarning.Visibility = Visibility.Visible;
                _tSaveTimeDeltaWarning.ToolTip = IoC.LanguageIsEnglish ? "The save time interval is too small for the selected end time." : "Интервал сохранения слишком мал для выбранного конечного модельного времени.";
            }
            else
                _tSaveTimeDeltaWarning.Visibility = Visibility.Collapsed;
        }
    }
}
