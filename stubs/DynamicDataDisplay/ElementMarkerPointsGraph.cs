// Stand-in for DynamicDataDisplay's ElementMarkerPointsGraph (outside charting library): one
// marker element per point of its data source, centred on that point in the chart's plot area.
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;

namespace Microsoft.Research.DynamicDataDisplay
{
    public class ElementMarkerPointsGraph : Panel
    {
        public ElementMarkerPointsGraph(IPointDataSource dataSource, ElementPointMarker marker)
        {
            DataSource = dataSource;
            // Markers are made once, from the points the source holds at construction.
            // DynamicDataDisplay's graph redraws when its source raises DataChanged, but this stub
            // adds or removes no markers later.
            var count = dataSource.GetPoints().Count();
            for (var i = 0; i < count; i++)
            {
                dataSource.ApplyMappings(marker, i);
                Children.Add(marker.CreateMarker());
            }
        }

        public IPointDataSource DataSource { get; }

        internal ChartPlotter Plotter { get; set; }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var points = DataSource.GetPoints().ToList();
            for (var i = 0; i < Children.Count; i++)
            {
                var child = Children[i];
                var center = Plotter?.ToScreen(points[i], finalSize) ?? new Point();
                var size = child.DesiredSize;
                child.Arrange(new Rect(new Point(center.X - size.Width / 2, center.Y - size.Height / 2), size));
            }
            return finalSize;
        }
    }
}
