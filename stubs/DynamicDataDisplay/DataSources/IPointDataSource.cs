// Stand-in for DynamicDataDisplay's IPointDataSource (outside charting library): the points of a
// graph, and the values its point markers take from each item.
using System.Collections.Generic;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        /// <summary>
        /// The points in data coordinates, in order.
        /// </summary>
        IEnumerable<Point> GetPoints();

        /// <summary>
        /// Sets on target the mapped property values of the item at index.
        /// </summary>
        void ApplyMappings(DependencyObject target, int index);
    }
}
