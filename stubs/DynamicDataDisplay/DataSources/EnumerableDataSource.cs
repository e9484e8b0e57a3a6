// Stand-in for DynamicDataDisplay's EnumerableDataSource<T> (outside charting library): items
// mapped to points, and to property values of the point markers drawn for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public class EnumerableDataSource<T> : IPointDataSource
    {
        private readonly List<T> _data;
        private readonly List<Tuple<DependencyProperty, Func<T, object>>> _mappings = new List<Tuple<DependencyProperty, Func<T, object>>>();
        private Func<T, Point> _xyMapping;

        public EnumerableDataSource(IEnumerable<T> data)
        {
            _data = data.ToList();
        }

        public void SetXYMapping(Func<T, Point> mapping)
        {
            _xyMapping = mapping;
        }

        /// <summary>
        /// The marker drawn for an item gets property's value from mapping.
        /// </summary>
        public void AddMapping(DependencyProperty property, Func<T, object> mapping)
        {
            _mappings.Add(Tuple.Create(property, mapping));
        }

        public IEnumerable<Point> GetPoints() => _data.Select(_xyMapping);

        public void ApplyMappings(DependencyObject target, int index)
        {
            foreach (var mapping in _mappings)
                target.SetValue(mapping.Item1, mapping.Item2(_data[index]));
        }
    }
}
