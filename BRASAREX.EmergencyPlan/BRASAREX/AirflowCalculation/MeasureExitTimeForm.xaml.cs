/*
 * Window that plots the cumulative time a miner needs along a schema path against the cumulative
 * length walked, and exports that chart to Excel. The constructor checks and copies its inputs,
 * then loads the XAML, sets the axis titles and draws the line. That order matters because the
 * chart control exists only after InitializeComponent. MeasureExitTimePoints turns the path's ribs
 * and per-rib times into running totals. Export passes the chart and the rib and segment data to
 * an export plotter once the user picks a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Win32;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for MeasureExitTimeForm.xaml
    /// </summary>
    internal partial class MeasureExitTimeForm : Window
    {
        public SchemaPath Path { get; }
        /// <summary>
        /// Per-rib travel times, indexed in step with Path.Ribs; each is added to a running sum to
        /// form the chart's y values.
        /// </summary>
        public double[] RibsTimeToExit { get; }
        private IRib[] AllRibs { get; set; }
        /// <summary>
        /// Each form keeps its own segment data, which is used at export time.
        /// </summary>
        private List<Tuple<double, double, double>> SegmentsSpeedTimeData { get; set; }

        public MeasureExitTimeForm(SchemaPath path, IEnumerable<double> ribsTimeToExit, IRib[] allRibs, List<Tuple<double, double, double>> segmentsSpeedTimeData)
        {
            Path = path ?? throw new ArgumentNullException(nameof(path));
            AllRibs = allRibs ?? throw new ArgumentNullException(nameof(allRibs));
            // ToList copies the caller's list, so later changes to that list do not reach the data
            // used at export.
            SegmentsSpeedTimeData = (segmentsSpeedTimeData ?? throw new ArgumentNullException(nameof(segmentsSpeedTimeData))).ToList();
            // The sequence is materialized once, so it is not enumerated again when points are
            // built or the chart is exported.
            RibsTimeToExit = ribsTimeToExit.ToArray();
            // InitializeComponent must run before the two chart steps, because they read
            // CpMeasureExitTimeChart, which is created from the XAML.
            InitializeComponent();
            InitializeMeasureExitTimeChart();
            DisplayMeasureExitTimeChart();
        }

        /// <summary>
        /// Sets the horizontal title to length with the configured rib length unit symbol, and the
        /// vertical title to time in minutes, both in the current UI language. First throws if the
        /// chart declares no such title element.
        /// </summary>
        private void InitializeMeasureExitTimeChart()
        {
            var horizontalAxisTitleFormat = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
            var horizontalAxisTitle =
                CpMeasureExitTimeChart.Children.OfType<HorizontalAxisTitle>().First();
            horizontalAxisTitle.Content = new TextBlock
            {
                Text = string.Format(horizontalAxisTitleFormat, IoC.UnitStr(RibLengthQuantity.IdValue)),
                FontSize = 10
            };

            var verticalAxisTitleFormat = IoC.LanguageIsEnglish ? "Time, {0}" : "Время, {0}";
            var verticalAxisTitle = CpMeasureExitTimeChart.Children.OfType<VerticalAxisTitle>().First();
            verticalAxisTitle.Content = new TextBlock
            {
                Text = string.Format(verticalAxisTitleFormat, IoC.LanguageIsEnglish ? " min" : " мин"),
                FontSize = 10
            };
        }

        /// <summary>
        /// Starts with a point built by converting zero through the display-unit conversions, then
        /// adds one point per rib. Each point's x is the running sum of rib lengths in display
        /// units and its y is the running sum of RibsTimeToExit. For example, ribs of 100 and 50
        /// length units with times 2 and 1.5 add the points (100, 2) and (150, 3.5). An empty path
        /// returns only the starting point.
        /// </summary>
        private IList<Point> MeasureExitTimePoints()
        {
            var res = new List<Point>();
            res.Add(new Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, 0).Value, IoC.UnitDisplayValue(AirPressureQuantity.IdValue, 0).Value));

            var ribs = Path.Ribs;
            if (ribs.Count == 0)
            {
                return res;
            }

            double x = 0; //СУММА ДЛИНА ВЫРАБОТОК
            double sum = 0;
            for (int index = 0; index < ribs.Count; index++)
            {
                var rib = ribs[index];
                x += IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength()).Value;
                sum += RibsTimeToExit[index];
                res.Add(new Point(x, sum));
            }
            return res;
        }

        private void DisplayMeasureExitTimeChart()
        {
            // The existing line graphs are captured before the new one is added, so the loop below
            // removes only graphs that were already on the chart and keeps the freshly drawn line.
            var lineGraphs = CpMeasureExitTimeChart.Children.OfType<LineGraph>().ToList();

            Color color = Color.FromRgb(75, 125, 175);
            
            var plotName = IoC.LanguageIsEnglish ? "Time chart of miner movement" : "График времени движения горнорабочего";
            CpMeasureExitTimeChart.AddLineGraph(new RawDataSource(MeasureExitTimePoints()), color, 2, plotName);
            foreach (var graph in lineGraphs)
                CpMeasureExitTimeChart.Children.Remove(graph);
        }

        #region Events

        public void Export()
        {
            var filter = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*";
            var saveFileDialog = new SaveFileDialog
            {
                Filter = filter,
                FilterIndex = 0
            };

            // ShowDialog returns a nullable bool, so both cancel (false) and no result (null) end
            // the export without writing anything.
            if (!(saveFileDialog.ShowDialog() ?? false))
            {
                return;
            }
            
            // The plotter receives the chart, every rib, the segment data and the per-rib times,
            // with line smoothing turned off.
            var exportPlotter = new ExportMeasureExitTimePlotter(CpMeasureExitTimeChart, AllRibs, SegmentsSpeedTimeData, RibsTimeToExit) { SmoothLines = false };
            exportPlotter.Export(saveFileDialog.FileName);
        }

        /// <summary>
        /// Handler with the routed-event signature that only forwards to the public Export method.
        /// </summary>
        private void ExportToExcel(object sender, RoutedEventArgs e)
        {
            Export();
        }

        #endregion
    }
}
