using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.WelmeRen.Core
{
    public class LayerLevel : FrameworkElement, ILayerLevel
    {
        #region - things not to be cloned .. -

        private readonly FilteredVisualCollection<VisualObject> _visualObjects = new FilteredVisualCollection<VisualObject>();
        private readonly Dictionary<int, List<INode>> _nodesByCodes = new Dictionary<int, List<INode>>();

        #endregion

        private int _orderIndex;
        private VisualCollection _children;
        private Rect? _visibleArea;

        #region - public properties: Children, Ribs, RibItems, Nodes, RibEndNodes -

        /// <summary>
        /// Потомки
        /// </summary>
        public VisualCollection Children => _children ?? (_children = new VisualCollection(this) { _visualObjects });

        /// <summary>
        /// Все ветви этого уровня
        /// </summary>
        public IEnumerable<IRib> Ribs => _visualObjects.Items.OfType<IRib>();

        /// <summary>
        /// Все границы ветвей этого уровня
        /// </summary>
        private IEnumerable<IRibBorder> RibBorders => _visualObjects.Items.OfType<IRibBorder>();

        /// <summary>
        /// Существует ли видимый объект в этом уровне
        /// </summary>
        public bool Contains(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
            return _visualObjects.Contains(visualObject.Id);
        }

        /// <summary>
        /// Все элементы ветвей
        /// </summary>
        public IEnumerable<IRibItem> RibItems => _visualObjects.Items.OfType<IRibItem>();

        /// <summary>
        /// Все узлы (исключая снесенных)
        /// </summary>
        public IEnumerable<INode> Nodes => _visualObjects.Items.OfType<INode>();

        /// <summary>
        /// Все концевые узлы ветви
        /// </summary>
        public IEnumerable<IRibEndNode> RibEndNodes => _visualObjects.Items.OfType<IRibEndNode>();

        public IEnumerable<INodeRefMark> NodeRefMarks => _visualObjects.Items.OfType<INodeRefMark>();

        #endregion

        #region - properties: AllObjects, AllTopObjects, VisibleArea, Description, OrderIndex, Layer -

        public IList<ILayerLevelObject> AllObjects
        {
            get
            {
                var list = new List<ILayerLevelObject>();
                list.AddRange(Nodes);
                list.AddRange(Ribs);
                list.AddRange(RibItems);
                list.AddRange(RibEndNodes);
                return list;
            }
        }

        public IList<ITopLayerLevelObject> AllTopObjects
        {
            get
            {
                var list = new List<ITopLayerLevelObject>();
                list.AddRange(Nodes);
                list.AddRange(Ribs);
                list.AddRange(RibEndNodes);
                return list;
            }
        }

        /// <summary>
        /// Область видимости уровня. Если не null, то на уровне остаются только объекты,
        /// которые полностью ему принадлежат, т.е. находятся внутри заданной области.
        /// </summary>
        public Rect? VisibleArea
        {
            get { return _visibleArea; }
            set
            {
                _visibleArea = value;

                if (value.HasValue)
                    _visualObjects.Filter = el => el.IsInside(value.Value, false);
                else
                    _visualObjects.Filter = null;
            }
        }

        public string Description => string.Format(IoC.LanguageIsEnglish ? "Level {0}" : "Уровень {0}", _orderIndex);

        public int OrderIndex
        {
            get { return _orderIndex; }
            set { _orderIndex = value; }
        }

        public bool IsAbove(ILayerLevel layerLevel)
        {
            if (layerLevel == null) throw new ArgumentNullException(nameof(layerLevel));
            if (Layer.IsAbove(layerLevel.Layer))
                return true;
            return Layer.Id == layerLevel.Layer.Id && OrderIndex < layerLevel.OrderIndex;
        }

        public ILayer Layer { get; internal set; }

        #endregion

        #region - methods: AddRib, RemoveRib, AddRibEndNode, RemoveRibEndNode -

        private bool AddRib(IRib rib)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            bool added = AddObject(rib);
            if (added)
                AddObject(rib.RibBorder);

            // Проверяем и добавляем начальный узел ветви первого сегмента, если его нет.
            if (rib.FromNode != null && rib.FromNode.LayerLevel != null && !rib.FromNode.LayerLevel.Contains(rib.FromNode))
                IoC.Scene.AddVisualObject(rib.FromNode);

            // Проверяем и добавляем конечный узел ветви последнего сегмента, если его нет.
            if (rib.ToNode != null && rib.ToNode.LayerLevel != null && !rib.ToNode.LayerLevel.Contains(rib.ToNode))
                IoC.Scene.AddVisualObject(rib.ToNode);

            foreach (var subItem in rib.Segments.SelectMany(segment => segment.Items, (segment, subItem) => subItem))
                added |= AddRibItem(subItem);

            foreach (var subItem in rib.Segments.SelectMany(segment => segment.NodeRefMarks, (segment, nodeRefMarks) => nodeRefMarks))
            {
                var node = subItem.Node;
                if (node != null && node.LayerLevel != null && !subItem.Node.LayerLevel.Contains(subItem))
                    added |= AddNodeRefMark(subItem);
            }

            return added;
        }

        private void RemoveRib(IRib rib)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            var visualObject = (Rib)rib;
            if (_visualObjects.Contains(visualObject.Id))
                _visualObjects.Remove(visualObject);
            if (_visualObjects.Contains(rib.RibBorder.Id))
                _visualObjects.Remove((RibBorder)visualObject.RibBorder);

            foreach (var subItem in rib.Segments.SelectMany(segment => segment.Items, (segment, subItem) => new {segment, subItem}).Where(a => _visualObjects.Contains(a.subItem.Id)).Select(a => a.subItem))
                _visualObjects.Remove((RibItem)subItem);
            foreach (var subItem in rib.Segments.SelectMany(segment => segment.NodeRefMarks, (segment, nodeRefMarks) => new {segment, nodeRefMarks})
                                            .Where(a => _visualObjects.Contains(a.nodeRefMarks.Id))
                                            .Select(a => a.nodeRefMarks))
                _visualObjects.Remove((NodeRefMark)subItem);
        }

        private bool AddRibEndNode(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException(nameof(ribEndNode));
            return AddObject(ribEndNode);
        }

        private void RemoveRibEndNode(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null) throw new ArgumentNullException(nameof(ribEndNode));
            if (_visualObjects.Contains(ribEndNode.Id))
                _visualObjects.Remove((RibEndNode)ribEndNode);
        }

        #endregion

        #region - methods: AddRibItem, RemoveRibItem -

        private bool AddRibItem(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
            return AddObject(ribItem);
        }


        private bool AddNodeRefMark([NotNull] INodeRefMark nodeRefMark)
        {
            if (nodeRefMark == null) throw new ArgumentNullException(nameof(nodeRefMark));
            nodeRefMark.Node.AddRefMarkToNode(nodeRefMark);
            return AddObject(nodeRefMark);
        }

        private void RemoveRibItem(IRibItem ribItem)
        {
            if (ribItem == null) throw new ArgumentNullException(nameof(ribItem));
            var visualObject = (RibItem)ribItem;
            if (_visualObjects.Contains(visualObject.Id))
                _visualObjects.Remove(visualObject);
        }

        #endregion

        #region - methods: AddNode, AddObject -

        private bool AddNode(INode node)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            var added = AddObject(node);
            if (added)
            {
                if (!_nodesByCodes.ContainsKey(node.ItemCode))
                    _nodesByCodes.Add(node.ItemCode, new List<INode>());

                var nodes = _nodesByCodes[node.ItemCode];
                if (!nodes.Contains(node))
                    nodes.Add(node);
            }
                
            return added;
        }

        private bool AddObject(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
            var result = false;
            if (!_visualObjects.Contains(visualObject.Id))
            {
                for (int i = 0; i < _visualObjects.ItemCount; ++i)
                {
                    if (_visualObjects[i].ZOrderIndex > visualObject.ZOrderIndex)
                    {
                        _visualObjects.Insert(i, (VisualObject) visualObject);
                        break;
                    }
                }
                if (!_visualObjects.Contains(visualObject.Id))
                    _visualObjects.Add((VisualObject) visualObject);
                result = true;
                if (visualObject is ITopLayerLevelObject)
                    (visualObject as ITopLayerLevelObject)?.SetLayerLevel(this);
            }
            return result;
        }

        #endregion

        #region - methods: RemoveVisualObject- -

        private void RemoveNode(INode node)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            if (_visualObjects.Contains(node.Id))
                _visualObjects.Remove((Node) node);

            if (_nodesByCodes.ContainsKey(node.ItemCode))
            {
                var nodes = _nodesByCodes[node.ItemCode];
                node.ClearRefMarks();
                if (nodes.Contains(node))
                    nodes.Remove(node);
            }
        }

        private void RemoveRefMark(INodeRefMark visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));
            if (_visualObjects.Contains(visualObject.Id))
            {
                var node = (NodeRefMark) visualObject;
                _visualObjects.Remove(node);
            }
        }

        #endregion

        #region - Clear - ОЧищает уровень -

        public void Clear()
        {
            _visualObjects.Clear();
            _nodesByCodes.Clear();
        } 

        #endregion

        #region - LevelBelow, LevelAbove, Render, Refresh,  - 

        public ILayerLevel LevelBelow()
        {
            if (Layer == null) return null;
            var levels = Layer.Levels.ToList();
            var index = levels.IndexOf(this);
            return levels[Math.Min(index + 1, levels.Count - 1)];
        }

        public ILayerLevel LevelAbove()
        {
            if (Layer == null) return null;
            var levels = Layer.Levels.ToList();
            var index = levels.IndexOf(this);
            return levels[Math.Max(index - 1, 0)];
        }

        public void Render(DrawingContext dc, Rect rect)
        {
            var objs = _visualObjects.Items.Where(item => item.IsInside(rect, false)).ToList();
            for (int i = 0; i < objs.Count; i++)
                objs[i].Render(dc);
        }

        public void Refresh()
        {
            var list = _visualObjects.Items;

            var count = list.Count;
            for (int i = 0; i < count; ++i)
                list[i].Render(false);
        }

        public void RefreshObjectsWithInvalidRendering()
        {
            var list = _visualObjects.Items;
            var count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                var item = list[i];
                if (item.HasInvalidRendering)
                    item.Render(false);
            }
        }

        public IEnumerable<IRibItem> FilterRibItems(int ribItemCode)
        {
            return RibItems.Where(i => i.ItemCode == ribItemCode);
        }

        public IEnumerable<INode> FilterNodes(int nodeCode)
        {
            if(!_nodesByCodes.ContainsKey(nodeCode))
                return new List<INode>();

            return _nodesByCodes[nodeCode];
        }

        /// <summary>
        /// Получить узел по Id
        /// </summary>
        public INode Node(Guid nodeId)
        {
            return _visualObjects.FindItem(nodeId) as INode;
        }

        /// <summary>
        /// Получить ветвь по Id
        /// </summary>
        public IRib Rib(Guid ribId)
        {
            return _visualObjects.FindItem(ribId) as IRib;
        }

        /// <summary>
        /// Получить элемент ветви по Id
        /// </summary>
        public IRibItem RibItem(Guid ribItemId)
        {
            return _visualObjects.FindItem(ribItemId) as IRibItem;
        }

        /// <summary>
        /// Получить концевой узел по Id
        /// </summary>
        public IRibEndNode RibEndNode(Guid ribEndNodeId)
        {
            return _visualObjects.FindItem(ribEndNodeId) as IRibEndNode;
        }

        public void AddVisualObject(ILayerLevelObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            var added = false;
            if (visualObject is IRib)
                added = AddRib((IRib) visualObject);
            else if (visualObject is IRibEndNode)
                added = AddRibEndNode((IRibEndNode) visualObject);
            else if (visualObject is INode)
                added = AddNode((INode) visualObject);
            else if (visualObject is IRibItem)
                added = AddRibItem((IRibItem) visualObject);
            else if (visualObject is INodeRefMark nodeRefMark)
                added = AddNodeRefMark(nodeRefMark);

            if (added)
                Layer.CurrentLevel = this;
        }

        public void RemoveVisualObject(ILayerLevelObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            if (visualObject is IRib)
            {
                RemoveRib((IRib) visualObject);
                return;
            }

            if (visualObject is IRibEndNode)
            {
                RemoveRibEndNode((IRibEndNode) visualObject);
                return;
            }

            if (visualObject is INode)
            {
                RemoveNode((INode) visualObject);
                return;
            }

            if (visualObject is IRibItem)
            {
                RemoveRibItem((IRibItem) visualObject);
                return;
            }

            if (visualObject is INodeRefMark nodeRefMark)
                RemoveRefMark(nodeRefMark);
        }

        #endregion

        #region - Пепеопрелеения - GetVisualChild, VisualChildrenCount, ToString -

        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            return Children[index];
        }

        protected override int VisualChildrenCount => Children.Count;

        public override string ToString()
        {
            return string.Format("Слой {0}, уровень {1}", Layer.DisplayName, OrderIndex);
        }

        #endregion
    }
}
