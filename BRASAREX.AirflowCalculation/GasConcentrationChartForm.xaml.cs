/*
 * Plots gas concentration along a schema path as one line chart: the horizontal axis is the
 * running rib length and the vertical axis is the concentration at each end node, both in the
 * user's display units. The constructor stores the path, sets the axis titles, builds the graph
 * from the points that ConcentrationChartPoints walks out of the path, and then restores the
 * window size from the user settings. Closing the window saves the size back. The export button
 * writes the plotter's contents, with the same ribs and start node, to a file the user chooses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using BRASAREX.AirflowProperties;
using BRASAREX.AirflowCalculation.Properties;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Win32;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Логика взаимодействия для GasConcentrationChartForm.xaml
	/// </summary>
	partial class GasConcentrationChartForm: Window
	{
		public GasConcentrationChartForm(SchemaPath path)
		{
			// The path must be set before DisplayConcentrationChart runs, because that call reads
			// Path.Ribs and Path.FirstEndNode.
			Path = path ?? throw new ArgumentNullException(nameof(path));

			InitializeComponent();
			InitializeConcentrationChart();
			DisplayConcentrationChart();

			// Size is applied last, after the chart is built, and only through the error handler,
			// so a failed settings read leaves the XAML size in place.
			ErrorHandler.TryReadSettings(() =>
			{
				Settings settings = Settings.Default;
				Width = settings.GasConcentrationChartFormWidth;
				Height = settings.GasConcentrationChartFormHeight;
			});
		}

		public SchemaPath Path { get; private set; }

		private void InitializeConcentrationChart()
		{
			// The length title goes on the horizontal axis, whatever the local variable is named.
			string axisYTitle = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
			ContentControl axisYTitleControl = _cpConcentrationChart.Children.OfType<HorizontalAxisTitle>().First();
			axisYTitleControl.Content = new TextBlock
			{
				Text = string.Format(axisYTitle, IoC.UnitStr(RibLengthQuantity.IdValue)),
				FontSize = 10
			};

			string axisXTitle = IoC.LanguageIsEnglish ? "Gas concentration, {0}" : "Концентрация газов, {0}";
			ContentControl axisXTitleControl = _cpConcentrationChart.Children.OfType<VerticalAxisTitle>().First();
			axisXTitleControl.Content = new TextBlock
			{
				Text = string.Format(axisXTitle, IoC.UnitStr(GasConcentrationQuantity.IdValue)),
				FontSize = 10
			};
		}

		private void DisplayConcentrationChart()
		{
			// Takes a snapshot of the line graphs before the new one is added, so the loop at the
			// end removes only those older graphs and keeps the one added here.
			List<LineGraph> lineGraphs = _cpConcentrationChart.Children.OfType<LineGraph>().ToList();

			Color color = Color.FromRgb(75, 125, 175);
			IRenderCacheService renderCache = IoC.RenderCache;
			SolidColorBrush brush = renderCache.SolidColorBrush(color);
			string title = IoC.LanguageIsEnglish ? "Gas concentration chart" : "Диаграмма концентраций газов";

			(IList<Tuple<Point, string>> nodes, IList<Tuple<Point, string, string>> ribs) = ConcentrationChartPoints();

			var nodeDataSource = new EnumerableDataSource<Tuple<Point, string>>(nodes);
			// Each node tuple gives its point, and the node number shows as the marker tooltip.
			nodeDataSource.SetXYMapping(x => x.Item1);
			nodeDataSource.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item2);

			var ribDataSource = new EnumerableDataSource<Tuple<Point, string, string>>(ribs);
			ribDataSource.SetXYMapping(x => x.Item1);
			// Rib tuples put the rib number as centered text above the point and the rib name in
			// the tooltip.
			ribDataSource.AddMapping(CenteredTextElementPointMarker.TextProperty, t => t.Item2);
			ribDataSource.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item3);

			_cpConcentrationChart.AddLineGraph (nodeDataSource, 
				renderCache.Pen(brush, 2.0), 
				new CircleElementPointMarker { Size = 10.0, Brush = brush, Fill = brush },
				ribDataSource, 
				new CenteredTextElementPointMarker { VerticalOffset = -12.0 },
				new PenDescription(title),
				-20);

			foreach (LineGraph lineGraph in lineGraphs)
			{
				_cpConcentrationChart.Children.Remove(lineGraph);
			}
		}

		private (IList<Tuple<Point, string>> nodes, IList<Tuple<Point, string, string>> ribs) ConcentrationChartPoints()
		{
			var nodes = new List<Tuple<Point, string>>();
			var ribs = new List<Tuple<Point, string, string>>();

			IList<IRib> ribPath = Path.Ribs;
			// With no ribs, both lists are returned empty, so no starting node is plotted either.
			if (ribPath.Count == 0)
			{
				return (nodes, ribs);
			}

			IRibEndNode fromNode = Path.FirstEndNode;
			double concentration = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, 
				RibEndNodeHeatProperties.GasConcentration(fromNode)).Value;
			// The first node sits at length 0.
			var point = new Point(0, concentration);
			nodes.Add(Tuple.Create(point, fromNode.Number ?? string.Empty));

			double offsetFromNode = 0;
			// Lengths add up along the path. For example, ribs of 100 and 50 place the nodes at x
			// = 0, 100 and 150.
			foreach (IRib rib in ribPath)
			{
				double ribLength = IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength()).Value;
				offsetFromNode += ribLength;

				// Takes the end of the rib that is not the current node, so a rib is followed
				// correctly whichever way it is stored.
				IRibEndNode toNode = rib.ToNode != fromNode ? rib.ToNode : rib.FromNode;
				concentration = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, RibEndNodeHeatProperties.GasConcentration(toNode)).Value;
				var nextPoint = new Point(offsetFromNode, concentration);

				// Ribs without a number get no label. A labelled rib between (0, 0.2) and (100,
				// 0.6) has its label placed at (50, 0.4).
				if (!string.IsNullOrEmpty(rib.Number))
				{
					// находим середину отрезка и ставим надпись там
					double ribX = (point.X + nextPoint.X) / 2;
					double ribY = (point.Y + nextPoint.Y) / 2;
					ribs.Add(Tuple.Create(new Point(ribX, ribY), rib.Number, rib.Name));
				}

				nodes.Add(Tuple.Create(nextPoint, toNode.Number ?? string.Empty));

				// The far node becomes the start of the next rib.
				fromNode = toNode;
				point = nextPoint;
			}

			return (nodes, ribs);
		}

		private void WindowClosing(object sender, CancelEventArgs e)
		{
			// Saving goes through the error handler, so a settings failure does not block closing.
			ErrorHandler.TrySaveSettings(() =>
			{
				Settings settings = Settings.Default;
				settings.GasConcentrationChartFormWidth = Width;
				settings.GasConcentrationChartFormHeight = Height;
				settings.Save();
			});
		}

		private void ExportToExcel(object sender, RoutedEventArgs e)
		{
			string filter = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*";
			var dialog = new SaveFileDialog { Filter = filter, FilterIndex = 0 };
			// ShowDialog returns a nullable bool, so both cancel (false) and null end the export.
			if (dialog.ShowDialog() != true)
			{
				return;
			}

			var task = new ExportPlotterToExcelTask(_cpConcentrationChart, Path.Ribs.ToArray(), Path.FirstEndNode);
			// Points are exported joined by straight segments, the same way the chart draws them.
			task.SmoothLines = false;
			task.Export(dialog.FileName);
		}
	}
}
