// Stand-in for DynamicDataDisplay's LineGraph (outside charting library): draws its data source's
// points as a polyline in the chart's plot area.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class LineGraph : FrameworkElement
    {
        public LineGraph(IPointDataSource dataSource, Pen linePen, Description description)
        {
            DataSource = dataSource;
            LinePen = linePen;
            Description = description;
        }

        public IPointDataSource DataSource { get; }

        /// <summary>
        /// The line's pen; with none, only the graph's markers are drawn.
        /// </summary>
        public Pen LinePen { get; }

        public Description Description { get; }

        internal ChartPlotter Plotter { get; set; }

        /// <summary>
        /// The graph's points in data coordinates.
        /// </summary>
        public IEnumerable<Point> GetPoints() => DataSource.GetPoints();

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Plotter == null || LinePen == null)
                return;
            var points = GetPoints().Select(p => Plotter.ToScreen(p, RenderSize)).ToList();
            if (points.Count < 2)
                return;
            var geometry = new StreamGeometry();
            using (var context = geometry.Open())
            {
                context.BeginFigure(points[0], false, false);
                context.PolyLineTo(points.Skip(1).ToList(), true, true);
            }
            geometry.Freeze();
            drawingContext.DrawGeometry(null, LinePen, geometry);
        }
    }
}
