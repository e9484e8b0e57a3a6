/*
 * View model for one pump type row in the pump editor, wrapping a PumpTemplate, or no template for
 * the blank row. Its properties convert the template's stored speeds, flows and pressures to
 * display units through IoC and back. Flow or pressure edits redraw a chart of the template's
 * pressure curve. Setting DisplayName on the blank row creates and registers a template and raises
 * Created, which PumpEditorVM uses to append a new blank row. Deletion is passed up to the parent
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation
{
    class PumpTypeVM : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// A null template makes this the blank row; the chart is set up here but drawn only once a
        /// template exists.
        /// </summary>
        public PumpTypeVM(PumpEditorVM parentVM, PumpTemplate template = null )
        {
            if (parentVM == null) throw new ArgumentNullException(nameof(parentVM));
            ParentVM = parentVM;
            Template = template;
            // Axis titles and styling are added before the first draw, and the unit names in them
            // are read only once, here.
            ConfigurePressureChart();
            RefreshPressureChart();
        }

        #endregion

        #region Public Properties

        public PumpTemplate Template { get; private set; }

        public PumpEditorVM ParentVM { get; private set; }

        public string DisplayName
        {
            get
            {
                if (Template == null) return "";
                return Template.DisplayName;
            }
            set
            {
                // On the blank row, typing a name first creates the template, so the assignment
                // below always has a target.
                if (Template == null)
                    Create();
                Template.DisplayName = value;
                RaisePropertyChanged("DisplayName");
            }
        }

        public Double MinSpeed
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(PumpSpeedQuantity.IdValue, Template.MinSpeed).Value;
            }
            // On the blank row the edit is dropped. Unlike the flow and pressure setters, a speed
            // change neither redraws the chart nor raises PropertyChanged.
            set
            {
                if (Template == null) return;
                // The typed value is in the current speed unit and is stored as the internal
                // value.
                var internalValue = IoC.UnitInternalValue(PumpSpeedQuantity.IdValue, value).Value;
                Template.MinSpeed = internalValue;
            }
        }

        public Double MaxSpeed
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(PumpSpeedQuantity.IdValue, Template.MaxSpeed).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(PumpSpeedQuantity.IdValue, value).Value;
                Template.MaxSpeed = internalValue;
            }
        }


        public String SpeedUnit
        {
            get { return IoC.UnitStr(PumpSpeedQuantity.IdValue); }
        }

        public Int32 SpeedDigitsAfterComma
        {
            get { return IoC.DigitsAfterComma(PumpSpeedQuantity.IdValue); }
        }

        /// <summary>
        /// Q1 to Q3 and Pressure1 to Pressure3 follow one pattern. The getter converts the stored
        /// value to the current display unit; the setter converts back, stores the value and
        /// redraws the chart so it reflects the edited template.
        /// </summary>
        public Double Q1
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, Template.Q1).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(WaterFlowQuantity.IdValue, value).Value;
                Template.Q1 = internalValue;
                // The redraw replaces the old line rather than adding a second one, because
                // ClearPressureCharts runs first.
                RefreshPressureChart();
            }
        }

        public Double Q2
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, Template.Q2).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(WaterFlowQuantity.IdValue, value).Value;
                Template.Q2 = internalValue;
                RefreshPressureChart();
            }
        }

        public Double Q3
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, Template.Q3).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(WaterFlowQuantity.IdValue, value).Value;
                Template.Q3 = internalValue;
                RefreshPressureChart();
            }
        }


        public String QUnit
        {
            get { return IoC.UnitStr(WaterFlowQuantity.IdValue); }
        }

        public Int32 QDigits
        {
            get { return IoC.DigitsAfterComma(WaterFlowQuantity.IdValue); }
        }

        public Double Pressure1
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, Template.Pressure1).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(PumpPressureQuantity.IdValue, value).Value;
                Template.Pressure1 = internalValue;
                RefreshPressureChart();
            }
        }

        public Double Pressure2
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, Template.Pressure2).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(PumpPressureQuantity.IdValue, value).Value;
                Template.Pressure2 = internalValue;
                RefreshPressureChart();
            }
        }

        public Double Pressure3
        {
            get
            {
                if (Template == null) return 0;
                return IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, Template.Pressure3).Value;
            }
            set
            {
                if (Template == null) return;
                var internalValue = IoC.UnitInternalValue(PumpPressureQuantity.IdValue, value).Value;
                Template.Pressure3 = internalValue;
                RefreshPressureChart();
            }
        }

        public String PressureUnit
        {
            get { return IoC.UnitStr(PumpPressureQuantity.IdValue); }
        }

        public Int32 PressureDigits
        {
            get { return IoC.DigitsAfterComma(PumpPressureQuantity.IdValue); }
        }

        /// <summary>
        /// The chart control lives as long as this view model and is shown by binding to this
        /// property.
        /// </summary>
        public UIElement PressureChart
        {
            get { return _pressureChart; }
        }

        void ConfigurePressureChart()
        {
            var waterFlowText = IoC.LanguageIsEnglish ? "Water Flow, " : "Расход воды, ";
            // The axis titles embed the unit symbol that is current when this view model is built.
            _pressureChart.Children.Add(new HorizontalAxisTitle()
            {
                Content = new System.Windows.Controls.TextBlock() { Text = waterFlowText + IoC.UnitStr(WaterFlowQuantity.IdValue), FontSize = 12 },
                Focusable = false //нельзя перетаскивать название оси
            });
            var pressureText = IoC.LanguageIsEnglish ? "Pressure, " : "Напор, ";
            _pressureChart.Children.Add(new VerticalAxisTitle()
            {
                Content = new System.Windows.Controls.TextBlock() { Text = pressureText + IoC.UnitStr(PumpPressureQuantity.IdValue), FontSize = 12 },
                Focusable = false //нельзя перетаскивать название оси
            });

            _pressureChart.Background = IoC.RenderCache.SolidColorBrush(System.Windows.Media.Colors.White);
            _pressureChart.LegendVisibility = Visibility.Hidden;
            _pressureChart.Focusable = false; // нельзя перетаскивать/зумить
        }

        readonly Microsoft.Research.DynamicDataDisplay.ChartPlotter _pressureChart = new ChartPlotter();

        /// <summary>
        /// The number of flow steps the sampled curve is split into; see DrawPressureChart.
        /// </summary>
        public const int PointsInGraphCount = 1000;

        void RefreshPressureChart()
        {
            ClearPressureCharts();
            DrawPressureChart();
        }

        void ClearPressureCharts()
        {
            // Children are copied to a list first so that removing items does not alter the
            // collection being iterated. Only LineGraph items are removed, which leaves the axis
            // titles in place.
            var elements = _pressureChart.Children.ToList();
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i] is LineGraph)
                {
                    _pressureChart.Children.Remove(elements[i]);
                }
            }
        }

        public void DrawPressureChart()
        {
            // The blank row has no curve to draw.
            if (Template == null) return;

            var points = new List<Point>();
            var function = Template.PressureCurve();


            double minQ = Template.MinQ;
            double maxQ = Template.MaxQ;
            // Example: MinQ 0 and MaxQ 10 give diff 10 and step 0.01, so about 1000 points from 0
            // up to just below 10.
            double diff = Math.Abs(maxQ - minQ);
            // A range narrower than 1e-5 leaves the chart with no line.
            if (diff < 1e-5) return;
            var step = diff / PointsInGraphCount;

            // The loop runs only when MinQ is below MaxQ. Because the step is added in floating
            // point, the point count can be one more or one less than PointsInGraphCount, and MaxQ
            // itself is not sampled.
            for (var q = minQ; q < maxQ; q+= step)
            {
                // Both axes are in display units: flow goes through the flow unit, and the
                // pressure from the template's curve goes through the pressure unit.
                var chartPoint = new Point(
                    IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, q).Value,
                    IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, function.Calculate(q)).Value );
                points.Add(chartPoint);
            }

            var source = new RawDataSource(points);
            // The new line is added in blue with a thickness of 2; the earlier clear means only
            // one line is shown.
            _pressureChart.AddLineGraph(source, System.Windows.Media.Colors.Blue, 2);
        }

        public Visibility EditControlsVisibility
        {
            // Edit fields stay collapsed on the blank row until it gets a template.
            get { return Template != null ? Visibility.Visible : Visibility.Collapsed; }
        }

        #endregion

        #region Private Methods

        void Create()
        {
            
            // The new template is registered with the service right away, so it is kept even if
            // only a name was typed.
            Template = new PumpTemplate();
            PumpTemplateService.Default.AddTemplate(Template);
            // These notifications make bound fields re-read their values now that Template is set,
            // and they show the edit controls.
            RaisePropertyChanged("Q1");
            RaisePropertyChanged("Q2");
            RaisePropertyChanged("Q3");
            RaisePropertyChanged("Pressure1");
            RaisePropertyChanged("Pressure2");
            RaisePropertyChanged("Pressure3");
            RaisePropertyChanged("MinSpeed");
            RaisePropertyChanged("MaxSpeed");
            RaisePropertyChanged("EditControlsVisibility");
            // Raised last, once the row is complete; PumpEditorVM answers by appending a new blank
            // row.
            Created?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Created;

        void Delete()
        {
            // There is nothing to delete on the blank row; otherwise the parent asks for
            // confirmation and removes the row.
            if (Template == null) return;
            ParentVM.DeletePump(this);
        }

        #endregion

        #region Commands

        private RelayCommand _deleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                // Created once and reused; the argument is ignored.
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(args =>
                {
                    Delete();
                }));
            }
        }

        #endregion
    }
}
