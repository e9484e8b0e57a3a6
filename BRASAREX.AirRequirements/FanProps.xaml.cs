/*
 * Provides the properties panel for auxiliary fan components. It reads the fan settings of one or
 * several selected components into combo boxes and text boxes, writes them back on every edit, and
 * for a single component draws fan characteristic charts. Initialize fills the list of edited
 * components, rebuilds the two duct sub-panels and populates every control while
 * _suspendPropsChanged blocks the change handlers. After that, each control handler calls Save,
 * which writes every set control into every edited component, and then UpdateFanCharts, which
 * reruns the component calculation and redraws the force or exhaust chart. Controls whose values
 * differ across components are left blank, and Save leaves those properties untouched.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика взаимодействия для FanProps.xaml
    /// </summary>
    internal partial class FanProps : UserControl, IAirComponentPropsSection
    {
        /// <summary>
        /// Number of intervals the Q range is split into when sampling curves. FanCurvePoints and
        /// DuctRCurvePoints clamp the resulting step to between 0.001 and 1, so the actual point
        /// count varies. The chart code also uses this value as each RGB component of its grey
        /// lines.
        /// </summary>
        public const int QStepCount = 100;

        /// <summary>
        /// Section identifier returned by Id; IsApplicable(IVisualObject) returns false when the
        /// active calculation method lists it among suppressed sections.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ec59892e-55ef-4b36-9df1-98360d178dce");

        public Guid Id => IdValue;
        public double OrderIndex => -1;
        public string DisplayName => IoC.LanguageIsEnglish ? "Auxiliary Fan" : "Вентилятор местного проветривания";

        /// <summary>
        /// The tab Guid is built on each read, but from a fixed literal, so every call returns an
        /// equal value.
        /// </summary>
        public Guid TabId => new Guid("812e50e4-af91-471b-849d-50582d7364c6");
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Air Requirements" : "Расчет воздуха";
        public double TabOrderIndex => 2.5;

        public FrameworkElement UI => this;

        /// <summary>
        /// Duct sub-panels for the force and exhaust sides, created lazily by the accessors below
        /// and replaced on every Initialize.
        /// </summary>
        private IDuctPropertiesSection _forceFanDuctUI;
        private IDuctPropertiesSection _exhaustFanDuctUI;

        /// <summary>
        /// Returns the force-side duct panel, creating it when absent or when recreate is true. The
        /// new panel is placed into its content control. Its PropsChanged handler saves the duct
        /// settings, then redraws only the force chart and refreshes the force leakage figure, so
        /// duct edits update the view without going through Save.
        /// </summary>
        private IDuctPropertiesSection ForceFanDuctUI(bool recreate = false)
        {
            if (_forceFanDuctUI == null || recreate)
            {
                _forceFanDuctUI = AirService.Default.DuctMethod().CreatePropsUI();
                _forceFanDuctUI.PropsChanged += (o, e) =>
                {
                    _forceFanDuctUI.Save();
                    UpdateFanCharts(isForceFan: true);
                    DisplayDuctLeakage(isForceFan: true);
                };
                _ccForceFanDuctProps.Content = _forceFanDuctUI;
            }
            return _forceFanDuctUI;
        }

        /// <summary>
        /// Mirror of ForceFanDuctUI for the exhaust side; its handler redraws only the exhaust
        /// chart and the exhaust leakage.
        /// </summary>
        private IDuctPropertiesSection ExhaustFanDuctUI(bool recreate = false)
        {
            if (_exhaustFanDuctUI == null || recreate)
            {
                _exhaustFanDuctUI = AirService.Default.DuctMethod().CreatePropsUI();
                _exhaustFanDuctUI.PropsChanged += delegate(object o, EventArgs e)
                    {
                        _exhaustFanDuctUI.Save();
                        UpdateFanCharts(isForceFan: false);
                        DisplayDuctLeakage(isForceFan: false);
                    };
                _ccExhaustFanDuctProps.Content = _exhaustFanDuctUI;
            }
            return _exhaustFanDuctUI;
        }

        public FanProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Used for scene selections: returns false when the active calculation method suppresses
        /// this section, or when the object is not an IRibItem; otherwise it wraps the rib item and
        /// defers to the component check below.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id)) return false;
            var ribItem = visualObject as IRibItem;
            if (ribItem == null) return false;
            return IsApplicable(new RibItemComponent(ribItem));
        }

        public bool IsApplicable(IAirComponent component)
        {
            // Only components whose TypeId equals AuxiliaryFan.IdValue get this panel; a null
            // component throws rather than returning false.
            if (component == null) throw new ArgumentNullException("component");
            return component.TypeId == AuxiliaryFan.IdValue;
        }

        /// <summary>
        /// Components currently being edited. All display methods read the first entry as the
        /// reference value, and Save writes to every entry. The First calls throughout throw on an
        /// empty list, which is why Initialize returns early when the list is empty.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
        /// <summary>
        /// Every selected scene object that passes IsApplicable, wrapped as a component; new
        /// wrappers are created on each enumeration.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));

		public void RegisterEventHandlers()
		{

		}

        /// <summary>
        /// Edits the whole applicable scene selection, not only the passed object; the argument is
        /// only checked for null.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException("visualObject");
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        /// <summary>
        /// Edits exactly the given component; ownerWindow is not used here.
        /// </summary>
        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null) throw new ArgumentNullException("component");
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        /// <summary>
        /// Populates every control from _editedItems. For each property, a control shows the first
        /// component's value only when all components agree. Otherwise it gets index -1 or a null
        /// value, which Save later treats as "leave unchanged".
        /// </summary>
        private void Initialize()
        {
            // Nothing to show for an empty list; returning here also keeps First from throwing
            // below.
            if (!_editedItems.Any()) return;

            // Setting the controls below raises their change handlers; this flag makes them return
            // at once, so loading values does not trigger Save or chart redraws.
            _suspendPropsChanged = true;

            // Both duct panels are rebuilt so that they work on the current component list rather
            // than the previous one.
            ForceFanDuctUI(recreate: true).Initialiaze(_editedItems, isForceFan: true);
            ExhaustFanDuctUI(recreate: true).Initialiaze(_editedItems, isForceFan: false);

            var firstItem = _editedItems.First();
            // A schema value outside the three listed cases leaves the combo box index as it was.
            if (_editedItems.All(i => AirComponentProps.StopeVentMethod(i) == AirComponentProps.StopeVentMethod(firstItem)))
                switch (AirComponentProps.StopeVentMethod(firstItem))
                {
                    case StopeVentMethods.Force:
                        _cbVentSchema.SelectedIndex = 0;
                        break;
                    case StopeVentMethods.Exhaust:
                        _cbVentSchema.SelectedIndex = 1;
                        break;
                    case StopeVentMethods.Combined:
                        _cbVentSchema.SelectedIndex = 2;
                        break;
                }
            else
            {
                _cbVentSchema.SelectedIndex = -1;
            }
            // Called directly because SelectionChanged does not fire when the index is unchanged.
            // This handler ignores the suspend flag, so panel visibility always matches the loaded
            // schema.
            CbVentSchemaChanged(this, null);

            // The combo box index is the numeric value of ConsumerLocations, so its items must
            // stay in enum order; Save casts the index back the same way.
            if (_editedItems.All(i => AirComponentProps.ConsumerLocation(i) == AirComponentProps.ConsumerLocation(firstItem)))
                _cbConsumerLocation.SelectedIndex = (int)AirComponentProps.ConsumerLocation(firstItem);
            else
                _cbConsumerLocation.SelectedIndex = -1;

            // Templates must be shown before the maximum speed and curve lists, because those read
            // the template combo boxes' selected items.
            DisplayFanTemplates();
            // With false, only the "Maximum" label is updated; the speed boxes keep the stored
            // speeds configured just below.
            DisplayForceFanMaxSpeed(setMaxFanSpeed: false);
            DisplayExhaustFanMaxSpeed(setMaxFanSpeed: false);
            DisplayForceFanCurves();
            DisplayExhaustFanCurves();

            // Configure is given all edited items and a per-item getter for the speed in
            // FanImpellerSpeedQuantity units.
            UIControlHelpers.Configure(
                _tbForceFanSpeed,
                FanImpellerSpeedQuantity.IdValue,
                _editedItems,
                i => AirComponentProps.ForceFanSpeed(i));
            UIControlHelpers.Configure(
                _tbExhaustFanSpeed,
                FanImpellerSpeedQuantity.IdValue,
                _editedItems,
                i => AirComponentProps.ExhaustFanSpeed(i));

            // Fan counts follow the same all-agree rule; null clears the box.
            if (_editedItems.All(i => AirComponentProps.ForceFanCount(i) == AirComponentProps.ForceFanCount(firstItem)))
                _tbForceFanCount.SetSelectedValue(AirComponentProps.ForceFanCount(firstItem));
            else
                _tbForceFanCount.SetSelectedValue(null);

            if (_editedItems.All(i => AirComponentProps.ExhaustFanCount(i) == AirComponentProps.ExhaustFanCount(firstItem)))
                _tbExhaustFanCount.SetSelectedValue(AirComponentProps.ExhaustFanCount(firstItem));
            else
                _tbExhaustFanCount.SetSelectedValue(null);

            // Installation index 0 is parallel and 1 is sequential; Save maps the indexes back in
            // the same order.
            if (_editedItems.All(i => AirComponentProps.ForceFanInstallation(i) == AirComponentProps.ForceFanInstallation(firstItem)))
                switch (AirComponentProps.ForceFanInstallation(firstItem))
                {
                    case FanInstallations.Parallel:
                        _cbForceFanInstallation.SelectedIndex = 0;
                        break;
                    case FanInstallations.Sequential:
                        _cbForceFanInstallation.SelectedIndex = 1;
                        break;
                }
            else
                _cbForceFanInstallation.SelectedIndex = -1;

            if (_editedItems.All(i => AirComponentProps.ExhaustFanInstallation(i) == AirComponentProps.ExhaustFanInstallation(firstItem)))
                switch (AirComponentProps.ExhaustFanInstallation(firstItem))
                {
                    case FanInstallations.Parallel:
                        _cbExhaustFanInstallation.SelectedIndex = 0;
                        break;
                    case FanInstallations.Sequential:
                        _cbExhaustFanInstallation.SelectedIndex = 1;
                        break;
                }
            else
                _cbExhaustFanInstallation.SelectedIndex = -1;

            // Charts are drawn for both sides, since isForceFan defaults to null.
            UpdateFanCharts();

            DisplayDuctLeakage(isForceFan: true);
            DisplayDuctLeakage(isForceFan: false);

            // From here on, handlers respond to user edits again.
            _suspendPropsChanged = false;
        }

        /// <summary>
        /// Shows duct leakage for one side as a percentage above 1. The factor is taken at the
        /// maximum air quantity required before the fan, found from the fan's parent section; for
        /// example, a factor of 1.15 displays as 15. With several edited components or no parent
        /// section, the box is cleared.
        /// </summary>
        private void DisplayDuctLeakage(bool isForceFan)
        {
            var fan = _editedItems.FirstOrDefault();
            if (_editedItems.Count == 1 && fan.ParentSection != null)
            {
                var beforeFanQRange = FanCalculation.RequiredQBeforeFan(fan, fan.ParentSection);
                var leakage = AirService.Default.DuctMethod().LeakageFactor(fan, isForceFan, beforeFanQRange.MaxQ);
                leakage = (leakage - 1) * 100;
                if (isForceFan)
                    _tbForceFanLeakage.SetSelectedValue(leakage);
                else
                    _tbExhaustFanLeakage.SetSelectedValue(leakage);
            }
            else
            {
                if (isForceFan)
                    _tbForceFanLeakage.SetSelectedValue(null);
                else
                    _tbExhaustFanLeakage.SetSelectedValue(null);
            }
        }

        /// <summary>
        /// Redraws the chart for the force side (true), the exhaust side (false) or both (null).
        /// The duty point is recalculated first, so the drawn markers use current values.
        /// </summary>
        private void UpdateFanCharts(bool? isForceFan = null)
        {
            // графики характеристик вентиляторов отображем только,
            // если выбран ровно 1 объект для редактирования
            if (_editedItems.Count == 1)
            {
                // Both plotters are made visible even when only one side is redrawn, because the
                // multi-selection branch below may have collapsed them earlier.
                _cpForceFanChart.Visibility = Visibility.Visible;
                _cpExhaustFanChart.Visibility = Visibility.Visible;

                var fan = _editedItems.First();
                RecalculateFanDutyPoint(fan);
                // null passes both checks, so both charts are drawn.
                if (isForceFan != false)
                    DisplayFanChart(fan, _cpForceFanChart, isForceFan: true);                
                if (isForceFan != true)
                    DisplayFanChart(fan, _cpExhaustFanChart, isForceFan: false);
            }
            else
            {
                _cpForceFanChart.Visibility = Visibility.Collapsed;
                _cpExhaustFanChart.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fills both template combo boxes with all templates sorted by name and selects the one
        /// shared by all edited components. A mixed template id leaves that box with no selection.
        /// Each item's Tag holds the template Id, which Save and the other display methods read
        /// back.
        /// </summary>
        private void DisplayFanTemplates()
        {
            var firstFan = _editedItems.First();

            Guid? forceTemplateId = null;
            if (_editedItems.All(i => AirComponentProps.ForceFanTemplateId(i) == AirComponentProps.ForceFanTemplateId(firstFan)))
                forceTemplateId = AirComponentProps.ForceFanTemplateId(firstFan);

            Guid? exhaustTemplateId = null;
            if (_editedItems.All(i => AirComponentProps.ExhaustFanTemplateId(i) == AirComponentProps.ExhaustFanTemplateId(firstFan)))
                exhaustTemplateId = AirComponentProps.ExhaustFanTemplateId(firstFan);

            var allFanTemplates = FanTemplateService.Default.FanTemplates.OrderBy(t => t.Name).ToList();
            _cbForceFanTemplate.Items.Clear();
            _cbExhaustFanTemplate.Items.Clear();
            for (int i = 0; i < allFanTemplates.Count; i++)
            {
                var template = allFanTemplates[i];
                // Each combo box gets its own ComboBoxItem objects, because a WPF element can have
                // only one parent.
                var forceItem = new ComboBoxItem()
                {
                    Content = template.Name,
                    Tag = template.Id
                };

                var exhaustItem = new ComboBoxItem()
                {
                    Content = template.Name,
                    Tag = template.Id
                };

                _cbForceFanTemplate.Items.Add(forceItem);
                _cbExhaustFanTemplate.Items.Add(exhaustItem);
                // This selection happens while _suspendPropsChanged is set during Initialize, so
                // the template change handlers return early.
                if (forceTemplateId == template.Id)
                    _cbForceFanTemplate.SelectedItem = forceItem;
                if (exhaustTemplateId == template.Id)
                    _cbExhaustFanTemplate.SelectedItem = exhaustItem;
            }
        }

        /// <summary>
        /// Shows the selected force template's maximum speed, or leaves the label empty when no
        /// template is selected or the id is not found. With setMaxFanSpeed true, the speed box is
        /// set to that maximum for all edited items, as happens on a template change.
        /// </summary>
        private void DisplayForceFanMaxSpeed(bool setMaxFanSpeed)
        {
            _tForceFanMaxSpeed.Text = "";

            var selectedItem = _cbForceFanTemplate.SelectedItem as ComboBoxItem;
            // Tag holds a boxed Guid, so "as Guid?" yields null when nothing is selected or the
            // tag is not a Guid.
            var templateId = selectedItem?.Tag as Guid?;
            if (!templateId.HasValue) return;

            var template = FanTemplateService.Default.FanTemplate(templateId.Value);
            if (template == null) return;

            var maxSpeedFormat = IoC.LanguageIsEnglish ? "Maximum: {0} {1}" : "Максимум: {0} {1}";
            _tForceFanMaxSpeed.Text = string.Format(
                maxSpeedFormat,
                IoC.UnitDisplayValueStr(FanImpellerSpeedQuantity.IdValue, template.MaxSpeed),
                IoC.UnitStr(FanImpellerSpeedQuantity.IdValue));

            if (setMaxFanSpeed)
                UIControlHelpers.Configure(
                    _tbForceFanSpeed,
                    FanImpellerSpeedQuantity.IdValue,
                    _editedItems,
                    i => template.MaxSpeed);
        }

        /// <summary>
        /// Same as the force version, for the exhaust template, label and speed box.
        /// </summary>
        private void DisplayExhaustFanMaxSpeed(bool setMaxFanSpeed)
        {
            _tExhaustFanMaxSpeed.Text = "";

            var selectedItem = _cbExhaustFanTemplate.SelectedItem as ComboBoxItem;
            var templateId = selectedItem?.Tag as Guid?;
            if (!templateId.HasValue) return;

            var template = FanTemplateService.Default.FanTemplate(templateId.Value);
            if (template == null) return;

            var maxSpeedFormat = IoC.LanguageIsEnglish ? "Maximum: {0} {1}" : "Максимум: {0} {1}";
            _tExhaustFanMaxSpeed.Text = string.Format(
                maxSpeedFormat,
                IoC.UnitDisplayValueStr(FanImpellerSpeedQuantity.IdValue, template.MaxSpeed),
                IoC.UnitStr(FanImpellerSpeedQuantity.IdValue));

            if (setMaxFanSpeed)
                UIControlHelpers.Configure(
                    _tbExhaustFanSpeed,
                    FanImpellerSpeedQuantity.IdValue,
                    _editedItems,
                    i => template.MaxSpeed);
        }

        /// <summary>
        /// Rebuilds the force curve list from the selected template, ordered by blade angle, and
        /// selects the curve id shared by all edited components. Without a selected or known
        /// template the list stays empty, so Save then leaves the curve id unchanged.
        /// </summary>
        private void DisplayForceFanCurves()
        {
            var firstFan = _editedItems.First();

            var selectedItem = _cbForceFanTemplate.SelectedItem as ComboBoxItem;
            var templateId = selectedItem?.Tag as Guid?;
            _cbForceFanCurve.Items.Clear();
            if (templateId.HasValue)
            {
                var template = FanTemplateService.Default.FanTemplate(templateId.Value);
                Guid? initialCurveId = null;
                if (_editedItems.All(i =>
                    AirComponentProps.ForceFanCurveId(i) == AirComponentProps.ForceFanCurveId(firstFan)))
                    initialCurveId = AirComponentProps.ForceFanCurveId(firstFan);

                if (template != null)
                {
                    var curves = template.Curves.OrderBy(c => c.BladeAngle).ToList();
                    for (int i = 0; i < curves.Count; i++)
                    {
                        var curve = curves[i];
                        var item = new ComboBoxItem()
                        {
                            Content = IoC.LanguageIsEnglish ? string.Format("Angle of {0}°", curve.BladeAngle) : string.Format("Угол {0}°", curve.BladeAngle),
                            Tag = curve.Id
                        };

                        _cbForceFanCurve.Items.Add(item);
                        if (curve.Id == initialCurveId)
                            _cbForceFanCurve.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Exhaust counterpart of DisplayForceFanCurves, reading the exhaust template and curve
        /// ids.
        /// </summary>
        private void DisplayExhaustFanCurves()
        {
            var firstFan = _editedItems.First();

            var selectedItem = _cbExhaustFanTemplate.SelectedItem as ComboBoxItem;
            var templateId = selectedItem?.Tag as Guid?;
            _cbExhaustFanCurve.Items.Clear();
            if (templateId.HasValue)
            {
                var template = FanTemplateService.Default.FanTemplate(templateId.Value);
                Guid? initialCurveId = null;
                if (_editedItems.All(i =>
                    AirComponentProps.ExhaustFanCurveId(i) == AirComponentProps.ExhaustFanCurveId(firstFan)))
                    initialCurveId = AirComponentProps.ExhaustFanCurveId(firstFan);

                if (template != null)
                {
                    var curves = template.Curves.OrderBy(c => c.BladeAngle).ToList();
                    for (int i = 0; i < curves.Count; i++)
                    {
                        var curve = curves[i];
                        var item = new ComboBoxItem()
                        {
                            Content = IoC.LanguageIsEnglish ? string.Format("Angle of {0}°", curve.BladeAngle) : string.Format("Угол {0}°", curve.BladeAngle),
                            Tag = curve.Id
                        };

                        _cbExhaustFanCurve.Items.Add(item);
                        if (curve.Id == initialCurveId)
                            _cbExhaustFanCurve.SelectedItem = item;
                    }
                }
            }
        }

        /// <summary>
        /// Redraws one chart. It sets the axis titles with the current units, removes the previous
        /// markers, then draws the fan curves, the duct resistance curve, the duty point and the
        /// required point. Existing line graphs are collected before drawing and removed
        /// afterwards, so only the newly added ones remain.
        /// </summary>
        private void DisplayFanChart(IAirComponent fan, ChartPlotter chart, bool isForceFan)
        {
            // подпись оси X
            var qTitleFormat = IoC.LanguageIsEnglish ? "Air Quantity, {0}" : "Расход воздуха, {0}";
            // First throws if the plotter lacks an axis title, so the XAML must keep both titles.
            var horizontalAxisTitle = chart.Children.OfType<HorizontalAxisTitle>().First();
            horizontalAxisTitle.Focusable = false;
            horizontalAxisTitle.Content = new System.Windows.Controls.TextBlock()
            {
                Text = string.Format(qTitleFormat, IoC.UnitStr(FanQQuantity.IdValue)),
                FontSize = 10
            };

            // подпись оси Y
            var pressureTitleFormat = IoC.LanguageIsEnglish ? "Pressure, {0}" : "Напор, {0}";
            var verticalAxisTitle = chart.Children.OfType<VerticalAxisTitle>().First();
            verticalAxisTitle.Focusable = false;
            verticalAxisTitle.Content = new System.Windows.Controls.TextBlock()
            {
                Text = string.Format(pressureTitleFormat, IoC.UnitStr(FanPressureQuantity.IdValue)),
                FontSize = 10
            };

            // сохраняем ссылки на линии графика, чтобы потом их удалить
            var lineGraphs = chart.Children.OfType<LineGraph>().ToList();

            // удаляем старые точки графика
            var oldDutyPoints = chart.Children.OfType<ElementMarkerPointsGraph>().ToList();
            for (int i = 0; i < oldDutyPoints.Count; i++)
                chart.Children.Remove(oldDutyPoints[i]);

            var maxPressure = 0d;
            // maxPressure from the fan curves caps the height of the resistance curve drawn next.
            DrawFanCurves(fan, chart, isForceFan, out maxPressure);
            DrawResistanceCurve(fan, chart, isForceFan, maxPressure);
            DrawDutyPoint(fan, chart, isForceFan);
            DrawRequiredPoint(fan, chart, isForceFan);

            // убираем старые линии графика
            for (int i = 0; i < lineGraphs.Count; i++)
                chart.Children.Remove(lineGraphs[i]);
        }

        /// <summary>
        /// Runs the applicable component calculation with the greatest Priority: ordering ascending
        /// and taking the last one picks it, and among equal priorities the last one listed wins.
        /// Without a calculation or a parent section nothing is recalculated, and the chart shows
        /// the stored values.
        /// </summary>
        private void RecalculateFanDutyPoint(IAirComponent fan)
        {
            var lastCalculation = AirService.Default.ComponentCalculations
                .Where(c => c.IsApplicable(fan)).OrderBy(c => c.Priority).LastOrDefault();
            if (lastCalculation == null || fan.ParentSection == null)
            {
                return;
            }

            lastCalculation.Calculate(fan, fan.ParentSection);
        }

        /// <summary>
        /// Draws every curve of the side's template, the selected curve in blue and the others in
        /// grey. It returns through maxPressure the highest pressure sampled over all curves, or 0
        /// when there is no template.
        /// </summary>
        private static void DrawFanCurves(IAirComponent fan, ChartPlotter chart, bool isForceFan, out double maxPressure)
        {
            // рисуем графики характеристик вентилятора
            maxPressure = 0;
            var template = isForceFan ? AirComponentProps.ForceFanTemplate(fan) : AirComponentProps.ExhaustFanTemplate(fan);
            var currentCurveId = isForceFan ? AirComponentProps.ForceFanCurveId(fan) : AirComponentProps.ExhaustFanCurveId(fan);

            if (template != null)
            {
                foreach (var curve in template.Curves.ToList())
                {
                    var pressure = isForceFan ? AirComponentProps.ForceFanPressure(fan, curve) : AirComponentProps.ExhaustFanPressure(fan, curve);
                    var points = FanCurvePoints(pressure, ref maxPressure);

                    var color = (currentCurveId == curve.Id) ?
                        System.Windows.Media.Color.FromRgb(75, 125, 175) :
                        System.Windows.Media.Color.FromRgb(QStepCount, QStepCount, QStepCount);

                    chart.AddLineGraph(
                        new RawDataSource(points),
                        color,
                        2);
                }
            }
        }

        /// <summary>
        /// Samples a fan pressure curve from MinQ in steps and converts each point to display
        /// units. For example, MinQ 2 and MaxQ 12 give a step of 10 / 100 = 0.1; a range of 0.05
        /// gives 0.0005, raised to 0.001, and a range of 500 gives 5, lowered to 1. At least one
        /// point is always added, and the first point with pressure at or below zero is still
        /// included. maxPressure is only ever raised, so callers accumulate it across curves.
        /// </summary>
        internal static IList<Point> FanCurvePoints(FanPressure fanPressure, ref double maxPressure)
        {
            var points = new List<Point>();
            var minQ = fanPressure.MinQ;
            var maxQ = fanPressure.MaxQ;

            // диапазон значений Q, x-шаг при построении графиков
            var qRange = maxQ - minQ;
            var qStep = qRange / QStepCount;
            if (qStep < 0.001) qStep = 0.001; // так как в единицах измерения "м3/с" действует ограничение на ввод числа
            if (qStep > 1) qStep = 1;

            var q = minQ;

            double p;
            do
            {
                p = fanPressure.Pressure(q, 0);

                // отслеживаем максимальное давление
                if (maxPressure < p) maxPressure = p;

                points.Add(new Point(
                    IoC.UnitDisplayValue(FanQQuantity.IdValue, q).Value,
                    IoC.UnitDisplayValue(FanPressureQuantity.IdValue, p).Value));

                q += qStep;
            }
            while (p > 0 && q < maxQ); // заканчиваем, как только давление становится нулевым, или достигается максимум диапазона значений Q

            return points;
        }

        /// <summary>
        /// Draws the duct resistance parabola as a grey dashed line up to the side's fan MaxQ,
        /// capped near maxPressure. Nothing is drawn when the side has no fan pressure data.
        /// </summary>
        private static void DrawResistanceCurve(IAirComponent fan, ChartPlotter chart, bool isForceFan, double maxPressure)
        {
            // рисуем кривую сопротивления трубиста
            // P = R * Q^2
            var ductR = AirService.Default.DuctMethod().Resistance(fan, isForceFan);
            var fanPressure = isForceFan ? AirComponentProps.ForceFanPressure(fan) : AirComponentProps.ExhaustFanPressure(fan);
            if (fanPressure == null) return;

            var points = DuctRCurvePoints(ductR, fanPressure.MaxQ, maxPressure);

            chart.AddLineGraph(
                new RawDataSource(points),
                IoC.RenderCache.Pen(
                    IoC.RenderCache.SolidColorBrush(System.Windows.Media.Color.FromRgb(QStepCount, QStepCount, QStepCount)),
                    1,
                    System.Windows.Media.DashStyles.Dash),
                new PenDescription());
        }

        /// <summary>
        /// Samples P = R·Q² from zero, with the same step rules as FanCurvePoints. For example, R
        /// 2, maxQ 10 and maxPressure 50 give a step of 0.1. Around q 5.0 the pressure reaches 50
        /// and is still inside; the next point, q 5.1 with p about 52, is added before the loop
        /// stops, so the line ends just above the top. With maxPressure 0, as when there is no
        /// template, only the origin and one step beyond are plotted.
        /// </summary>
        internal static IList<Point> DuctRCurvePoints(double ductR, double maxQ, double maxPressure)
        {
            var points = new List<Point>();

            // диапазон значений Q, x-шаг при построении графиков
            var minQ = 0d;
            var qRange = maxQ - minQ;
            var qStep = qRange / QStepCount;
            if (qStep < 0.001) qStep = 0.001; // так как в единицах измерения "м3/с" действует ограничение на ввод числа
            if (qStep > 1) qStep = 1;

            var q = minQ;
            double p;
            do
            {
                p = ductR * q * q;
                points.Add(new Point(
                    IoC.UnitDisplayValue(FanQQuantity.IdValue, q).Value,
                    IoC.UnitDisplayValue(FanPressureQuantity.IdValue, p).Value));

                q += qStep;
            }
            while (p >= 0 && q < maxQ && p <= maxPressure); // завершаем, если Q достигло максимума, или если давление уже вылезло за границы

            return points;
        }

        /// <summary>
        /// Marks the calculated duty point with a circle. Its outline is blue only when duty Q is
        /// at least the required Q and within the fan curve's Q range, and duty P is at least the
        /// required P; otherwise it is red. The tooltip gives both values in display units.
        /// </summary>
        private static void DrawDutyPoint(IAirComponent fan, ChartPlotter chart, bool isForceFan)
        {
            var dutyQ = isForceFan ? AirComponentProps.ForceFanDutyQ(fan) : AirComponentProps.ExhaustFanDutyQ(fan);
            var requiredQ = isForceFan ? AirComponentProps.ForceFanRequiredQ(fan) : AirComponentProps.ExhaustFanRequiredQ(fan);
            var dutyP = isForceFan ? AirComponentProps.ForceFanDutyP(fan) : AirComponentProps.ExhaustFanDutyP(fan);
            var requiredP = isForceFan ? AirComponentProps.ForceFanRequiredP(fan) : AirComponentProps.ExhaustFanRequiredP(fan);
            var fanPressure = isForceFan ? AirComponentProps.ForceFanPressure(fan) : AirComponentProps.ExhaustFanPressure(fan);
            if (fanPressure == null) return;

            var points = new List<Point>();
            points.Add(new Point(
                IoC.UnitDisplayValue(FanQQuantity.IdValue, dutyQ).Value,
                IoC.UnitDisplayValue(FanPressureQuantity.IdValue, dutyP).Value));

            chart.AddLineGraph(
                new RawDataSource(points),
                IoC.RenderCache.Pen(IoC.RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 1),
                new CircleElementPointMarker
                {
                    Size = 10,
                    Brush = dutyQ >= requiredQ && dutyQ >= fanPressure.MinQ && dutyQ <= fanPressure.MaxQ && dutyP >= requiredP ?
                        IoC.RenderCache.SolidColorBrush(System.Windows.Media.Color.FromRgb(75, 125, 175)) :
                        IoC.RenderCache.SolidColorBrush(System.Windows.Media.Color.FromRgb(210, 70, 40)),
                    Fill = System.Windows.Media.Brushes.White,
                    ToolTipText = string.Format(IoC.LanguageIsEnglish ? "Duty point (P = {0} {1}, Q = {2} {3})" : "Рабочая точка вентилятора (P = {0} {1}, Q = {2} {3})",
                        IoC.UnitDisplayValueStr(FanPressureQuantity.IdValue, dutyP),
                        IoC.UnitStr(FanPressureQuantity.IdValue),
                        IoC.UnitDisplayValueStr(FanQQuantity.IdValue, dutyQ),
                        IoC.UnitStr(FanQQuantity.IdValue))
                },
                new PenDescription());
        }

        /// <summary>
        /// Marks the required minimum point with a square, blue when duty Q and P both reach the
        /// requirement and red otherwise. Unlike the duty marker, it does not check the fan's Q
        /// range and is drawn even without fan pressure data.
        /// </summary>
        private void DrawRequiredPoint(IAirComponent fan, ChartPlotter chart, bool isForceFan)
        {
            var dutyQ = isForceFan ? AirComponentProps.ForceFanDutyQ(fan) : AirComponentProps.ExhaustFanDutyQ(fan);
            var requiredQ = isForceFan ? AirComponentProps.ForceFanRequiredQ(fan) : AirComponentProps.ExhaustFanRequiredQ(fan);
            var dutyP = isForceFan ? AirComponentProps.ForceFanDutyP(fan) : AirComponentProps.ExhaustFanDutyP(fan);
            var requiredP = isForceFan ? AirComponentProps.ForceFanRequiredP(fan) : AirComponentProps.ExhaustFanRequiredP(fan);

            var points = new List<Point>();
            points.Add(new Point(
                IoC.UnitDisplayValue(FanQQuantity.IdValue, requiredQ).Value,
                IoC.UnitDisplayValue(FanPressureQuantity.IdValue, requiredP).Value));

            chart.AddLineGraph(
                new RawDataSource(points),
                IoC.RenderCache.Pen(IoC.RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 1),
                new RectElementPointMarker
                {
                    Size = 10,
                    Brush = dutyQ >= requiredQ && dutyP >= requiredP ?
                        IoC.RenderCache.SolidColorBrush(System.Windows.Media.Color.FromRgb(75, 125, 175)) :
                        IoC.RenderCache.SolidColorBrush(System.Windows.Media.Color.FromRgb(210, 70, 40)),
                    Fill = System.Windows.Media.Brushes.White,
                    ToolTipText = string.Format(IoC.LanguageIsEnglish ? "Requirements (Pmin = {0} {1}, Qmin = {2} {3})" : "Требования (Pmin = {0} {1}, Qmin = {2} {3})",
                        IoC.UnitDisplayValueStr(FanPressureQuantity.IdValue, requiredP),
                        IoC.UnitStr(FanPressureQuantity.IdValue),
                        IoC.UnitDisplayValueStr(FanQQuantity.IdValue, requiredQ),
                        IoC.UnitStr(FanQQuantity.IdValue))
                },
                new PenDescription());
        }

        /// <summary>
        /// Writes the panel into every edited component, then saves each one. A control with no
        /// selection, index -1 or an invalid value is skipped, so properties that differed across a
        /// multi-selection keep their own values. The duct panels of the chosen schema are saved
        /// too. The method builds no scene command and returns null.
        /// </summary>
        public ISceneCommand Save()
        {
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];

                // Index 0 is force, 1 exhaust and 2 combined, matching Initialize; duct panels are
                // saved only for the sides the schema uses.
                switch (_cbVentSchema.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Force);
                        ForceFanDuctUI().Save();
                        break;
                    case 1:
                        AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Exhaust);
                        ExhaustFanDuctUI().Save();
                        break;
                    case 2:
                        AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Combined);
                        ForceFanDuctUI().Save();
                        ExhaustFanDuctUI().Save();
                        break;
                }

                // The index is cast straight to ConsumerLocations, the reverse of Initialize.
                if (_cbConsumerLocation.SelectedIndex >= 0)
                    AirComponentProps.SetConsumerLocation(component, (ConsumerLocations)_cbConsumerLocation.SelectedIndex);
                if (_cbForceFanTemplate.SelectedItem != null)
                    AirComponentProps.SetForceFanTemplateId(component, (_cbForceFanTemplate.SelectedItem as ComboBoxItem).Tag as Guid?);
                if (_cbExhaustFanTemplate.SelectedItem != null)
                    AirComponentProps.SetExhaustFanTemplateId(component, (_cbExhaustFanTemplate.SelectedItem as ComboBoxItem).Tag as Guid?);
                if (_cbForceFanCurve.SelectedItem != null)
                    AirComponentProps.SetForceFanCurveId(component, (_cbForceFanCurve.SelectedItem as ComboBoxItem).Tag as Guid?);
                if (_cbExhaustFanCurve.SelectedItem != null)
                    AirComponentProps.SetExhaustFanCurveId(component, (_cbExhaustFanCurve.SelectedItem as ComboBoxItem).Tag as Guid?);
                // Speeds above the fan's maximum are stored as the maximum, and values are
                // truncated to int. With a maximum of 3000, 3500 stores 3000 and 1450.7 stores
                // 1450; with no known maximum the typed value is kept.
                UIControlHelpers.ReadValue(_tbForceFanSpeed, FanImpellerSpeedQuantity.IdValue, false,
                    speed =>
                    {
                        var maxSpeed = AirComponentProps.ForceFanMaxSpeed(component);
                        if (maxSpeed == null || speed <= maxSpeed.Value)
                            AirComponentProps.SetForceFanSpeed(component, (int)speed.Value);
                        else
                            AirComponentProps.SetForceFanSpeed(component, (int)maxSpeed.Value);
                    });
                UIControlHelpers.ReadValue(_tbExhaustFanSpeed, FanImpellerSpeedQuantity.IdValue, false,
                    speed =>
                    {
                        var maxSpeed = AirComponentProps.ExhaustFanMaxSpeed(component);
                        if (maxSpeed == null || speed <= maxSpeed.Value)
                            AirComponentProps.SetExhaustFanSpeed(component, (int)speed.Value);
                        else
                            AirComponentProps.SetExhaustFanSpeed(component, (int)maxSpeed.Value);
                    });

                // The text is parsed into SelectedValue first, so the stored count follows what is
                // typed; empty or invalid input leaves the stored count as it was.
                _tbForceFanCount.ReadSelectedValueFromText();
                if (_tbForceFanCount.SelectedValue.HasValue && _tbForceFanCount.SelectedValueIsValid())
                {
                    AirComponentProps.SetForceFanCount(component, (int)_tbForceFanCount.SelectedValue.Value);
                }
                _tbExhaustFanCount.ReadSelectedValueFromText();
                if (_tbExhaustFanCount.SelectedValue.HasValue && _tbExhaustFanCount.SelectedValueIsValid())
                {
                    AirComponentProps.SetExhaustFanCount(component, (int)_tbExhaustFanCount.SelectedValue.Value);
                }

                // Index -1 matches no case, so a mixed installation type stays as it was.
                switch (_cbForceFanInstallation.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetForceFanInstallation(component, FanInstallations.Parallel);
                        break;
                    case 1:
                        AirComponentProps.SetForceFanInstallation(component, FanInstallations.Sequential);
                        break;
                }
                switch (_cbExhaustFanInstallation.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetExhaustFanInstallation(component, FanInstallations.Parallel);
                        break;
                    case 1:
                        AirComponentProps.SetExhaustFanInstallation(component, FanInstallations.Sequential);
                        break;
                }

                // Each component is persisted once, after all its properties are set.
                AirComponentProps.SaveProperties(component);
            }

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        /// <summary>
        /// True while Initialize loads controls; every change handler except CbVentSchemaChanged
        /// returns early while it is set.
        /// </summary>
        private bool _suspendPropsChanged = false;

        /// <summary>
        /// Shows only the property groups of the chosen schema; index -1 hides both. It only
        /// toggles visibility and does not call Save.
        /// </summary>
        private void CbVentSchemaChanged(object sender, SelectionChangedEventArgs e)
        {
            _gForceFanProps.Visibility = Visibility.Collapsed;
            _gExhaustFanProps.Visibility = Visibility.Collapsed;
            switch (_cbVentSchema.SelectedIndex)
            {
                case 0:
                    _gForceFanProps.Visibility = Visibility.Visible;
                    break;
                case 1:
                    _gExhaustFanProps.Visibility = Visibility.Visible;
                    break;
                case 2:
                    _gForceFanProps.Visibility = Visibility.Visible;
                    _gExhaustFanProps.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// On a force template change, the speed box is first set to the template's maximum so that
        /// Save stores it. Then the curve list is rebuilt for the new template and the force chart
        /// is redrawn.
        /// </summary>
        private void CbForceFanTemplateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            DisplayForceFanMaxSpeed(setMaxFanSpeed: true);
            Save();
            DisplayForceFanCurves();
            UpdateFanCharts(isForceFan: true);
        }

        /// <summary>
        /// On an exhaust template change, it saves, rebuilds the curve list and the maximum speed
        /// display, then redraws the exhaust chart.
        /// </summary>
        private void CbExhaustFanTemplateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            DisplayExhaustFanCurves();
            DisplayExhaustFanMaxSpeed(setMaxFanSpeed: true);
            UpdateFanCharts(isForceFan: false);
        }

        /// <summary>
        /// The curve, speed, count and installation handlers share one pattern: save all edited
        /// components, then redraw only the affected side's chart.
        /// </summary>
        private void CbForceFanCurveChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: true);
        }

        private void CbExhaustFanCurveChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: false);
        }

        private void TbForceFanSpeedChanged(object sender, EventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: true);
        }

        private void TbExhaustFanSpeedChanged(object sender, EventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: false);
        }

        private void TbForceFanCountChanged(object sender, EventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: true);
        }

        private void TbExhaustFanCountChanged(object sender, EventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: false);
        }

        private void CbForceFanInstallationChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: true);
        }

        private void CbExhaustFanInstallationChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            UpdateFanCharts(isForceFan: false);
        }

        /// <summary>
        /// Consumer location applies to both fans, so both charts are redrawn, each with its own
        /// duty point recalculation.
        /// </summary>
        private void CbConsumerLocationChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_suspendPropsChanged) return;

            Save();
            // смена позиции потребителя затрагивает все вентиляторы
            UpdateFanCharts(isForceFan: true);
            UpdateFanCharts(isForceFan: false);
        }        
    }
}
