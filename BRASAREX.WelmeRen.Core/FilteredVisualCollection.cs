/*
 * Keeps a full ordered list of visuals, indexed by Id, and exposes to WPF as visual children only
 * those the current Filter accepts. Add, Insert, Remove and Clear update the list and the Id
 * dictionary together and adjust the children, while setting Filter rebuilds the children from the
 * list in list order. The indexer, Items and ItemCount see every item, and VisualChildrenCount and
 * GetVisualChild see only the shown subset.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    public class FilteredVisualCollection<T> : FrameworkElement where T: Visual, IObjectWithId
    {
        /// <summary>
        /// Created with this element as parent, so anything added here becomes a visual child of
        /// the element.
        /// </summary>
        private readonly VisualCollection _visualObjects;
        private readonly List<T> _items = new List<T>();
        /// <summary>
        /// Keyed by Id, so two different objects sharing an Id count as one item and the second is
        /// ignored by Add and Insert.
        /// </summary>
        private readonly Dictionary<Guid, T> _itemsById = new Dictionary<Guid, T>();
        /// <summary>
        /// Null means every item is shown.
        /// </summary>
        private Predicate<T> _filter;

        public FilteredVisualCollection()
        {
            this._visualObjects = new VisualCollection(this);
        }

        public void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // Remove ignores the filter; an added item becomes visible only when the current
            // filter accepts it.
            if (!this._itemsById.ContainsKey(item.Id))
            {
                this._items.Add(item);
                this._itemsById.Add(item.Id, item);
                if ((this._filter == null) || this._filter(item))
                {
                    this._visualObjects.Add(item);
                }
            }
        }

        public void Remove(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            if (this._itemsById.ContainsKey(item.Id))
            {
                this._items.Remove(item);
                this._itemsById.Remove(item.Id);
                this._visualObjects.Remove(item);
            }
        }

        public void Insert(int index, T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            // An item already shown as a child is also rejected, even if its Id is not recorded.
            if (!this._visualObjects.Contains(item) && !this._itemsById.ContainsKey(item.Id))
            {
                this._items.Insert(index, item);
                this._itemsById.Add(item.Id, item);
                if ((this._filter == null) || this._filter(item))
                {
                    // With a filter, the visual index is the item's position among accepted items:
                    // list [A,B,C] with B rejected, Insert(2,D) gives [A,B,D,C], accepted [A,D,C],
                    // so D goes to visual index 1, not 2.
                    this._visualObjects.Insert((this._filter != null) ? this._items.Where<T>(elem => this._filter(elem)).ToList<T>().IndexOf(item) : index, item);
                }
            }
        }

        public bool Contains(Guid itemId) =>
            this._itemsById.ContainsKey(itemId);

        /// <summary>
        /// Returns null for an unknown Id instead of throwing.
        /// </summary>
        public T FindItem(Guid itemId) =>
            (this._itemsById.ContainsKey(itemId) ? this._itemsById[itemId] : default(T));

        /// <summary>
        /// Indexes the full list, including items the filter hides.
        /// </summary>
        public T this[int index] =>
            this._items[index];

        public Predicate<T> Filter
        {
            get => 
                this._filter;
            set
            {
                this._filter = value;
                this._visualObjects.Clear();
                if (this._filter != null)
                {
                    foreach (T item in this._items.Where<T>(elem => this._filter(elem)))
                    {
                        this._visualObjects.Add(item);
                    }
                }
                else
                {
                    foreach (T item in this._items)
                    {
                        this._visualObjects.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// The live list is returned; changing it directly bypasses the Id dictionary and the
        /// visual children.
        /// </summary>
        public IList<T> Items =>
            this._items;

        protected override int VisualChildrenCount =>
            this._visualObjects.Count;

        public int ItemCount =>
            this._items.Count;

        public void Clear()
        {
            this._items.Clear();
            this._itemsById.Clear();
            this._visualObjects.Clear();
        }

        /// <summary>
        /// An out-of-range index yields null instead of an exception.
        /// </summary>
        protected override Visual GetVisualChild(int index) => 
            ((index < 0) || (index > (this._visualObjects.Count - 1))) ? null : this._visualObjects[index];
    }
}
