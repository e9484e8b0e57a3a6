/*
 * Window that plots a pressure profile along a schema path. The x axis is cumulative rib length
 * and the y axis is cumulative pressure change, both in display units, with a circle at each node
 * and a numbered label at each rib's midpoint. The constructor sets the axis titles, builds and
 * shows the graph, then restores the saved window size. Closing the window saves that size again,
 * and the export button writes the chart and the path ribs to a spreadsheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Win32;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Логика взаимодействия для PressureChartForm.xaml
    /// </summary>
    internal partial class PressureChartForm : Window
    {
        public PressureChartForm(SchemaPath path)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));
            Path = path;
            InitializeComponent();
            InitializePressureChart();
            DisplayPressureChart();
            // The saved size is applied after the chart is built. Reading goes through
            // ErrorHandler so that faulty settings do not stop the window from opening.
            ErrorHandler.TryReadSettings(() =>
            {
                var s = Properties.Settings.Default;
                Width = s.PressureChartFormWidth;
                Height = s.PressureChartFormHeight;
            });
        }

        public SchemaPath Path { get; private set; }

        private void InitializePressureChart()
        {
            // Axis titles take their unit names from the current unit settings for rib length and
            // air pressure.
            var title_str = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
            var title_text = new System.Windows.Controls.TextBlock()
            {
                Text = string.Format(title_str, IoC.UnitStr(RibLengthQuantity.IdValue)),
                FontSize = 10,
            };
            // Expects exactly the axis title elements declared in XAML. First throws if either one
            // is missing.
            _cpPressureChart.Children.OfType<HorizontalAxisTitle>().First().Content = title_text;

            var y_title_str = IoC.LanguageIsEnglish ? "Pressure, {0}" : "Напор, {0}";
            var y_title_text = new System.Windows.Controls.TextBlock()
            {
                Text = string.Format(y_title_str, IoC.UnitStr(AirPressureQuantity.IdValue)),
                FontSize = 10,
            };
            _cpPressureChart.Children.OfType<VerticalAxisTitle>().First().Content = y_title_text;
        }

        /// <summary>
        /// Returns node points, each tooltipped with its node number, and rib markers, each
        /// carrying the rib number as text and the rib name as tooltip. Points accumulate length
        /// and pressure from the path start.
        /// </summary>
        private (IList<Tuple<Point, string>>, IList<Tuple<Point, string, string>>) PressureChartPoints()
        {
            var points = new List<Tuple<Point, string>>();
            var markers = new List<Tuple<Point, string, string>>();

            // The start point is the display conversion of zero length and zero pressure, labelled
            // with the first end node.
            Point prev_p = new Point(
                IoC.UnitDisplayValue(RibLengthQuantity.IdValue, 0).Value,
                IoC.UnitDisplayValue(AirPressureQuantity.IdValue, 0).Value);
            points.Add(Tuple.Create(prev_p, Path.FirstEndNode.Number ?? string.Empty));
            var ribs = Path.Ribs;
            // With no ribs, only the start point is returned.
            if (ribs.Count == 0)
                return (points, markers);

            if (ribs.Count == 1)
            {
                var rib = ribs.First();
                // The far node is whichever end of the rib is not the path start.
                var node2 = rib.FromNode.Id == Path.FirstEndNode.Id ? rib.ToNode : rib.FromNode;
                Point p_end = new Point(
                    IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength(), true).Value,
                    IoC.UnitDisplayValue(AirPressureQuantity.IdValue, -RibProperties.TgdAirPDelta(rib), true).Value);
                points.Add(Tuple.Create(p_end, node2.Number ?? string.Empty));

                // A rib without a number gets no midpoint marker.
                if (string.IsNullOrEmpty(rib.Number))
                    return (points, markers);

                var middle_x = (prev_p.X + p_end.X) / 2;
                var middle_y = (prev_p.Y + p_end.Y) / 2;
                markers.Add(Tuple.Create(new Point(middle_x, middle_y), rib.Number, rib.Name));
                return (points, markers);
            }

            double sum_p = 0;
            double sum_length = 0;
            IRibEndNode left_node = null;
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                // With two or more ribs, each rib's delta gets a sign that reflects whether the
                // path runs with or against the rib's own direction.
                var delta_p = -RibProperties.TgdAirPDelta(rib);
                if (i > 0)
                {
                    var prev_rib = ribs[i - 1];
                    // For a rib after the first, the sign is kept if the previous rib touches this
                    // rib's FromNode; otherwise it is flipped. For example, with a path A→B then
                    // rib C→B, the second rib does not start at B, so its delta is negated.
                    delta_p *= prev_rib.ToNode == rib.FromNode || prev_rib.FromNode == rib.FromNode
                        ? 1
                        : -1;
                }
                else
                {
                    // The first rib has no predecessor. Its sign is kept if the next rib touches
                    // its ToNode, meaning the path leaves the rib from its FromNode.
                    var next_rib = ribs[i + 1];
                    delta_p *= next_rib.ToNode == rib.ToNode || next_rib.FromNode == rib.ToNode
                        ? 1
                        : -1;
                }

                // Each rib's contribution is converted to display units before it is added, so the
                // sums are already in chart units.
                sum_p += IoC.UnitDisplayValue(AirPressureQuantity.IdValue, delta_p, true).Value;
                sum_length += IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength(), true).Value;

                var node1 = left_node ?? Path.FirstEndNode;
                // Walks node by node: the previous far node becomes the near end, and the far node
                // is the rib's other end.
                var node2 = rib.FromNode.Id == node1.Id ? rib.ToNode : rib.FromNode;
                left_node = node2;
                var p = new Point(sum_length, sum_p);
                points.Add(Tuple.Create(p, node2.Number ?? string.Empty));

                if (!string.IsNullOrEmpty(rib.Number))
                {
                    // The marker sits halfway between this rib's start and end points on the
                    // chart.
                    var middle_x = (prev_p.X + p.X) / 2;
                    var middle_y = (prev_p.Y + p.Y) / 2;
                    markers.Add(Tuple.Create(new Point(middle_x, middle_y), rib.Number, rib.Name));
                }

                prev_p = p;
            }
            return (points, markers);
        }
        private void DisplayPressureChart()
        {
            var plotter = _cpPressureChart;

            // Existing graphs are captured before the new one is added, so that only the replaced
            // graphs are removed afterwards.
            var old_line_graphs = plotter.Children.OfType<LineGraph>().ToList();

            var blue = System.Windows.Media.Color.FromRgb(0x4B, 0x7D, 0xAF);

            var line_description = IoC.LanguageIsEnglish ? "Pressure Chart" : "Депрессиограмма";
            var render_cache = IoC.RenderCache;
            var brush = render_cache.SolidColorBrush(blue, 1.0);

            var (points, markers) = PressureChartPoints();

            // Node points are drawn as circles, with the node number shown as a tooltip.
            var dataSource = new EnumerableDataSource<Tuple<Point, string>>(points);
            dataSource.SetXYMapping(t => t.Item1);
            dataSource.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item2);

            // Rib markers show the rib number centred above the line, with the rib name as a
            // tooltip.
            var dataSource_t = new EnumerableDataSource<Tuple<Point, string, string>>(markers);
            dataSource_t.SetXYMapping(t => t.Item1);
            dataSource_t.AddMapping(CenteredTextElementPointMarker.TextProperty, t => t.Item2);
            dataSource_t.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item3);

            plotter.AddLineGraph(dataSource,
                render_cache.Pen(brush, 2),
                new CircleElementPointMarker { Size = 10.0, Brush = brush, Fill = brush },
                dataSource_t,
                new CenteredTextElementPointMarker { VerticalOffset = -12 },
                new PenDescription(line_description), -20
            );

            // Removing the old graphs only after adding the new one leaves exactly the new graph
            // on the plotter.
            foreach (var lg in old_line_graphs)
                plotter.Children.Remove(lg);
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // The current size is written back on close, which the constructor reads on the next
            // opening. Save errors are routed through ErrorHandler.
            ErrorHandler.TrySaveSettings(() =>
            {
                var s = Properties.Settings.Default;
                s.PressureChartFormWidth = Width;
                s.PressureChartFormHeight = Height;
                s.Save();

            });
        }

        private void ExportToExcel(object sender, RoutedEventArgs e)
        {
            var filter = IoC.LanguageIsEnglish ?
                "Excel files|*.xlsx|All files|*.*" :
                "Файлы Excel|*.xlsx|Все файлы|*.*";

            var dlg = new SaveFileDialog
            {
                Filter = filter,
                FilterIndex = 0
            };
            // Cancelling the dialog exports nothing.
            if (dlg.ShowDialog() != true)
                return;

            // The export receives the plotter together with the path ribs and start node, and
            // plots straight segments between points.
            var task = new ExportPlotterToExcelTask(_cpPressureChart, Path.Ribs.ToArray(), Path.FirstEndNode)
            {
                SmoothLines = false
            };
            task.Export(dlg.FileName);
        }
    }
}
