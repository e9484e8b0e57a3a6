/*
 * Acts as a WPF panel section showing and editing fan settings for selected scene objects whose
 * template enables the fan property, per ventilation mode. Shell events after an airflow or
 * deviation calculation call Initialize, which builds a FanPropsVM from the selection, fills the
 * vent mode selector and runs ConfigureFields to load every box and combo for the current mode.
 * The Fields table pairs each numeric box with a quantity id and a getter and setter, so
 * ConfigureFields and Save handle the boxes the same way. Save parses the box texts, then writes
 * each field and each combo choice to every selected fan. RegisterEventHandlers must be called for
 * the panel to react to shell events.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for FanProps.xaml
    /// </summary>
    internal partial class FanProps : UserControl, IVisualObjectPropertiesSection
    {
        public FanProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These ids are compared against each shell event's EventId in RegisterEventHandlers, so a
        /// changed value would stop that event from matching.
        /// </summary>
        public static readonly Guid AirflowCalculationStartedEventId =
            new Guid("8f812b5a-cff0-4433-bd28-0e152d712cd2");
        public static readonly Guid AirflowCalculationCompletedEventId =
            new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");
        public static readonly Guid DeviationCalculationStartedEventId =
            new Guid("3b43be60-0781-4286-b58c-d2d66eeab866");
        public static readonly Guid DeviationCalculationCompletedEventId =
            new Guid("2160a3b6-2665-4245-be0a-55ff5ff73dba");

        /// <summary>
        /// Each call adds one more handler to OnShellEvent and none is removed here; when IoC.Shell
        /// is null nothing is subscribed.
        /// </summary>
        public void RegisterEventHandlers()
        {
            if (IoC.Shell != null)
                IoC.Shell.OnShellEvent += (o, e) =>
                {
                    // Both calculation-completed events rebuild the view model from the current
                    // selection; the argument is ignored, so null is passed. The started events
                    // are declared but not handled here.
                    if (e.EventId == AirflowCalculationCompletedEventId)
                        Initialize(null);

                    if (e.EventId == DeviationCalculationCompletedEventId)
                        Initialize(null);

                    // Vent mode changes are forwarded only while at least one fan is selected,
                    // since ViewModel can still be null before the first Initialize.
                    if (e.EventId == VentModeSelectorVM.VentModeChangeEventId && SelectedFans.Length > 0)
                    {
                        // The mode is pushed to the view model first, then ConfigureFields reloads
                        // every box and combo for that same mode.
                        ViewModel?.ChangeVentMode(_ventModeSelector.CurrentVentModeId);
                        ConfigureFields();
                    }
                };
        }

        /// <summary>
        /// Id and TabId build a new Guid on each get, but the value is constant, so comparisons by
        /// value stay stable.
        /// </summary>
        public Guid Id { get { return new Guid("60945c47-76c9-4ad3-8bc8-9e9b1c0951cb"); } }
        public double OrderIndex { get { return 1; } }
        /// <summary>
        /// DisplayName picks from a hard-coded pair of strings, while TabDisplayName goes through
        /// IoC.Language.Text.
        /// </summary>
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Fan Properties" : "Свойства вентилятора" ; } }
        public Guid TabId { get { return new Guid("7ecd861c-c1e4-4530-84c9-c2b278ed807e"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.VentilationId); } }
        public double TabOrderIndex { get { return 2; } }
        public FrameworkElement UI { get { return this; } }
        /// <summary>
        /// Only stored here; nothing in this class reads it.
        /// </summary>
        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get { return false; } }

        /// <summary>
        /// Also serves as the filter in SelectedFans, so the fans this panel edits are exactly the
        /// applicable selected objects.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            // The template must explicitly enable the fan property; a null template yields false.
            return visualObject is IRibItem && ribItem.Template?.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty) == true;
        }

        /// <summary>
        /// Backed by DataContext; the as cast yields null when DataContext is unset or holds
        /// another type.
        /// </summary>
        private FanPropsVM ViewModel { get { return this.DataContext as FanPropsVM; } set { this.DataContext = value; } }
        /// <summary>
        /// Recomputed from the scene selection on every access, returning a new array; Cast cannot
        /// fail because IsApplicable already requires IRibItem.
        /// </summary>
        private IRibItem[] SelectedFans { get { return IoC.Scene.SelectedObjects.Where(IsApplicable).Cast<IRibItem>().ToArray(); } }

        public void Initialize(IVisualObject visualObject)
        {
            // With no fans selected, the previous view model stays as the DataContext instead of
            // being cleared.
            if (!SelectedFans.Any())
                return;

            // SelectedFans is evaluated again here, so the selection is filtered twice per call.
            ViewModel = new FanPropsVM(SelectedFans);
            // ConfigureFields reads CurrentVentModeId from the selector, so the selector is filled
            // before the fields are configured.
            _ventModeSelector.PopulateVentModes();
            ConfigureFields();
        }

        /// <summary>
        /// Поля панели: величина, чтение и запись значения вентилятора в режиме проветривания.
        /// </summary>
        private (SmartNumericTextBox Box, Guid QuantityId, Func<IRibItem, Guid?, double> Get, Action<IRibItem, double, Guid?> Set)[] Fields =>
            new (SmartNumericTextBox, Guid, Func<IRibItem, Guid?, double>, Action<IRibItem, double, Guid?>)[]
            {
                (_tbSimpleFanPressure, FanPressureQuantity.IdValue, (f, m) => f.FanFixedPressure(m), (f, v, m) => f.SetFanFixedPressure(v, m)),
                (_tbSimpleFanEfficiency, FanEfficiencyQuantity.IdValue, (f, m) => f.FixedPFanEfficiency(m), (f, v, m) => f.SetFixedPFanEfficiency(v, m)),
                (_tbFanFixedQ, FanQQuantity.IdValue, (f, m) => f.FanFixedQ(m), (f, v, m) => f.SetFanFixedQ(v, m)),
                (_tbFixedQFanEfficiency, FanEfficiencyQuantity.IdValue, (f, m) => f.FixedQFanEfficiency(m), (f, v, m) => f.SetFixedQFanEfficiency(v, m)),
                (_tbFanSpeed, FanImpellerSpeedQuantity.IdValue, (f, m) => f.FanSpeed(m), (f, v, m) => f.SetFanSpeed(v, m)),
                (_tbFansInParallel, Guid.Empty, (f, m) => f.FansInParallel(m), (f, v, m) => f.SetFansInParallel((int)Math.Round(v), m)),
                (_tbFanUserDefinedQ, FanQQuantity.IdValue, (f, m) => f.FanUserDefinedQ(m), (f, v, m) => f.SetFanUserDefinedQ(v, m)),
                (_tbMixingChamberDiameter, FanDiameterQuantity.IdValue, (f, m) => f.MixingChamberDiameter(m), (f, v, m) => f.SetMixingChamberDiameter(v, m)),
                (_tbBulkheadR, AirResistanceQuantity.IdValue, (f, m) => f.FanBulkheadR(m), (f, v, m) => f.SetFanBulkheadR(v, m)),
                (_tbConfusorDiameter, FanDiameterQuantity.IdValue, (f, m) => f.ConfusorDiameter(m), (f, v, m) => f.SetConfusorDiameter(v, m)),
                (_tbConfusorLength, RibLengthQuantity.IdValue, (f, m) => f.ConfusorLength(m), (f, v, m) => f.SetConfusorLength(v, m)),
            };

        /// <summary>
        /// Each box gets its quantity id, the selected fans and a getter closed over the mode read
        /// once here; Fields builds a new array on each access.
        /// </summary>
        private void ConfigureFields()
        {
            var fans = SelectedFans;
            var ventModeId = _ventModeSelector.CurrentVentModeId;
            foreach (var field in Fields)
                field.Box.Configure(field.QuantityId, fans, f => (double?)field.Get(f, ventModeId));
            // Выбор показан, когда он у всех выбранных вентиляторов один.
            object Shared(Func<IRibItem, object> get) { var values = fans.Select(get).Distinct().ToList(); return values.Count == 1 ? values[0] : null; }
            // With no fans, Distinct yields zero values and Shared returns null too; with two fans
            // of different types it yields two values, giving null and no combo selection.
            _cbFanType.SelectedValue = Shared(f => f.FanType(ventModeId));
            _cbInstallationType.SelectedValue = Shared(f => f.FanInstallationType(ventModeId));
            // The template list is rebuilt and sorted by Name before its SelectedValue is set, so
            // the selection is matched against the fresh list.
            _cbTemplate.ItemsSource = FanTemplateService.Default.FanTemplates.OrderBy(t => t.Name).ToList();
            _cbTemplate.SelectedValue = Shared(f => f.FanTemplateId(ventModeId));
            _cbBladeAngle.SelectedValue = Shared(f => f.FanCurveId(ventModeId));
        }

        /// <summary>
        /// Углы лопаток — характеристики выбранного шаблона.
        /// </summary>
        private void TemplateChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no FanTemplate selected, ItemsSource becomes null and the blade angle list is
            // emptied; otherwise curves are listed by ascending BladeAngle.
            _cbBladeAngle.ItemsSource = (_cbTemplate.SelectedItem as FanTemplate)?.Curves.OrderBy(c => c.BladeAngle).Select(c => new BladeAngleVM(c)).ToList();
        }

        /// <summary>
        /// Характеристики первого выбранного вентилятора в файл Excel.
        /// </summary>
        private void ExportToExcel(object sender, RoutedEventArgs e)
        {
            // Only the first selected fan is exported; with none, the method returns before any
            // dialog opens.
            var fan = SelectedFans.FirstOrDefault();
            if (fan == null)
                return;
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*" };
            // ShowDialog returns a nullable bool, so both cancel and null skip the export.
            if (dialog.ShowDialog() == true)
                new FanExportTask(fan, _ventModeSelector.CurrentVentModeId).Export(dialog.FileName);
        }

        public ISceneCommand Save()
        {
            // Each box's value and each choice is written to every selected fan in the current ventilation mode; no
            // scene command is returned, so these edits are not wrapped in an undoable command.
            _tbSimpleFanPressure.ReadSelectedValueFromText();
            _tbSimpleFanEfficiency.ReadSelectedValueFromText();
            _tbFanSpeed.ReadSelectedValueFromText();
            _tbFansInParallel.ReadSelectedValueFromText();
            _tbFanUserDefinedQ.ReadSelectedValueFromText();
            _tbMixingChamberDiameter.ReadSelectedValueFromText();
            _tbBulkheadR.ReadSelectedValueFromText();
            _tbConfusorDiameter.ReadSelectedValueFromText();
            _tbConfusorLength.ReadSelectedValueFromText();
            _tbFanFixedQ.ReadSelectedValueFromText();
            _tbFixedQFanEfficiency.ReadSelectedValueFromText();
            // The mode is read once, so every fan is written for the same mode even if the
            // selector changes during the loop.
            var ventModeId = _ventModeSelector.CurrentVentModeId;
            foreach (var fan in SelectedFans)
            {
                foreach (var field in Fields)
                    field.Box.ReadValue(field.QuantityId, false, value => field.Set(fan, value.Value, ventModeId));
                // When fans had differing values, Shared left SelectedValue null, the type test
                // fails, and each fan keeps its own setting.
                if (_cbFanType.SelectedValue is FanTypes type)
                    fan.SetFanType(type, ventModeId);
                if (_cbTemplate.SelectedValue is Guid templateId)
                    fan.SetFanTemplateId(templateId, ventModeId);
                if (_cbBladeAngle.SelectedValue is Guid curveId)
                    fan.SetFanCurveId(curveId, ventModeId);
                if (_cbInstallationType.SelectedValue is FanInstallationTypes installationType)
                    fan.SetFanInstallationType(installationType, ventModeId);
            }

            return null;
        }
    }
}
