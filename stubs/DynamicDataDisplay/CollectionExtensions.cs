// Stand-in for DynamicDataDisplay's collection helper AddMany (outside charting library): adds a
// sequence of items to a collection one by one.
using System.Collections.Generic;

namespace Microsoft.Research.DynamicDataDisplay
{
    public static class CollectionExtensions
    {
        public static void AddMany<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
