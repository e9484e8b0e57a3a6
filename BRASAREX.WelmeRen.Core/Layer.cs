/*
 * Holds a schema layer's levels in a list sorted by OrderIndex ascending, so the first level is
 * the top. The levels are mirrored as visual children in reverse order so that upper levels draw
 * over lower ones. Every change to the list ends in RebuildChildren, which also raises
 * LevelListChanged. Queries for objects, ribs and end nodes gather results from all levels into
 * new lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    /// <summary>
    /// Слой схемы: упорядоченный набор уровней. Уровень с меньшим OrderIndex лежит выше;
    /// новый слой не имеет уровней.
    /// </summary>
    public class Layer : FrameworkElement, ILayer
    {
        private readonly List<LayerLevel> _levels = new List<LayerLevel>();
        private readonly VisualCollection _children;

        public Layer()
        {
            Id = Guid.NewGuid();
            _children = new VisualCollection(this);
        }

        public Guid Id { get; set; }

        public bool IsVisibleOnSchema { get; set; } = true;

        public bool IsEditable { get; set; } = true;

        public bool IsMovable { get; set; } = true;

        public Color Color { get; set; } = Colors.Black;

        public double Elevation { get; set; }

        public string DisplayName { get; set; }

        public int OrderIndex { get; set; }

        public FieldCollection CustomFields { get; set; } = new FieldCollection();

        public bool IsAbove(ILayer layer)
        {
            if (layer == null) throw new ArgumentNullException(nameof(layer));
            // Between layers a higher OrderIndex is above. Inside a layer it is the opposite: a
            // lower level OrderIndex lies higher.
            return OrderIndex > layer.OrderIndex;
        }

        /// <summary>
        /// Adding a level does not change CurrentLevel. Only RemoveLevel and RemoveAll reset it.
        /// </summary>
        public ILayerLevel CurrentLevel { get; set; }

        /// <summary>
        /// Уровни сверху вниз
        /// </summary>
        public IEnumerable<ILayerLevel> Levels => _levels;

        public event EventHandler LevelListChanged;

        public ILayerLevel TopLevel => _levels.FirstOrDefault();

        public ILayerLevel BottomLevel => _levels.LastOrDefault();

        public bool Contains(ILayerLevel layerLevel) => _levels.Contains(layerLevel);

        public ILayerLevel AddLevelBelow() =>
            AddLevel(new LayerLevel { OrderIndex = _levels.Any() ? _levels.Max(l => l.OrderIndex) + 1 : 0 });

        public ILayerLevel AddLevelAbove() =>
            AddLevel(new LayerLevel { OrderIndex = _levels.Any() ? _levels.Min(l => l.OrderIndex) - 1 : 0 });

        public ILayerLevel EnsureLevel(int levelIndex) =>
            _levels.FirstOrDefault(l => l.OrderIndex == levelIndex) ?? AddLevel(new LayerLevel { OrderIndex = levelIndex });

        public ILayerLevel EnsureLevel(ILayerLevel layerLevel)
        {
            if (layerLevel == null) throw new ArgumentNullException(nameof(layerLevel));
            // A level not yet in this layer is cast to LayerLevel and given this layer as its
            // owner.
            return Contains(layerLevel) ? layerLevel : AddLevel((LayerLevel)layerLevel);
        }

        public void RemoveLevel(ILayerLevel level)
        {
            // A level not in the list is ignored, and no LevelListChanged is raised.
            if (!_levels.Remove((LayerLevel)level))
                return;
            // When the current level is removed, the new top level becomes current, or null if
            // none is left.
            if (CurrentLevel == level)
                CurrentLevel = TopLevel;
            RebuildChildren();
        }

        public void RemoveAll()
        {
            // Each level is cleared before the list is emptied, and then the current level is
            // reset.
            _levels.ForEach(l => l.Clear());
            _levels.Clear();
            CurrentLevel = null;
            RebuildChildren();
        }

        /// <summary>
        /// Нижние уровни рисуются первыми, верхние поверх них
        /// </summary>
        public void Render(DrawingContext dc, Rect rect)
        {
            for (int i = _levels.Count - 1; i >= 0; i--)
                _levels[i].Render(dc, rect);
        }

        public void Refresh() => _levels.ForEach(l => l.Refresh());

        public void RefreshObjectsWithInvalidRendering() => _levels.ForEach(l => l.RefreshObjectsWithInvalidRendering());

        /// <summary>
        /// ToList takes a snapshot, so callers can iterate the result while the levels change.
        /// </summary>
        public IEnumerable<ILayerLevelObject> AllObjects() => _levels.SelectMany(l => l.AllObjects).ToList();

        public IEnumerable<IRib> Ribs() => _levels.SelectMany(l => l.Ribs).ToList();

        public IEnumerable<IRibEndNode> RibEndNodes() => _levels.SelectMany(l => l.RibEndNodes).ToList();

        /// <summary>
        /// Takes the last scene layer with a higher OrderIndex. LayerBelow takes the first one with
        /// a lower OrderIndex. Which neighbour each returns follows the order of IoC.Scene.Layers.
        /// </summary>
        public ILayer LayerAbove() => IoC.Scene.Layers.LastOrDefault(l => l.OrderIndex > OrderIndex);

        public ILayer LayerBelow() => IoC.Scene.Layers.FirstOrDefault(l => l.OrderIndex < OrderIndex);

        private LayerLevel AddLevel(LayerLevel level)
        {
            // The owner is set first, then the list is sorted so that index 0 stays the top level.
            // TopLevel, BottomLevel, Render and RebuildChildren all rely on this order.
            level.Layer = this;
            _levels.Add(level);
            _levels.Sort((a, b) => a.OrderIndex.CompareTo(b.OrderIndex));
            RebuildChildren();
            return level;
        }

        /// <summary>
        /// Дочерние элементы снизу вверх, чтобы верхние уровни лежали поверх нижних
        /// </summary>
        private void RebuildChildren()
        {
            // Children are rebuilt completely rather than patched, so their order always mirrors
            // the reversed level list.
            _children.Clear();
            for (int i = _levels.Count - 1; i >= 0; i--)
                _children.Add(_levels[i]);
            // Raised after the children are rebuilt, so handlers see the new visual tree.
            LevelListChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Together with VisualChildrenCount, this lets WPF walk the levels as visual children of
        /// the layer.
        /// </summary>
        protected override Visual GetVisualChild(int index) => _children[index];

        protected override int VisualChildrenCount => _children.Count;
    }
}
