// Stand-in for DynamicDataDisplay's RawDataSource (outside charting library): a graph's points as
// given.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public class RawDataSource : IPointDataSource
    {
        private readonly List<Point> _points;

        public RawDataSource(IEnumerable<Point> points)
        {
            _points = points.ToList();
        }

        public IEnumerable<Point> GetPoints() => _points;

        public void ApplyMappings(DependencyObject target, int index)
        {
        }
    }
}
