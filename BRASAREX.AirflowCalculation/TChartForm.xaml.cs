/*
 * Window that plots the air temperature at each end node along a SchemaPath against the distance
 * from the path's first end node. Both axes use the display units chosen for length and air
 * temperature. The constructor labels the axes, builds the point list once and adds it as a single
 * line graph with round markers, whose tooltips show node numbers. The export handler passes the
 * same plotter and path to a task that writes an .xlsx file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Win32;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Диаграмма температуры воздуха в узлах вдоль выбранного пути.
	/// </summary>
	partial class TChartForm : Window
	{
		public TChartForm(SchemaPath path)
		{
			Path = path ?? throw new ArgumentNullException(nameof(path));
			InitializeComponent();
			Title = IoC.LanguageIsEnglish ? "Air temperature chart" : "Диаграмма температур воздуха";

			// First() throws if the plotter declared in the XAML has no axis title child of this
			// type.
			_cpTChart.Children.OfType<HorizontalAxisTitle>().First().Content = new TextBlock
			{
				Text = (IoC.LanguageIsEnglish ? "Length, " : "Длина, ") + IoC.UnitStr(RibLengthQuantity.IdValue),
				FontSize = 10
			};
			_cpTChart.Children.OfType<VerticalAxisTitle>().First().Content = new TextBlock
			{
				Text = (IoC.LanguageIsEnglish ? "Air temperature, " : "Температура воздуха, ") + IoC.UnitStr(AirTemperatureQuantity.IdValue),
				FontSize = 10
			};

			var brush = IoC.RenderCache.SolidColorBrush(Color.FromRgb(175, 75, 75));
			// The points are computed only once, so the chart does not follow later changes to the
			// path or to its temperatures.
			var dataSource = new EnumerableDataSource<Tuple<Point, string>>(TemperaturePoints());
			dataSource.SetXYMapping(x => x.Item1);
			dataSource.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item2);
			_cpTChart.AddLineGraph(dataSource, IoC.RenderCache.Pen(brush, 2.0),
				new CircleElementPointMarker { Size = 10.0, Brush = brush, Fill = brush },
				new PenDescription(Title));
		}

		public SchemaPath Path { get; private set; }

		/// <summary>
		/// Точки (длина пути от первого узла; температура воздуха в узле) с номерами узлов.
		/// </summary>
		private IList<Tuple<Point, string>> TemperaturePoints()
		{
			var points = new List<Tuple<Point, string>>();
			// An empty path yields no points at all, not even one for the first node.
			if (Path.Ribs.Count == 0)
				return points;

			var node = Path.FirstEndNode;
			double offset = 0;
			// The first point always has x = 0. For example, ribs with display lengths 100 and 250
			// give points at x = 0, 100 and 350.
			points.Add(Tuple.Create(new Point(0, IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, node.TgdAirT()).Value), node.Number ?? string.Empty));
			foreach (var rib in Path.Ribs)
			{
				offset += IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength()).Value;
				// Whichever end of the rib is not the current node becomes the next node, so ribs
				// may be stored in either direction along the path.
				node = rib.ToNode != node ? rib.ToNode : rib.FromNode;
				points.Add(Tuple.Create(new Point(offset, IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, node.TgdAirT()).Value), node.Number ?? string.Empty));
			}
			return points;
		}

		private void ExportToExcel(object sender, RoutedEventArgs e)
		{
			var dialog = new SaveFileDialog { Filter = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*" };
			// Cancelling or closing the dialog gives null, which also returns without exporting.
			if (dialog.ShowDialog() != true)
				return;
			new ExportPlotterToExcelTask(_cpTChart, Path.Ribs.ToArray(), Path.FirstEndNode) { SmoothLines = false }.Export(dialog.FileName);
		}
	}
}
