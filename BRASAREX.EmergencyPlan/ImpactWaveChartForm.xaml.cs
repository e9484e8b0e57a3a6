/*
 * Shows a window that plots explosion pressure against distance along a chosen schema path. The
 * constructor stores the path, the precomputed node pressures and the exploded ribs, titles the
 * axes in the current units, draws the chart, and then restores the saved window size;
 * WindowClosing saves the size back. DisplayChart lays two graphs over each other: a continuous
 * line built from every exploded rib's ResultPressures, and a marker series that walks the path
 * rib by rib. In that series, node numbers appear as tooltips and rib numbers are centered on each
 * segment. ExportToExcel hands the plotter and the ribs to an exporter once the user has picked a
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution;
using BRASAREX.WelmeRen.Common;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Win32;

namespace BRASAREX.EmergencyPlan
{
	// Interaction logic for ImpactWaveChartForm.xaml
	internal partial class ImpactWaveChartForm
	{
		private readonly double _explosionPressure;
		/// <summary>
		/// Keyed by "nodeId-ribId-nextRibId", with the next-rib part empty for the last rib of the
		/// path; Item2 is the pressure at that node in internal units.
		/// </summary>
		private readonly IDictionary<string, Tuple<Guid, double>> _nodesPressures;
		private readonly ExplodedNetRib[] _explodedNetRibs;
		/// <summary>
		/// explosionPressure is the pressure at the path's first end node, in internal units; it
		/// becomes the chart's starting point at x = 0.
		/// </summary>
		public ImpactWaveChartForm(SchemaPath path, double explosionPressure, IDictionary<string, Tuple<Guid, double>> nodesPressures, ExplodedNetRib[] explodedNetRibs)
		{
			Path = path ?? throw new ArgumentNullException(nameof(path));
			_nodesPressures = nodesPressures ?? throw new ArgumentNullException(nameof(nodesPressures));
			_explodedNetRibs = explodedNetRibs ?? throw new ArgumentNullException(nameof(explodedNetRibs));
			_explosionPressure = explosionPressure;
			InitializeComponent();
			// Must follow InitializeComponent because it looks up the axis-title children of the
			// plotter; First() throws if either title is absent.
			InitializeChart();
			DisplayChart();
			// The saved size is applied after the chart is built, inside
			// ErrorHandler.TryReadSettings.
			ErrorHandler.TryReadSettings(() =>
			{
				var settings = Properties.Settings.Default;
				Width = settings.ImpactWaveChartFormWidth;
				Height = settings.ImpactWaveChartFormHeight;
			});
		}

		public SchemaPath Path { get; }

		private void InitializeChart()
		{
			string pressureUnit = BRASAREX.WelmeRen.Common.IoC.UnitStr(BRASAREX.WelmeRen.Common.ExplosionPressureQuantity.IdValue);
			string lengthUnit = BRASAREX.WelmeRen.Common.IoC.UnitStr(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue);
			string lengthToolTip = IoC.LanguageIsEnglish ? $"Length, {lengthUnit}" : $"Длина, {lengthUnit}";
			string pressureToolTip = IoC.LanguageIsEnglish ? $"Explosion pressure, {pressureUnit}" : $"Давление взрыва, {pressureUnit}";
			((System.Windows.Controls.ContentControl)_cpImpactWaveChart.Children.OfType<Microsoft.Research.DynamicDataDisplay.HorizontalAxisTitle>().First()).Content = new System.Windows.Controls.TextBlock{Text = lengthToolTip, FontSize = 10.0} ;
			((System.Windows.Controls.ContentControl)_cpImpactWaveChart.Children.OfType<Microsoft.Research.DynamicDataDisplay.VerticalAxisTitle>().First()).Content = new System.Windows.Controls.TextBlock{Text = pressureToolTip, FontSize = 10.0} ;
		}
		private void DisplayChart()
		{
			// Line graphs already on the plotter are captured before the new ones are added and
			// removed afterwards, so a redraw replaces the old graphs.
			var chartsToDissapear = _cpImpactWaveChart.Children.OfType<Microsoft.Research.DynamicDataDisplay.LineGraph>().ToList();
			var renderCache = IoC.RenderCache;
			var color = System.Windows.Media.Color.FromRgb(75, 125, 175);
			var brush = renderCache.SolidColorBrush(color);
			string legend = IoC.LanguageIsEnglish ? "Impact wave chart" : "График ударной волны";
			var allChartPoints = AllChartPoints();
			// Only the pressure values are converted to display units; each ResultPressures key is
			// used as the x value as it stands.
			_cpImpactWaveChart.AddLineGraph(new Microsoft.Research.DynamicDataDisplay.DataSources.RawDataSource(allChartPoints), color, 2);
			var (points, segments) = ChartPoints();
			var lineGraphPoints = new EnumerableDataSource<Tuple<System.Windows.Point, string>>(points);
			lineGraphPoints.SetXYMapping(x => x.Item1);
			lineGraphPoints.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item2);
			var lineGraphSegments = new EnumerableDataSource<Tuple<System.Windows.Point, string, string>>(segments);
			lineGraphSegments.SetXYMapping(x => x.Item1);
			lineGraphSegments.AddMapping(CenteredTextElementPointMarker.TextProperty, t => t.Item2);
			lineGraphSegments.AddMapping(ShapeElementPointMarker.ToolTipTextProperty, t => t.Item3);
			_cpImpactWaveChart.AddLineGraph(lineGraphPoints,
				null,
				new CircleElementPointMarker {Size = 10.0, Brush = brush, Fill = brush},
				lineGraphSegments,
				new CenteredTextElementPointMarker {VerticalOffset = -12.0},
				new Microsoft.Research.DynamicDataDisplay.PenDescription(legend),
				-20.0);
			foreach (var chart in chartsToDissapear)
			{
				_cpImpactWaveChart.Children.Remove(chart);
			}
		}
		//first is points, second is segments
		private (IList<Tuple<System.Windows.Point, string>>, IList<Tuple<System.Windows.Point, string, string>>) ChartPoints()
		{
			var points = new List<Tuple<System.Windows.Point, string>>();
			var segments = new List<Tuple<System.Windows.Point, string, string>>(); //second is segment title, third is hint

			// An empty path returns two empty lists, so no markers are drawn, not even the start
			// point.
			var ribs = Path.Ribs;
			if (ribs.Count == 0)
			{
				return (points, segments);
			}
			// The walk starts at FirstEndNode with the explosion pressure at x = 0; after each
			// rib, x grows by the rib's displayed length.
			var node = Path.FirstEndNode;
			var pressure = _explosionPressure;
			var displayPressure = BRASAREX.WelmeRen.Common.IoC.UnitDisplayValue(BRASAREX.WelmeRen.Common.ExplosionPressureQuantity.IdValue, pressure).Value;
			var currentPoint = new System.Windows.Point(0, displayPressure);
			points.Add(Tuple.Create(currentPoint, node.Number ?? string.Empty));
			double currentX = 0;
			bool isFirst = true;
			for (int i = 0; i < ribs.Count; i++)
			{
				var rib = ribs[i];
				int nextIndex = i + 1;
				string nextId = string.Empty;
				if (nextIndex < ribs.Count)
				{
					nextId = ribs[nextIndex].Id.ToString();
				}
				// Only the first rib is shortened, because distance is measured from the explosion
				// point on that rib rather than from its end node.
				var ribLength = GetRibLength(rib, isFirst);
				isFirst = false;
				currentX += ribLength;
				// Picks the rib's end that differs from the previous node, so the walk works
				// whichever way the rib is oriented.
				var currentNode = rib.ToNode != node ? rib.ToNode : rib.FromNode;
				// Example: node id A, rib id R1 and next rib R2 give "A-R1-R2"; for the last rib
				// the key is "A-R1-". A key missing from the dictionary makes the indexer throw.
				var key = currentNode.Id.ToString() + "-" + rib.Id.ToString() + "-" + nextId;
				pressure = _nodesPressures[key].Item2;
				displayPressure = BRASAREX.WelmeRen.Common.IoC.UnitDisplayValue(BRASAREX.WelmeRen.Common.ExplosionPressureQuantity.IdValue, pressure).Value;
				var newPoint = new System.Windows.Point(currentX, displayPressure);
				if (!string.IsNullOrEmpty(rib.Number))
				{
					// Midpoint of the segment. Example: points (0, 100) and (40, 60) give (20,
					// 80), which carries the rib number as its label and the rib name as its
					// tooltip. Ribs with no number get no label.
					var segmentPoint = new System.Windows.Point((currentPoint.X + newPoint.X) / 2, (currentPoint.Y + newPoint.Y) / 2);
					segments.Add(Tuple.Create(segmentPoint, rib.Number, rib.Name));
				}
				points.Add(Tuple.Create(newPoint, currentNode.Number ?? string.Empty));
				node = currentNode;
				currentPoint = newPoint;
			}
			return (points, segments);
		}

		private IList<System.Windows.Point> AllChartPoints()
		{
			var points = new List<System.Windows.Point>();
			if (_explodedNetRibs.Length == 0)
			{
				return points;
			}
			foreach (var rib in _explodedNetRibs)
			{
				foreach (var ribPressure in rib.ResultPressures)
				{
					points.Add(new System.Windows.Point(ribPressure.Key, BRASAREX.WelmeRen.Common.IoC.UnitDisplayValue(BRASAREX.WelmeRen.Common.ExplosionPressureQuantity.IdValue, ribPressure.Value).Value));  
				}
			}
			return points;
		}
		/// <summary>
		/// Converts a rib's real length to display units. For the first rib it returns only the
		/// part between the explosion point and the path's start node.
		/// </summary>
		private double GetRibLength(IRib rib, bool isFirst = false)
		{
			var length = rib.RealLength();
			if (!isFirst)
			{
				return BRASAREX.WelmeRen.Common.IoC.UnitDisplayValue(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue, length).Value;
			}
			// The explosion point lies ExplosionRibOffset from the rib's FromNode. Example: real
			// length 100 and offset 30 give 70 when the path starts at FromNode, and 30 when it
			// starts at ToNode.
			if (Path.FirstEndNode == rib.FromNode)
			{
				length = rib.RealLength() - ErPlan.ExplosionRibOffset;
			}
			else
			{
				length = ErPlan.ExplosionRibOffset;
			}
			return BRASAREX.WelmeRen.Common.IoC.UnitDisplayValue(BRASAREX.WelmeRen.Common.RibLengthQuantity.IdValue, length).Value;
		}

		/// <summary>
		/// Saves the current size inside ErrorHandler.TrySaveSettings so the next window opens at
		/// the same size.
		/// </summary>
		private void WindowClosing(object sender, CancelEventArgs e)
		{
			ErrorHandler.TrySaveSettings(() =>
			{
				var settings = Properties.Settings.Default;
				settings.ImpactWaveChartFormWidth = Width;
				settings.ImpactWaveChartFormHeight = Height;
				settings.Save();
			});
		}

		private void ExportToExcel(object sender, RoutedEventArgs e)
		{
			var langingSettings = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*";
			var saveFileDialog = new SaveFileDialog
			{
				Filter = langingSettings,
				FilterIndex = 0
			};
			// ShowDialog returns a nullable bool; anything other than an explicit true, such as
			// cancel, ends the export.
			if (saveFileDialog.ShowDialog() != true)
			{
				return;
			}
			// Exports straight lines, matching the unsmoothed graphs shown on screen.
			var exportPlotter = new ExportImpactWavePlotter(_cpImpactWaveChart, _explodedNetRibs)
			{
				SmoothLines = false
			};

			exportPlotter.Export(saveFileDialog.FileName);
		}
	}
}
