// Stand-in for Ninject's enumerable extensions: Map runs an action on each item.
using System;
using System.Collections.Generic;

namespace Ninject.Infrastructure.Language
{
    public static class ExtensionsForIEnumerable
    {
        public static void Map<T>(this IEnumerable<T> series, Action<T> action)
        {
            foreach (T item in series)
                action(item);
        }
    }
}
