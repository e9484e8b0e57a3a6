/*
 * Represents an edge drawn as a polyline (a rib) that runs from one end node through an ordered
 * list of inner nodes to another end node, with consecutive segments joining each pair of nodes.
 * Setting the end nodes, or adding and removing inner nodes, rewrites segment endpoints and moves
 * attached items and ref marks between segments, then calls UpdateGeometry to rebuild the stream
 * geometry. The render methods stroke that geometry twice, a black border pen and a narrower white
 * inner pen, and run render templates resolved once from the IoC container. Name, number, border
 * thickness, discharge, user length and flags are stored as invariant-culture strings in
 * CustomFields. Some of those values are also cached in nullable fields, which
 * ClearAttachedProperties resets.
 */
namespace BRASAREX.WelmeRen.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;
    using Ninject;

    /// <summary>
    /// The segment and inner-node edits below rewrite endpoints so that consecutive segments share
    /// a node: each segment's ToNode is the next segment's FromNode. The first segment starts at
    /// FromNode and the last ends at ToNode, and _innerNodes lists the shared nodes in the same
    /// order.
    /// </summary>
    public class Rib : VisualObjectWithIndicators, IRib, ITopLayerLevelObject, ILayerLevelObject, IVisualObject, IPropertyBag, IObjectWithId, IDirectedVisualObject, ITextSearchable, IVisualObjectWithIndicators, IObjectWithCustomFields, ICloneable
    {
        /// <summary>
        /// Tolerance in north-east plane units, used by AlignElevations. It decides whether the two
        /// ends differ in plan position and whether a segment's plan length counts as zero.
        /// </summary>
        public const double Epsilon = 0.1;

        /// <summary>
        /// 0.2 mm converted to pixels once. Enlarge adds this step to Thickness, and Reduce
        /// subtracts it only while the result stays at least twice BorderThickness.
        /// </summary>
        public static readonly double ThicknessChangeStep = Conversions.FromMmToPixel(0.2);

        /// <summary>
        /// Set only through SetLayerLevel, which rejects null. Layer and RenderBorder read it.
        /// </summary>
        private ILayerLevel _layerLevel;
        private IRibEndNode _fromNode;
        private IRibEndNode _toNode;
        /// <summary>
        /// Cache for Q. Null means the next get parses "Airflow.Discharge" from CustomFields, and
        /// ClearAttachedProperties resets it to null.
        /// </summary>
        private double? _q;
        private double _thickness;
        /// <summary>
        /// Cache for BorderThickness. Null means the next get reads or seeds the "BorderThickness"
        /// custom field.
        /// </summary>
        private double? _borderThickness;
        private double _pressureSurge;
        /// <summary>
        /// These template and indicator arrays are shared by all ribs and fixed once the static
        /// constructor has run. The render methods walk them in array order.
        /// </summary>
        private static readonly IRibPreRenderTemplate[] PreRenderTemplates;
        private static readonly IRibPostRenderTemplate[] PostRenderTemplates;
        private static readonly IRibBorderPreRenderTemplate[] BorderPreRenderTemplates;
        private static readonly IRibSelectionRenderTemplate[] SelectionTemplates;
        private static readonly IRibHighlighterRenderTemplate HighlighterTemplate;
        private static readonly IRibIndicator[] RibIndicators;
        /// <summary>
        /// Inner nodes in chain order from the FromNode side. Entry i is the ToNode of _segments[i]
        /// and the FromNode of _segments[i + 1].
        /// </summary>
        private readonly List<IRibInnerNode> _innerNodes = new List<IRibInnerNode>();
        /// <summary>
        /// Segments in chain order. The list stays empty until both end nodes are set, and
        /// whichever end is set second creates the first segment.
        /// </summary>
        private readonly List<IRibSegment> _segments = new List<IRibSegment>();
        /// <summary>
        /// Items along the rib, added without duplicates through AddRibItem. Each item's RibSegment
        /// and RibSegmentOffset place it on one segment.
        /// </summary>
        private readonly List<IRibItem> _items = new List<IRibItem>();
        private readonly List<INodeRefMark> _nodeRefMarks = new List<INodeRefMark>();
        /// <summary>
        /// Replaced by a new StreamGeometry on each UpdateGeometry. RenderBorder strokes it with
        /// BorderPen and RenderInside with InnerPen.
        /// </summary>
        private StreamGeometry _ribGeometry = new StreamGeometry();
        /// <summary>
        /// Kept in step with the IsSelected flags of _innerNodes by SetInnerSelection,
        /// ClearInnerSelection and SelectAllInnerNodes.
        /// </summary>
        private bool _hasInnerNodeSelected;
        /// <summary>
        /// Distance from the FromNode of _closetSegmentToRefMarkPoint to the indicator reference
        /// mark. A value of 0 is taken as not yet computed, so it is measured again on the next
        /// use.
        /// </summary>
        private double _ribSegmentOffset;

        /// <summary>
        /// The segment the indicator reference mark is tied to. CoerceRefMarMarkLocationWhenMoving
        /// sets it, or CalculateRefMarkLocation sets it lazily the first time.
        /// </summary>
        private IRibSegment _closetSegmentToRefMarkPoint;

        /// <summary>
        /// The point on _closetSegmentToRefMarkPoint nearest to the reference mark at the moment
        /// the segment was chosen. _ribSegmentOffset is measured from this point.
        /// </summary>
        private Point _closetSegmentToRefMarkPointLocation;

        /// <summary>
        /// Runs once for the type. Indicators and the pre-render, post-render and border templates
        /// are sorted by ascending OrderIndex, so lower indexes draw first and are painted over by
        /// later ones. Selection templates are sorted by descending PriorityIndex. TryGet can leave
        /// HighlighterTemplate null, which is why RenderInside calls it with ?.
        /// </summary>
        static Rib()
        {
            RibIndicators = IoC.Default.GetAll<IRibIndicator>()
                                                 .OrderBy(i => i.OrderIndex)
                                                 .ToArray();
            HighlighterTemplate = IoC.Default.TryGet<IRibHighlighterRenderTemplate>();
            SelectionTemplates = IoC.Default.GetAll<IRibSelectionRenderTemplate>()
                                                 .OrderByDescending(t => t.PriorityIndex)
                                                 .ToArray();
            PreRenderTemplates = IoC.Default.GetAll<IRibPreRenderTemplate>()
                                                 .OrderBy(t => t.OrderIndex)
                                                 .ToArray();
            PostRenderTemplates = IoC.Default.GetAll<IRibPostRenderTemplate>()
                                                 .OrderBy(t => t.OrderIndex)
                                                 .ToArray();
            BorderPreRenderTemplates = IoC.Default.GetAll<IRibBorderPreRenderTemplate>()
                                                 .OrderBy(h => h.OrderIndex)
                                                 .ToArray();
        }

        /// <summary>
        /// Each new rib gets a fresh Guid. No end nodes are set yet, so the Thickness setter only
        /// stores the default value and refreshes no node.
        /// </summary>
        public Rib()
        {
            Id = Guid.NewGuid();
            RibBorder = new RibBorder(this);
            Thickness = RibOptions.Default.DefaultThickness;
        }

        /// <summary>
        /// Stored in CustomFields under "Rib.Name". A missing field reads as an empty string, so
        /// ToString, DisplayName and SearchableText can test it with IsNullOrEmpty.
        /// </summary>
        public string Name
        {
            get
            {
                return CustomFields["Rib.Name"] ?? "";
            }
            set
            {
                CustomFields["Rib.Name"] = value;
            }
        }

        /// <summary>
        /// Stored in CustomFields under "Rib.Number". A missing field reads as an empty string.
        /// </summary>
        public string Number
        {
            get
            {
                return CustomFields["Rib.Number"] ?? "";
            }
            set
            {
                CustomFields["Rib.Number"] = value;
            }
        }

        #region ILayerLevel

        public ILayer Layer => LayerLevel?.Layer;

        public ILayerLevel LayerLevel => _layerLevel;

        /// <summary>
        /// Throws ArgumentNullException on null, so a rib cannot be moved back to having no layer
        /// level. Layer is derived from the level.
        /// </summary>
        public void SetLayerLevel(ILayerLevel layerLevel)
        {
            _layerLevel = layerLevel ?? throw new ArgumentNullException("layerLevel");
        }

        #endregion

        #region Pens

        public Pen InnerPen { get; set; }

        public Pen BorderPen { get; set; }

        public IRibBorder RibBorder { get; }

        /// <summary>
        /// The setter tells each end node that is already set to recompute its radius and redraw,
        /// since the node's radius is refreshed after every thickness change. The rib's own
        /// geometry is not rebuilt here: Enlarge and Reduce call UpdateGeometry and Render
        /// afterwards.
        /// </summary>
        public double Thickness
        {
            get
            {
                return _thickness;
            }
            set
            {
                _thickness = value;

                if (FromNode != null)
                {
                    FromNode.RecalculateNodeRadius();
                    FromNode.Render(false);
                }
                if (ToNode != null)
                {
                    ToNode.RecalculateNodeRadius();
                    ToNode.Render(false);
                }
            }
        }

        /// <summary>
        /// On the first read after a reset, the value is parsed from the "BorderThickness" field,
        /// or taken from RibOptions when the field is absent. It is then written back, so the field
        /// exists after any read. double.Parse throws FormatException if the stored text is not an
        /// invariant-culture number.
        /// </summary>
        public double BorderThickness
        {
            get
            {
                if (!_borderThickness.HasValue)
                {
                    if (CustomFields.HasField("BorderThickness"))
                    {
                        _borderThickness = double.Parse(CustomFields["BorderThickness"], CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        _borderThickness = RibOptions.Default.DefaultBorderThickness;
                    }

                    CustomFields["BorderThickness"] = _borderThickness.Value.ToString(CultureInfo.InvariantCulture);
                }

                return _borderThickness.Value;
            }
            set
            {
                _borderThickness = value;
                CustomFields["BorderThickness"] = _borderThickness.Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        #endregion

        public bool IsReversed { get; set; }

        public bool HasInnerNodeSelected => _hasInnerNodeSelected;

        /// <summary>
        /// A rib is drawn only when the base object is visible and the current milestone falls
        /// inside the rib's date window.
        /// </summary>
        public override bool IsVisible => base.IsVisible && IsVisibleWithMilestone();

        /// <summary>
        /// Returns true when there is no current milestone or both dates are empty. Otherwise the
        /// start bound is inclusive and the end bound exclusive. For example, with StartDate
        /// parsing to the 1st and EndDate to the 10th, a milestone on the 1st shows the rib and a
        /// milestone on the 10th hides it. A bound is ignored when StringToDatetime gives null for
        /// it.
        /// </summary>
        private bool IsVisibleWithMilestone()
        {
            IMilestone currMilestone = IoC.Scene.CurrentMilestone;
            if (currMilestone == null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(StartDate) && string.IsNullOrEmpty(EndDate))
            {
                return true;
            }

            DateTime? startMilestoneDate = CommonUtils.StringToDatetime(StartDate);
            DateTime? endMilestoneDate = CommonUtils.StringToDatetime(EndDate);

            if (startMilestoneDate != null && !(currMilestone.DateTime >= startMilestoneDate))
            {
                return false;
            }

            if (endMilestoneDate != null)
            {
                return currMilestone.DateTime < endMilestoneDate;
            }

            return true;
        }

        /// <summary>
        /// Without Ctrl held, any earlier inner selection is cleared first, so the click selects
        /// anew. The loop then asks each inner node in order whether the point hits it. After the
        /// loop, the flag is recomputed and the rib is redrawn whatever the result.
        /// </summary>
        public override bool SetInnerSelection(Point location)
        {
            bool result;

            if (IoC.Navigator.ControlIsPressed != true)
            {
                ClearInnerSelection();
            }

            result = base.SetInnerSelection(location);

            for (int i = 0; i < _innerNodes.Count; i++)
            {
                IRibInnerNode node = _innerNodes[i];
                // A node hit by its own test becomes selected, and the loop keeps going. The
                // result then becomes true only when Ctrl is held, overriding the base result.
                if (node.SetInnerSelection(location))
                {
                    node.IsSelected = true;
                    result = IoC.Navigator.ControlIsPressed == true;
                }
                else if (node.Location.DistanceIsLessThan(location, Thickness / 2))
                {
                    // A point within half the rib thickness of a node toggles that node and ends
                    // the loop. When the rib itself is not selected, the loop stops before the
                    // result is touched, so the base result is returned.
                    node.IsSelected = !node.IsSelected;
                    if (IsSelected == false)
                    {
                        break;
                    }

                    result = IoC.Navigator.ControlIsPressed == true;
                    break;
                }
            }

            _hasInnerNodeSelected = _innerNodes.Any(n => n.IsSelected);

            Render();
            return result;
        }

        /// <summary>
        /// Clears the base selection and every inner node flag, so HasInnerNodeSelected is false
        /// afterwards.
        /// </summary>
        protected override void ClearInnerSelection()
        {
            base.ClearInnerSelection();
            _innerNodes.ForEach(n => n.IsSelected = false);
            _hasInnerNodeSelected = false;
        }

        public IList<IRibInnerNode> InnerNodes => _innerNodes;

        /// <summary>
        /// Does nothing when the rib has no inner nodes or is not selected. It does not redraw, so
        /// callers must render afterwards to show the change.
        /// </summary>
        public void SelectAllInnerNodes()
        {
            int count = _innerNodes.Count;

            if (count == 0)
            {
                return;
            }

            if (IsSelected == false)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                IRibInnerNode node = _innerNodes[i];

                if (node.IsSelected == false)
                {
                    node.IsSelected = true;
                    _hasInnerNodeSelected = true;
                }
            }
        }

        /// <summary>
        /// Yields nodes in chain order: FromNode, then each inner node, then ToNode. The sequence
        /// is computed lazily on each enumeration, so it reflects the current lists.
        /// </summary>
        public IEnumerable<IRibNode> AllNodes
        {
            get
            {
                yield return FromNode;
                foreach (var node in InnerNodes)
                {
                    yield return node;
                }

                yield return ToNode;
            }
        }

        /// <summary>
        /// Null and the current node are ignored. Otherwise the rib is unregistered from the old
        /// node and registered with the new one, and the cast means both must be RibEndNode. Then
        /// the first segment is re-pointed, or, when there are no segments and ToNode is already
        /// set, the single segment is created.
        /// </summary>
        public IRibEndNode FromNode
        {
            get
            {
                return _fromNode;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                if (_fromNode == value)
                {
                    return;
                }

                if (_fromNode != null)
                {
                    ((RibEndNode)_fromNode).RemoveAdjacentRib(this);
                }

                _fromNode = value;
                ((RibEndNode)_fromNode).AddAdjacentRib(this);

                IRibSegment firstSegment = _segments.FirstOrDefault();

                if (firstSegment != null)
                {
                    firstSegment.FromNode = value;
                }
                else if (ToNode != null)
                {
                    _segments.Add(new RibSegment(this, value, ToNode));
                }

                UpdateGeometry();
            }
        }

        /// <summary>
        /// Mirrors FromNode for the far end. It re-points the last segment, or creates the single
        /// segment when FromNode is already set and no segment exists, then rebuilds the geometry.
        /// </summary>
        public IRibEndNode ToNode
        {
            get
            {
                return _toNode;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                if (_toNode == value)
                {
                    return;
                }

                if (_toNode != null)
                {
                    ((RibEndNode)_toNode).RemoveAdjacentRib(this);
                }

                _toNode = value;
                ((RibEndNode)_toNode).AddAdjacentRib(this);

                IRibSegment lastSegment = _segments.LastOrDefault();

                if (lastSegment != null)
                {
                    lastSegment.ToNode = value;
                }
                else if (FromNode != null)
                {
                    _segments.Add(new RibSegment(this, FromNode, value));
                }

                UpdateGeometry();
            }
        }

        public IRibSegment FirstSegment => _segments.FirstOrDefault();

        public IRibSegment LastSegment => _segments.LastOrDefault();

        public IList<IRibSegment> Segments => _segments;

        public IList<IRibItem> Items => _items;

        public IList<INodeRefMark> NodeRefMarks => _nodeRefMarks;

        /// <summary>
        /// On a cache miss, "Airflow.Discharge" is parsed with the invariant culture, or 0 is used
        /// when the field is absent, and the result is cached. The setter updates both the cache
        /// and the field.
        /// </summary>
        public double Q
        {
            get
            {
                if (_q.HasValue)
                {
                    return _q.Value;
                }

                if (CustomFields["Airflow.Discharge"] != null)
                {
                    _q = double.Parse(CustomFields["Airflow.Discharge"], CultureInfo.InvariantCulture);
                }
                else
                {
                    _q = 0;
                }

                return _q.Value;
            }
            set
            {
                _q = value;

                CustomFields["Airflow.Discharge"] = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Items are given the same opacity, so they fade together with the rib.
        /// </summary>
        public override double VisualOpacity
        {
            get
            {
                return base.VisualOpacity;
            }
            set
            {
                base.VisualOpacity = value;

                foreach (IRibItem ribItem in Items)
                {
                    ribItem.ItemOpacity = value;
                }
            }
        }

        /// <summary>
        /// The object initializer sets FromNode and then ToNode, so the ToNode setter creates the
        /// single segment. Each inner node is then appended at the end, rebuilding the same chain
        /// and segment count. Items are re-attached by segment index, and an item is skipped when
        /// its template refuses CanAdd(false). The copy keeps the new Id made by the constructor,
        /// and node elevations and ids are copied only when full is true.
        /// </summary>
        protected override IVisualObject CopyInternal(bool full = false, bool fromPaste = false, bool isCut = false)
        {
            var result = new Rib
            {
                FromNode = (RibEndNode)FromNode.Copy(),
                ToNode = (RibEndNode)ToNode.Copy(),
                Thickness = Thickness,
                IsReversed = IsReversed,
                StartDate = StartDate,
                EndDate = EndDate,
                CustomFields = CustomFields.Copy()
            };
            // SetLayerLevel throws when _layerLevel is null, so the source rib must already belong
            // to a level.
            result.SetLayerLevel(_layerLevel);

            if (full)
            {
                result.FromNode.Elevation = FromNode.Elevation;
                result.ToNode.Elevation = ToNode.Elevation;

                result.FromNode.Id = FromNode.Id;
                result.ToNode.Id = ToNode.Id;
            }

            // The copied end nodes take the source nodes' layer levels only when those are set.
            if (FromNode.LayerLevel != null)
            {
                ((ITopLayerLevelObject)result.FromNode).SetLayerLevel(FromNode.LayerLevel);
            }

            if (ToNode.LayerLevel != null)
            {
                ((ITopLayerLevelObject)result.ToNode).SetLayerLevel(ToNode.LayerLevel);
            }

            foreach (IRibInnerNode node in InnerNodes)
            {
                var newNode = new RibInnerNode
                {
                    Location = node.Location
                };

                result.AddInnerNodeAfterLastSegment(newNode);
            }

            foreach (IRibItem ribItem in Items)
            {
                if (ribItem.Template.CanAdd(false))
                {
                    var copy = (IRibItem)ribItem.Copy();
                    result.Segments[ribItem.RibSegment.Index].AddItem(copy, addToLayerLevel: false);
                }
            }

            // Render runs before UpdateGeometry, so the copy's geometry and its item and ref-mark
            // positions are refreshed last.
            result.Render();
            result.UpdateGeometry();

            return result;
        }

        #region Closest Node/Segment methods

        /// <summary>
        /// Returns the nearest node only when it is strictly closer than Thickness. For example,
        /// with Thickness 10, a node 9.9 away is returned and one 10 away gives null.
        /// </summary>
        public IRibNode ClosestNode(Point location)
        {
            IRibNode closestNode = ClosestNode(location, out double distance);
            if (distance < Thickness)
            {
                return closestNode;
            }

            return null;
        }

        /// <returns>
        /// Closest node in perimeter of circle with the radius Thickness or null.
        /// </returns>
        public IRibNode ClosestNode(Point point, out double distance)
        {
            // Starts from the first node in AllNodes and switches only to a node that is strictly
            // closer, so on ties the node earlier in chain order wins. When FromNode is null, the
            // method returns null with a distance of 0.
            IRibNode closestNode = AllNodes.FirstOrDefault();
            distance = 0;

            if (closestNode == null)
            {
                return null;
            }

            distance = closestNode.Location.DistanceTo(point);

            foreach (IRibNode node in AllNodes)
            {
                if (node.Location.DistanceIsLessThan(point, distance))
                {
                    distance = node.Location.DistanceTo(point);
                    closestNode = node;
                }
            }

            return closestNode;
        }

        public IRibSegment ClosestSegment(Point location)
        {
            return ClosestSegment(location, out _, out _);
        }

        public IRibSegment ClosestSegment(Point location, out Point closestPoint)
        {
            return ClosestSegment(location, out closestPoint, out _);
        }

        public IRibSegment ClosestSegment(Point location, out double distance)
        {
            return ClosestSegment(location, out _, out distance);
        }

        /// <summary>
        /// Each segment is tested by projecting the point onto it. param is the projection's
        /// fraction of the segment, clamped to the endpoints. For example, with a=(0,0), b=(10,0)
        /// and the point (4,3): dot=40, bb=100, param=0.4, giving the closest point (4,0) and a
        /// distance of 3. The point (-2,1) gives param -0.2 and snaps to a.
        /// </summary>
        public IRibSegment ClosestSegment(Point Location, out Point closestPointOnSegment, out double distance)
        {
            double minDistance = double.MaxValue;
            IRibSegment closestSegment = null;
            closestPointOnSegment = new Point(0, 0);

            for (int i = 0; i < _segments.Count; i++)
            {
                IRibSegment s = _segments[i];

                Point closestPoint;

                Point a = s.FromNode.Location;
                Point b = s.ToNode.Location;

                // A zero-length segment would divide by zero in param, so its start point is used
                // directly.
                if (!a.DistanceTo(b).EpsilonEqualsToZero())
                {
                    double cx = Location.X - a.X;
                    double cy = Location.Y - a.Y;
                    double bx = b.X - a.X;
                    double by = b.Y - a.Y;
                    double dot = cx * bx + cy * by;
                    double bb = bx * bx + by * by;
                    double param = dot / bb;

                    if (param < 0)
                    {
                        closestPoint = a;
                    }
                    else if (param > 1)
                    {
                        closestPoint = b;
                    }
                    else
                    {
                        closestPoint = new Point(a.X + param * bx, a.Y + param * by);
                    }
                }
                else
                {
                    closestPoint = a;
                }

                double tempDistance = closestPoint.DistanceTo(Location);

                // Ties keep the earlier segment. With no segments, the method returns null with
                // distance double.MaxValue and the point (0,0).
                if (tempDistance >= minDistance)
                {
                    continue;
                }

                minDistance = tempDistance;
                closestSegment = s;
                closestPointOnSegment = closestPoint;
            }

            distance = minDistance;

            return closestSegment;
        }

        #endregion

        #region InnerNode methods

        /// <summary>
        /// Inserts a new segment from FromNode to the node at the front, and the old first segment
        /// then starts at the node. When no segment exists, only the FromNode-to-node segment is
        /// created. Items on the old first segment keep their offsets.
        /// </summary>
        public IRibInnerNode AddInnerNodeBeforeFirstSegment(IRibInnerNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            IRibSegment firstSegment = _segments.FirstOrDefault();

            var newSegment = new RibSegment(this, FromNode, node);

            node.Rib = this;

            _segments.Insert(0, newSegment);
            _innerNodes.Insert(0, node);

            if (firstSegment != null)
            {
                firstSegment.FromNode = node;
            }

            UpdateGeometry();

            return node;
        }

        /// <summary>
        /// Appends a new segment from the node to ToNode, and the old last segment then ends at the
        /// node. The copy routines call this after both end nodes are set, to rebuild the inner
        /// chain in order.
        /// </summary>
        public IRibInnerNode AddInnerNodeAfterLastSegment(IRibInnerNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            IRibSegment lastSegment = _segments.LastOrDefault();

            var newSegment = new RibSegment(this, node, ToNode);

            node.Rib = this;

            _segments.Add(newSegment);
            _innerNodes.Add(node);

            if (lastSegment != null)
            {
                lastSegment.ToNode = node;
            }

            UpdateGeometry();

            return node;
        }

        /// <summary>
        /// Splits the segment that starts at the node with previousNodeId. The method returns
        /// without inserting when no segment matches or when an inner node with the same Id already
        /// exists. It throws InvalidOperationException if either end is unset.
        /// </summary>
        public IRibInnerNode AddInnerNode(IRibInnerNode node, Guid previousNodeId)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            IRibSegment segment = _segments.FirstOrDefault(s => s.FromNode.Id == previousNodeId);

            if (segment == null)
            {
                return node;
            }

            IRibNode lastNode = segment.FromNode;

            if (FromNode == null || ToNode == null)
            {
                throw new InvalidOperationException();
            }

            if (InnerNodes.Any(n => n.Id == node.Id))
            {
                return node;
            }

            if (Segments.Count <= 0)
            {
                throw new InvalidOperationException();
            }

            // The new segment takes over the old segment's start, and the old segment now starts
            // at the inserted node. The new segment is inserted just before the old one.
            var newSegment = new RibSegment(this, segment.FromNode, node);

            segment.FromNode = node;

            _segments.Insert(_segments.IndexOf(segment), newSegment);
            node.Rib = this;

            // A previous node that is an end node can only be FromNode here, so the new node goes
            // first. Otherwise it goes right after the previous inner node.
            if (lastNode is IRibEndNode)
            {
                _innerNodes.Insert(0, node);
            }
            else
            {
                _innerNodes.Insert(_innerNodes.IndexOf((IRibInnerNode)lastNode) + 1, node);
            }

            // Items on the split segment are redistributed by offset. For example, with a new
            // first part 30 long, an item at 50 stays on the old segment at offset 20, and an item
            // at 30 moves to the new segment at offset 30. The lists are copied with ToList
            // because the reassignments change the segment's collections.
            foreach (var ribItem in segment.Items.ToList())
            {
                if (ribItem.RibSegmentOffset > newSegment.Length)
                {
                    ribItem.RibSegmentOffset -= newSegment.Length;
                }
                else
                {
                    ribItem.RibSegment = newSegment;
                }
            }

            foreach (var refMark in segment.NodeRefMarks.ToList())
            {
                if (refMark.RibSegmentOffset.CompareTo(newSegment.Length) > 0)
                {
                    refMark.RibSegmentOffset -= newSegment.Length;
                }
                else
                {
                    refMark.RibSegment = newSegment;
                }
            }

            UpdateGeometry();

            return node;
        }

        #endregion

        #region Render

        /// <summary>
        /// Chooses the line cap at the rib start. It is Flat when the first segment is ruptured,
        /// and Round when that segment's start node joins more than one segment. Otherwise it is
        /// Square, and Round when there are no segments.
        /// </summary>
        private PenLineCap StartNodeGeometry()
        {
            IRibSegment firstSegment = Segments.FirstOrDefault();
            if (firstSegment != null)
            {
                if (firstSegment.IsRuptured)
                {
                    return PenLineCap.Flat;
                }
                if (firstSegment.FromNode.CombinedSegments.Count() > 1)
                {
                    return PenLineCap.Round;
                }
                return PenLineCap.Square;
            }
            return PenLineCap.Round;
        }

        /// <summary>
        /// Same rule as StartNodeGeometry, applied to the last segment and its ToNode.
        /// </summary>
        private PenLineCap EndNodeGeometry()
        {
            IRibSegment lastSegment = Segments.LastOrDefault();
            if (lastSegment != null)
            {
                if (lastSegment.IsRuptured)
                {
                    return PenLineCap.Flat;
                }
                if (lastSegment.ToNode.CombinedSegments.Count() > 1)
                {
                    return PenLineCap.Round;
                }
                return PenLineCap.Square;
            }
            return PenLineCap.Round;
        }

        /// <summary>
        /// Strokes the whole polyline in black at full Thickness. The border templates run after
        /// BorderPen is assigned and before the stroke, so they see this pass's pen. Nothing is
        /// drawn without a layer level or a render cache.
        /// </summary>
        public void RenderBorder(DrawingContext ctx)
        {
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }

            if (this.LayerLevel == null)
            {
                return;
            }

            IRenderCacheService renderCache = RenderCache;

            if (renderCache == null)
            {
                return;
            }

            SolidColorBrush brushBorder = renderCache.SolidColorBrush(Colors.Black, VisualOpacity);
            BorderPen = renderCache.Pen(brushBorder, Thickness,
                DashStyles.Solid, StartNodeGeometry(), EndNodeGeometry());

            for (int i = 0; i < BorderPreRenderTemplates.Length; i++)
            {
                BorderPreRenderTemplates[i].Render(this, ctx);
            }

            ctx.DrawGeometry(BorderPen.Brush, BorderPen, _ribGeometry);

        }

        /// <summary>
        /// Strokes the polyline in white, narrowed by twice the border thickness, over the black
        /// border. For example, Thickness 10 and BorderThickness 1 give an inner pen of 8, leaving
        /// 1 of black on each side. The drawing order, from bottom to top, is pre-render templates,
        /// the inner stroke, selection, highlight when not highlighted-over, neighbour joins,
        /// post-render templates, highlight when highlighted-over, and then the nodes.
        /// </summary>
        private void RenderInside(DrawingContext ctx, bool skipConnections = false)
        {
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }

            IRenderCacheService renderCache = RenderCache;

            if (renderCache == null)
            {
                return;
            }

            if (IsVisible == false)
            {
                return;
            }

            SolidColorBrush brushInside = renderCache.SolidColorBrush(Colors.White, VisualOpacity);
            InnerPen = renderCache.Pen(brushInside, Thickness - 2 * BorderThickness,
                DashStyles.Solid, StartNodeGeometry(), EndNodeGeometry());

            for (int i = 0; i < PreRenderTemplates.Length; i++)
            {
                PreRenderTemplates[i].Render(this, ctx);
            }

            ctx.DrawGeometry(InnerPen.Brush, InnerPen, _ribGeometry);

            if (IsSelected)
            {
                for (int i = 0; i < SelectionTemplates.Length; i++)
                {
                    SelectionTemplates[i].Render(this, ctx);
                }
            }

            if (IsHighlighted && IsHighlightedOver == false)
            {
                HighlighterTemplate?.Render(this, ctx);
            }

            // skipConnections is true when this method draws a neighbour from
            // RenderRibConnections, so the neighbour does not in turn draw its own joins.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodesMode.ModeId) == false && skipConnections == false)
            {
                RenderRibConnections(FromNode, ctx);
                RenderRibConnections(ToNode, ctx);
            }

            for (int i = 0; i < PostRenderTemplates.Length; i++)
            {
                PostRenderTemplates[i].Render(this, ctx);
            }

            if (IsHighlighted && IsHighlightedOver)
            {
                HighlighterTemplate?.Render(this, ctx);
            }

            // Inner nodes and the end discs are shown only for a selected rib, or when the display
            // mode for inner nodes is on.
            if (IsSelected || IoC.Scene.HasDisplayModeEnabled(DisplayRibInnerNodesMode.ModeId))
            {
                for (int i = 0; i < _innerNodes.Count; i++)
                {
                    _innerNodes[i].Render(ctx);
                }

                RenderEndInnerNodes(ctx);
            }

            base.Render(ctx);
        }

        /// <summary>
        /// Draws the rib body and then the indicators, so indicators appear on top.
        /// </summary>
        public override void Render(DrawingContext ctx)
        {
            if (IsVisible == false)
            {
                return;
            }

            RenderInside(ctx);

            base.RenderIndicators(ctx);

            base.Render(ctx);
        }

        /// <summary>
        /// Fills discs with radius Thickness/2 at both ends using the border brush. Nothing is
        /// drawn until RenderBorder has assigned BorderPen.
        /// </summary>
        private void RenderEndInnerNodes(DrawingContext ctx)
        {
            Point left = FromNode.Location;
            Point right = ToNode.Location;
            double radius = Thickness / 2;

            Pen b = BorderPen;

            if (b != null)
            {
                ctx.DrawEllipse(b.Brush, null, left, radius, radius);
                ctx.DrawEllipse(b.Brush, null, right, radius, radius);
            }
        }

        /// <summary>
        /// Keeps the OrderIndex order set in the static constructor, with only the indicators that
        /// report themselves as displayed.
        /// </summary>
        public override IEnumerable<IObjectIndicator> DisplayedIndicators()
        {
            return RibIndicators.Where(i => i.IsDisplayed(this));
        }

        /// <summary>
        /// Indicator offsets are measured from FromNode, which is why the reference-mark vectors
        /// below subtract FromNode.Location.
        /// </summary>
        public override Point IndicatorsRelativeZero()
        {
            return FromNode.Location;
        }

        /// <summary>
        /// Ties the indicator reference mark to a point on the rib. The closest segment is chosen
        /// once, on the first call. After that, each call places the mark at the point
        /// ExtendSegment gives for that segment and _ribSegmentOffset, and stores it as an offset
        /// from FromNode. This keeps the mark on the same segment while the nodes move.
        /// </summary>
        public void CalculateRefMarkLocation()
        {
            Point? refLocation = base.IndicatorsRefMarkLocation();
            if (refLocation != null)
            {
                if (_closetSegmentToRefMarkPoint == null)
                {
                    _closetSegmentToRefMarkPoint = ClosestSegment(refLocation.Value, out _closetSegmentToRefMarkPointLocation);
                }
                RekalcMidPointForChangingProjection();
                if (_closetSegmentToRefMarkPoint != null && _closetSegmentToRefMarkPoint.Rib != null
                                                         && _closetSegmentToRefMarkPoint.Rib.IsVisible)
                {
                    // An offset of 0 is treated as unset and measured again from the stored
                    // closest point.
                    if (_ribSegmentOffset == 0)
                    {
                        _ribSegmentOffset = _closetSegmentToRefMarkPointLocation.DistanceTo(_closetSegmentToRefMarkPoint.FromNode.Location);
                    }
                    Vector vect = _closetSegmentToRefMarkPoint.FromNode.Location.ExtendSegment(_closetSegmentToRefMarkPoint.ToNode.Location, _ribSegmentOffset) - this.FromNode.Location;
                    this.SetIndicatorsRefMarkX(vect.X);
                    this.SetIndicatorsRefMarkY(vect.Y);
                }
            }
        }

        /// <summary>
        /// Recomputes the reference-mark offset from the stored segment and offset alone, without
        /// the visibility test that CalculateRefMarkLocation applies.
        /// </summary>
        public void RekalcMidPointForChangingProjection()
        {
            if (_closetSegmentToRefMarkPoint != null && _closetSegmentToRefMarkPoint.Rib != null)
            {
                if (_ribSegmentOffset == 0)
                {
                    _ribSegmentOffset = _closetSegmentToRefMarkPointLocation.DistanceTo(_closetSegmentToRefMarkPoint.FromNode.Location);
                }
                Vector vect = _closetSegmentToRefMarkPoint.FromNode.Location.ExtendSegment(_closetSegmentToRefMarkPoint.ToNode.Location, _ribSegmentOffset) - this.FromNode.Location;
                this.SetIndicatorsRefMarkX(vect.X);
                this.SetIndicatorsRefMarkY(vect.Y);
            }
        }

        /// <summary>
        /// When the stored segment index is valid, the bottom centre sits at the stored offset
        /// along that segment's direction, clamped to its ToNode. For example, a segment 20 long
        /// with offset 25 gives its ToNode. Otherwise the midpoint of the longest segment is used,
        /// or the origin with angle 0 when there are no segments.
        /// </summary>
        protected override void IndicatorsAutoLocation(out Point indicatorsBottomCenter, out double rotationAngle, out double verticalOffset)
        {
            int indicatorsSegmentIndex = this.IndicatorsSegmentIndex();

            if (indicatorsSegmentIndex >= 0 && indicatorsSegmentIndex < _segments.Count)
            {
                IRibSegment segment = _segments[indicatorsSegmentIndex];
                double segmentLength = segment.Length;

                double indicatorsSegmentOffset = this.IndicatorsSegmentOffset();

                if (indicatorsSegmentOffset <= segmentLength)
                {
                    indicatorsBottomCenter = segment.FromNode.Location + segment.NormalizedDirection() * indicatorsSegmentOffset;
                }
                else
                {
                    indicatorsBottomCenter = segment.ToNode.Location;
                }

                rotationAngle = segment.RotationAngle;
            }
            else
            {
                var longestSegment = LongestSegment();

                if (longestSegment != null)
                {
                    indicatorsBottomCenter = longestSegment.MiddlePoint;
                    rotationAngle = longestSegment.RotationAngle;

                }
                else
                {
                    indicatorsBottomCenter = new Point();
                    rotationAngle = 0;
                }
            }

            // Places indicators just outside the stroke: with Thickness 10, the vertical offset is
            // 7.
            verticalOffset = Thickness / 2 + 2;
        }

        /// <summary>
        /// Snaps the dragged mark to the nearest point on the rib and returns it. It then records
        /// the segment and distance from that segment's FromNode, so later geometry updates keep
        /// the mark there. The offset is stored only when the segment's rib is visible.
        /// </summary>
        public override Point CoerceRefMarMarkLocationWhenMoving(Point refMarkLocation)
        {
            double distance = 0;
            Point refMarkLocationCoerced;
            this.ClosestSegment(refMarkLocation, out refMarkLocationCoerced, out distance);


            _closetSegmentToRefMarkPoint = ClosestSegment(refMarkLocationCoerced, out _closetSegmentToRefMarkPointLocation);
            if (_closetSegmentToRefMarkPoint != null && _closetSegmentToRefMarkPoint.Rib != null && _closetSegmentToRefMarkPoint.Rib.IsVisible)
            {
                _ribSegmentOffset = _closetSegmentToRefMarkPointLocation.DistanceTo(_closetSegmentToRefMarkPoint.FromNode.Location);
            }
            return refMarkLocationCoerced;

        }

        /// <summary>
        /// The comparison is strict, so of equal-length segments the first one wins. Returns null
        /// when there are no segments.
        /// </summary>
        public IRibSegment LongestSegment()
        {
            IRibSegment longestSegment = _segments.FirstOrDefault();
            if (longestSegment == null)
            {
                return null;
            }
            for (int i = 0; i < _segments.Count; i++)
            {
                if (longestSegment != null && _segments[i].Length > longestSegment.Length)
                {
                    longestSegment = _segments[i];
                }
            }
            return longestSegment;
        }

        /// <summary>
        /// At a shared end node, redraws the interior of each neighbouring rib that lies on a lower
        /// layer, or on the same layer at a higher level index. The redraw is clipped to a circle
        /// of radius Thickness around the node, so the neighbour's interior is painted over this
        /// rib's border at the joint.
        /// </summary>
        private void RenderRibConnections(IRibEndNode ribEndNode, DrawingContext ctx)
        {
            ILayer layer = Layer;
            ILayerLevel layerLevel = LayerLevel;

            if (layer == null || layerLevel == null)
            {
                return;
            }

            int index = layer.OrderIndex;
            int order = layerLevel.OrderIndex;

            List<IRib> adjacentRibs = ribEndNode.AdjacentRibs.ToList();
            Guid id = Id;

            // NOTE: Нельзя использовать сравнение объектов
            // Нужно всегда использовать события Id для определения того является ли
            // объект наследником класса

            for (int i = 0; i < adjacentRibs.Count; i++)
            {
                IRib rib = adjacentRibs[i];

                if (rib.Id == id)
                {
                    // Skip current rib.

                    continue;
                }

                ILayer ribLayer = rib.Layer;
                ILayerLevel ribLayerLevel = rib.LayerLevel;

                if (ribLayer == null || ribLayerLevel == null)
                {
                    continue;
                }

                // For example, with this rib on layer 2 level 1, a neighbour on layer 1, or on
                // layer 2 level 3, is redrawn here, while a neighbour on layer 3 is not.
                if ((ribLayer.OrderIndex < index) ||
                    (ribLayer.OrderIndex == index && ribLayerLevel.OrderIndex > order))
                {
                    if (rib.IsVisible)
                    {
                        ctx.PushClip(new EllipseGeometry
                        {
                            Center = ribEndNode.Location,
                            RadiusX = Thickness,
                            RadiusY = Thickness
                        });

                        (rib as Rib).RenderInside(ctx, true);
                        ctx.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Renders the border object first, then the base visual.
        /// </summary>
        public override void Render(bool forceRefresh = false)
        {
            RibBorder.Render(forceRefresh);

            base.Render(forceRefresh);
        }

        #endregion

        /// <summary>
        /// Rebuilds the geometry, then force-renders the rib, both end nodes, every item and every
        /// reference mark.
        /// </summary>
        public void RefreshAll()
        {
            UpdateGeometry();

            Render(true);

            if (FromNode != null)
            {
                FromNode.Render(true);
            }

            if (ToNode != null)
            {
                ToNode.Render(true);
            }

            foreach (IRibItem ribItem in Items)
            {
                ribItem.Render(true);
            }

            foreach (INodeRefMark refMark in NodeRefMarks)
            {
                refMark.Render(true);
            }
        }

        /// <summary>
        /// Does nothing until both end nodes are set. The old geometry is replaced rather than
        /// edited.
        /// </summary>
        public void UpdateGeometry()
        {
            if (FromNode == null || ToNode == null)
            {
                return;
            }

            // While a schema is loading, the reference mark is not recomputed, so stored indicator
            // offsets stay as loaded.
            if (IoC.LoadingSchema == false)
            {
                CalculateRefMarkLocation();
            }

            _ribGeometry = new StreamGeometry();

            using (StreamGeometryContext ctx = _ribGeometry.Open())
            {
                for (int i = 0, count = _segments.Count; i < count; i++)
                {
                    IRibSegment segment = _segments[i];

                    if (i == 0)
                    {
                        // The figure starts at the first segment's FromNode, and is neither filled
                        // nor closed, so a polyline is stroked and its ends get the pen caps.
                        ctx.BeginFigure(segment.FromNode.Location, false, false);
                    }
                    {
                        // Runs for every segment, the first included, adding a stroked,
                        // smooth-joined line to each segment's ToNode.
                        ctx.LineTo(segment.ToNode.Location, true, true);
                    }
                }
            }

            // Items and reference marks are placed relative to segments, so they are re-rendered
            // and relocated after each rebuild.
            foreach (IRibItem ribItem in _items)
            {
                ribItem.Render(false);
            }

            foreach (INodeRefMark refMark in _nodeRefMarks)
            {
                refMark.RecalculateLocation();
                refMark.Render(false);
            }
        }

        /// <summary>
        /// Splits the segment closest to the location, placing the new node at the location itself
        /// rather than at its projection onto the segment. The new segment runs from the old start
        /// to the node and is inserted before the old segment, which now starts at the node.
        /// </summary>
        public IRibInnerNode AddInnerNode(Point location)
        {
            IRibSegment segment = ClosestSegment(location);
            int segmentIndex = Segments.IndexOf(segment);
            var node = new RibInnerNode
            {
                Location = location,
                Rib = this
            };

            var newRibSegment = new RibSegment(this, segment.FromNode, node);

            _segments.Insert(segmentIndex, newRibSegment);
            segment.FromNode = node;
            // The segment at index k runs from inner node k-1 to inner node k. A node placed
            // inside it therefore goes to index k, to the front for the first segment, or to the
            // end for the last.
            if (segment.IsFirst)
            {
                _innerNodes.Insert(0, node);
            }
            else if (segment.IsLast)
            {
                _innerNodes.Add(node);
            }
            else
            {
                _innerNodes.Insert(segmentIndex, node);
            }

            // An item with offset below the new segment's length moves to it unchanged. Other
            // items stay on the old segment with the length subtracted. For example, with a new
            // length of 12, an item at 5 moves and an item at 20 stays at 8. An item at exactly 12
            // stays with offset 0.
            foreach (var ribItem in segment.Items.ToList())
            {
                if (ribItem.RibSegmentOffset < newRibSegment.Length)
                {
                    ribItem.RibSegment = newRibSegment;
                    continue;
                }

                ribItem.RibSegmentOffset -= newRibSegment.Length;
            }

            foreach (var refMark in segment.NodeRefMarks.ToList())
            {
                if (refMark.RibSegmentOffset.CompareTo(newRibSegment.Length) < 0)
                {
                    refMark.RibSegment = newRibSegment;
                    continue;
                }

                refMark.RibSegmentOffset -= newRibSegment.Length;
            }

            UpdateGeometry();

            return node;
        }

        /// <summary>
        /// Merges the two segments that meet at the node. The segment ending at the node is
        /// extended to the next segment's end, and the next segment is removed. A node not in the
        /// list is ignored.
        /// </summary>
        public void RemoveInnerNode(IRibInnerNode ribNode)
        {
            if (ribNode == null)
            {
                throw new ArgumentNullException("ribNode");
            }

            if (_innerNodes.Contains(ribNode) == false)
            {
                return;
            }

            _innerNodes.Remove(ribNode);

            IRibSegment fromSegment = Segments.First(s => s.ToNode == ribNode);
            // The length is read before the ToNode reassignment at the merge below changes it.
            // Items and marks from the removed segment shift by this amount. For example, with a
            // kept segment 15 long, an item at 4 becomes 19.
            double length = fromSegment.ScreenLength();

            IRibSegment toSegment = Segments.First(s => s.FromNode == ribNode);
            _segments.Remove(toSegment);

            fromSegment.ToNode = toSegment.ToNode;

            List<IRibItem> ribItems = toSegment.Items.ToList();

            for (int i = 0; i < ribItems.Count; i++)
            {
                IRibItem item = ribItems[i];

                item.RibSegment = fromSegment;
                item.RibSegmentOffset += length;
            }

            foreach (var refMark in toSegment.NodeRefMarks.ToList())
            {
                refMark.RibSegment = fromSegment;
                refMark.RibSegmentOffset += length;
            }

            UpdateGeometry();

            ribNode.IsSelected = false;
        }

        /// <summary>
        /// Returns the removed node, or null when there are no inner nodes.
        /// </summary>
        public IRibInnerNode RemoveLastInnerNode()
        {
            if (InnerNodes.Count == 0)
            {
                return null;
            }

            IRibInnerNode node = InnerNodes.Last();
            RemoveInnerNode(node);
            return node;
        }

        public IRibInnerNode RemoveFirstInnerNode()
        {
            if (InnerNodes.Count == 0)
            {
                return null;
            }

            IRibInnerNode node = InnerNodes.First();
            RemoveInnerNode(node);
            return node;
        }

        /// <summary>
        /// Full containment tests the whole bounding box, including nodes, indicators and items.
        /// Otherwise only the centre lines of the segments are tested, ignoring thickness.
        /// </summary>
        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            if (isFullyInside == true)
            {
                Rect perimeter = Perimeter();
                return rect.Contains(perimeter);
            }

            return InstersectsWithRectangle(rect);
        }

        private bool InstersectsWithRectangle(Rect rect)
        {
            // http://www.codeguru.com/forum/showthread.php?t=285376
            // https://stackoverflow.com/q/99353

            double rightBound = rect.Right;
            double leftBound = rect.Left;
            double topBound = rect.Top;
            double bottomBound = rect.Bottom;

            // A segment with both ends beyond the same side of the rectangle is skipped.
            // Otherwise, the four corners are classified against the segment's line.
            for (int i = _segments.Count, j = 0; j < i; j++)
            {
                IRibSegment segment = _segments[j];

                Point segFrom = segment.FromNode.Location;
                Point segTo = segment.ToNode.Location;

                double dX1 = segFrom.X;
                double dY1 = segFrom.Y;

                double dX2 = segTo.X;
                double dY2 = segTo.Y;

                if (dX1 > rightBound && dX2 > rightBound)
                {
                    continue;
                }

                if (dX1 < leftBound && dX2 < leftBound)
                {
                    continue;
                }

                if (dY1 > bottomBound && dY2 > bottomBound)
                {
                    continue;
                }

                if (dY1 < topBound && dY2 < topBound)
                {
                    continue;
                }

                // Получить позицию относительно прямой для каждой из четырех точек прямоугольника
                // если все результаты одинаковы, то прямая не пересекает прямоугольник

                bool topLeftPosition = rect.TopLeft.PointIsAboveLine(segFrom, segTo);
                bool topRightPosition = rect.TopRight.PointIsAboveLine(segFrom, segTo);
                bool bottomLeftPosition = rect.BottomLeft.PointIsAboveLine(segFrom, segTo);
                bool bottomRightPosition = rect.BottomRight.PointIsAboveLine(segFrom, segTo);

                if (topLeftPosition && topRightPosition && bottomLeftPosition && bottomRightPosition)
                {
                    continue;
                }

                // True when the corners lie on both sides of the line. For example, the segment
                // (0,5)-(10,5) against the rectangle from x 2 to 4 and y 0 to 10 has corners at y
                // 0 and y 10 on opposite sides.
                if (topLeftPosition || topRightPosition || bottomLeftPosition || bottomRightPosition)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unions the bounding boxes of both end nodes, the inner nodes, the indicators when they
        /// are non-empty, and the items. The extremes start inverted, so the first box sets them.
        /// Inner nodes contribute only the X and Y of their boxes.
        /// </summary>
        public override Rect Perimeter()
        {
            double minLeft = double.MaxValue;
            double maxLeft = double.MinValue;
            double minTop = double.MaxValue;
            double maxTop = double.MinValue;

            if (FromNode != null)
            {
                Rect fromNodePerimeter = FromNode.Perimeter();

                if (fromNodePerimeter.Left < minLeft)
                {
                    minLeft = fromNodePerimeter.Left;
                }

                if (fromNodePerimeter.Right > maxLeft)
                {
                    maxLeft = fromNodePerimeter.Right;
                }

                if (fromNodePerimeter.Top < minTop)
                {
                    minTop = fromNodePerimeter.Top;
                }

                if (fromNodePerimeter.Bottom > maxTop)
                {
                    maxTop = fromNodePerimeter.Bottom;
                }
            }

            if (ToNode != null)
            {
                Rect toNodePerimeter = ToNode.Perimeter();

                if (toNodePerimeter.Left < minLeft)
                {
                    minLeft = toNodePerimeter.Left;
                }

                if (toNodePerimeter.Right > maxLeft)
                {
                    maxLeft = toNodePerimeter.Right;
                }

                if (toNodePerimeter.Top < minTop)
                {
                    minTop = toNodePerimeter.Top;
                }

                if (toNodePerimeter.Bottom > maxTop)
                {
                    maxTop = toNodePerimeter.Bottom;
                }
            }

            {
                int count = _innerNodes.Count;
                for (int i = 0; i < count; i++)
                {
                    Rect innerNodePerimeter = _innerNodes[i].Perimeter();

                    if (innerNodePerimeter.X < minLeft)
                    {
                        minLeft = innerNodePerimeter.X;
                    }

                    if (innerNodePerimeter.X > maxLeft)
                    {
                        maxLeft = innerNodePerimeter.X;
                    }

                    if (innerNodePerimeter.Y < minTop)
                    {
                        minTop = innerNodePerimeter.Y;
                    }

                    if (innerNodePerimeter.Y > maxTop)
                    {
                        maxTop = innerNodePerimeter.Y;
                    }
                }
            }

            var indicatorsPerimeter = base.Perimeter();

            if (indicatorsPerimeter.Width > 0 || indicatorsPerimeter.Height > 0)
            {
                if (indicatorsPerimeter.Left < minLeft)
                {
                    minLeft = indicatorsPerimeter.Left;
                }

                if (indicatorsPerimeter.Right > maxLeft)
                {
                    maxLeft = indicatorsPerimeter.Right;
                }

                if (indicatorsPerimeter.Top < minTop)
                {
                    minTop = indicatorsPerimeter.Top;
                }

                if (indicatorsPerimeter.Bottom > maxTop)
                {
                    maxTop = indicatorsPerimeter.Bottom;
                }
            }

            {
                List<IRibItem> ribItems = Items.ToList();

                int count = ribItems.Count;
                for (int i = 0; i < count; i++)
                {
                    Rect itemPerimeter = ribItems[i].Perimeter();

                    if (itemPerimeter.Left < minLeft)
                    {
                        minLeft = itemPerimeter.Left;
                    }

                    if (itemPerimeter.Right > maxLeft)
                    {
                        maxLeft = itemPerimeter.Right;
                    }

                    if (itemPerimeter.Top < minTop)
                    {
                        minTop = itemPerimeter.Top;
                    }

                    if (itemPerimeter.Bottom > maxTop)
                    {
                        maxTop = itemPerimeter.Bottom;
                    }
                }
            }

            // When the result has no positive width or height, an empty Rect is returned.
            if (maxLeft - minLeft > 0 && maxTop - minTop > 0)
            {
                return new Rect(minLeft, minTop, maxLeft - minLeft, maxTop - minTop);
            }

            return new Rect();
        }

        /// <summary>
        /// Sum of the segments' screen lengths. Zero with no segments.
        /// </summary>
        public double ScreenLength()
        {
            int count = _segments.Count;
            double result = 0;
            for (int i = 0; i < count; i++)
            {
                result += _segments[i].ScreenLength();
            }

            return result;
        }

        public double SchemaLength()
        {
            return _segments.Sum(s => s.SchemaLength());
        }

        /// <summary>
        /// A user-defined length overrides the length computed from the schema.
        /// </summary>
        public double RealLength()
        {
            if (LengthIsUserDefined)
            {
                return UserDefinedLength;
            }

            return SchemaLength();
        }

        /// <summary>
        /// The parsed flag is cached in the property bag through this[...]. On a miss, it is parsed
        /// from the custom field with bool.Parse, which throws on text other than true or false,
        /// and false is used when the field is absent.
        /// </summary>
        public bool LengthIsUserDefined
        {
            get
            {
                var result = this["Airflow.RibLengthIsUserDefined"] as bool?;
                if (result != null)
                {
                    return result.Value;
                }

                result = false;

                if (this.CustomFields.HasField("Airflow.RibLengthIsUserDefined"))
                {
                    result = bool.Parse(this.CustomFields["Airflow.RibLengthIsUserDefined"]);
                }

                this["Airflow.RibLengthIsUserDefined"] = result;
                return result.Value;
            }
            set
            {
                CustomFields["Airflow.RibLengthIsUserDefined"] = value.ToString();
                this["Airflow.RibLengthIsUserDefined"] = value;
            }
        }

        /// <summary>
        /// When the field is absent, the getter stores the current SchemaLength, so the value is
        /// fixed from the first read onward.
        /// </summary>
        public double UserDefinedLength
        {
            get
            {
                if (CustomFields.HasField("Airflow.UserDefinedRibLength"))
                {
                    return double.Parse(CustomFields["Airflow.UserDefinedRibLength"], CultureInfo.InvariantCulture);
                }

                return UserDefinedLength = SchemaLength();
            }
            set
            {
                CustomFields["Airflow.UserDefinedRibLength"] = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns an empty string when the rib has no segments. The azimuth in radians is
        /// converted to whole degrees, so π/2 shows as 90. Both lengths use the unit of
        /// RibLengthQuantity, and format slot {3} is the unit text and {4} the segment dip.
        /// </summary>
        public override string InfoString(Point mouseLocation)
        {
            var closestRibSegment = ClosestSegment(mouseLocation);
            if (closestRibSegment == null)
            {
                return string.Empty;
            }

            double angle = Math.Round((closestRibSegment.Azimuth() / Math.PI) * 180, 0);

            string ribLengthStr = IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, RealLength(), true, false);
            string ribSegmentLengthStr = IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, closestRibSegment.RealLength(), true, false);

            return string.Format(IoC.LanguageIsEnglish ? "Total Length - {0} {3}, Segment Length - {1} {3}, Azimuth Angle - {2}°, Slope Angle - {4}°"
                                                       : "Длина выработки - {0} {3}, длина сегмента - {1} {3}, азимут - {2}°, уклон - {4}°", ribLengthStr, ribSegmentLengthStr, angle, IoC.UnitStr(RibLengthQuantity.IdValue), closestRibSegment.Dip);
        }

        /// <summary>
        /// Always grows by one step, rebuilds the geometry and redraws items and reference marks.
        /// It always returns true.
        /// </summary>
        public override bool Enlarge()
        {
            Thickness += ThicknessChangeStep;

            UpdateGeometry();
            Render();

            foreach (IRibItem ribItem in Items)
            {
                ribItem.Render();
            }

            foreach (INodeRefMark refMark in NodeRefMarks)
            {
                refMark.Render();
            }

            return true;
        }

        /// <summary>
        /// Refuses a step that would leave the inner pen, Thickness minus twice BorderThickness,
        /// below zero. For example, with BorderThickness 1, a thickness that would become 1.9 is
        /// left unchanged and false is returned.
        /// </summary>
        public override bool Reduce()
        {
            if (Thickness - ThicknessChangeStep >= 2 * BorderThickness)
            {
                Thickness -= ThicknessChangeStep;
            }
            else
            {
                return false;
            }

            UpdateGeometry();
            Render();

            foreach (IRibItem ribItem in Items)
            {
                ribItem.Render();
            }

            foreach (INodeRefMark refMark in NodeRefMarks)
            {
                refMark.Render();
            }

            return true;
        }

        /// <summary>
        /// Falls back to the end node texts, as "from - to", when Name is empty.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }

            string from = FromNode.ToString();
            string to = ToNode.ToString();
            return $"{from} - {to}";
        }

        public string ToolTipInfo { get; set; }

        #region Date property

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        #endregion Date property

        #region ICloneable

        /// <summary>
        /// Differs from CopyInternal: it keeps the rib Id, always copies end-node elevations and
        /// ids, and copies every item without the CanAdd check. Each item's Copy runs through the
        /// application dispatcher's Invoke.
        /// </summary>
        public object Clone()
        {
            var result = new Rib
            {
                FromNode = (RibEndNode)FromNode.Copy(),
                ToNode = (RibEndNode)ToNode.Copy(),
                Thickness = Thickness,
                IsReversed = IsReversed,
                StartDate = StartDate,
                EndDate = EndDate,
                CustomFields = CustomFields.Copy()
            };
            result.SetLayerLevel(this.LayerLevel);

            result.FromNode.Elevation = FromNode.Elevation;
            result.ToNode.Elevation = ToNode.Elevation;

            result.FromNode.Id = FromNode.Id;
            result.ToNode.Id = ToNode.Id;

            if (FromNode.LayerLevel != null)
            {
                ((ITopLayerLevelObject)result.FromNode).SetLayerLevel(FromNode.LayerLevel);
            }

            if (ToNode.LayerLevel != null)
            {
                ((ITopLayerLevelObject)result.ToNode).SetLayerLevel(ToNode.LayerLevel);
            }

            foreach (IRibInnerNode node in InnerNodes)
            {
                var newNode = new RibInnerNode
                {
                    Location = node.Location
                };

                result.AddInnerNodeAfterLastSegment(newNode);
            }

            foreach (IRibItem ribItem in Items)
            {
                IRibItem copy = null;

                if (Application.Current.Dispatcher != null)
                {
                    copy = Application.Current.Dispatcher.Invoke(() => (IRibItem)ribItem.Copy());
                }

                result.Segments[ribItem.RibSegment.Index].AddItem(copy, addToLayerLevel: false);
            }

            result.Id = Id;

            return result;
        }

        #endregion ICloneable

        /// <summary>
        /// Changes no data here. It rebuilds the geometry and redraws the rib and both end nodes.
        /// </summary>
        public void Reverse()
        {
            UpdateGeometry();
            Render();
            FromNode.Render();
            ToNode.Render();
        }

        /// <summary>
        /// Collects the neighbours at FromNode and then at ToNode, excluding this rib and
        /// duplicates by Id. A rib joined at both ends appears once.
        /// </summary>
        public IEnumerable<IRib> ConnectedRibs()
        {
            var connectedRibs = new List<IRib>();

            foreach (IRib combinedRib in FromNode.AdjacentRibs)
            {
                if (combinedRib.Id != Id)
                {
                    if (connectedRibs.All(r => r.Id != combinedRib.Id))
                    {
                        connectedRibs.Add(combinedRib);
                    }
                }
            }

            foreach (IRib combinedRib in ToNode.AdjacentRibs)
            {
                if (combinedRib.Id != Id)
                {
                    if (connectedRibs.All(r => r.Id != combinedRib.Id))
                    {
                        connectedRibs.Add(combinedRib);
                    }
                }
            }

            return connectedRibs;
        }

        #region ISearchableItem

        /// <summary>
        /// For example, Name "A" and Number "5" give "A (# 5)" in English, Number alone gives "#
        /// 5", and Name alone gives "A".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(Number))
                {
                    return Name;
                }

                string numberSign = IoC.LanguageIsEnglish ? "# " : "№ ";

                if (string.IsNullOrEmpty(Name))
                {
                    return numberSign + Number;
                }

                return string.Format("{0} (" + numberSign + "{1})", Name, Number);
            }
        }

        /// <summary>
        /// Creates a new image source on each access.
        /// </summary>
        public ImageSource Icon => UIHelpers.CreateImageSource("/Resources/Images/rib_16.png", UriKind.RelativeOrAbsolute);

        public Point SearchableLocation()
        {
            return FromNode.Location;
        }

        public double SearchResultPriority => 1.0;

        /// <summary>
        /// Joins name and number with a newline when both are set. Otherwise it returns whichever
        /// one is set.
        /// </summary>
        public string SearchableText()
        {
            if (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Number))
            {
                return Name + "\n" + Number;
            }
            return Name + Number;
        }

        #endregion ISearchableItem

        #region Internal

        public HighlightModes AuraColor { get; set; }

        /// <summary>
        /// True only when the stored text is exactly "True", which is what bool.ToString writes for
        /// true. A missing field reads as false.
        /// </summary>
        public bool DeadEndRibNeededHighlight
        {
            get
            {
                return CustomFields["DeadEndRibNeededHighlight"] == "True";
            }
            set
            {
                CustomFields["DeadEndRibNeededHighlight"] = value.ToString();
            }
        }

        public bool IsDestroyed
        {
            get
            {
                return CustomFields["IsDestroyed"] == "True";
            }
            set
            {
                CustomFields["IsDestroyed"] = value.ToString();
            }
        }

        /// <summary>
        /// Persisted under the "HasForcedBlackBorder" custom field, with the same "True" test.
        /// </summary>
        public bool IgnoresColorTemplates
        {
            get
            {
                return CustomFields["HasForcedBlackBorder"] == "True";
            }
            set
            {
                CustomFields["HasForcedBlackBorder"] = value.ToString();
            }
        }

        /// <summary>
        /// Held only in memory, not written to CustomFields.
        /// </summary>
        public bool IgnoresColorLayer { get; set; }

        public bool IsVertical
        {
            get
            {
                return CustomFields["IsVertical"] == "True";
            }
            set
            {
                CustomFields["IsVertical"] = value.ToString();
            }
        }

        /// <summary>
        /// Persisted under the "IsPlannedToBuild" custom field.
        /// </summary>
        public bool HasDottedBorder
        {
            get
            {
                return CustomFields["IsPlannedToBuild"] == "True";
            }
            set
            {
                CustomFields["IsPlannedToBuild"] = value.ToString();
            }
        }

        #endregion Internal

        #region ADD

        /// <summary>
        /// Adding an item already present does nothing.
        /// </summary>
        internal void AddRibItem(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            if (_items.Contains(ribItem) == false)
            {
                _items.Add(ribItem);
            }
        }

        internal void RemoveRibItem(IRibItem ribItem)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            if (_items.Contains(ribItem))
            {
                _items.Remove(ribItem);
            }
        }

        /// <summary>
        /// Adding a mark already present does nothing.
        /// </summary>
        internal void AddNodeRefMark(INodeRefMark refMark)
        {
            if (refMark == null)
            {
                throw new ArgumentNullException("refMark");
            }

            if (_nodeRefMarks.Contains(refMark) == false)
            {
                _nodeRefMarks.Add(refMark);
            }
        }

        internal void RemoveNodeRefMark(INodeRefMark refMark)
        {
            if (refMark == null)
            {
                throw new ArgumentNullException("refMark");
            }

            if (_nodeRefMarks.Contains(refMark))
            {
                _nodeRefMarks.Remove(refMark);
            }
        }

        #endregion ADD

        #region Tests

        /// <summary>
        /// Lists segment lines first, then the two end points, then the inner node points in chain
        /// order.
        /// </summary>
        public override SceneVisualInfo[] VisualDescription()
        {
            var result = new List<SceneVisualInfo>();

            {
                int count = _segments.Count;

                for (int i = 0; i < count; i++)
                {
                    IRibSegment segment = _segments[i];

                    result.Add(new SceneSegment(segment.FromNode.Location, segment.ToNode.Location));
                }
            }

            result.Add(new ScenePoint(FromNode.Location));
            result.Add(new ScenePoint(ToNode.Location));

            {
                int count = _innerNodes.Count;

                for (int i = 0; i < count; i++)
                {
                    IRibInnerNode node = _innerNodes[i];

                    result.Add(new ScenePoint(node.Location));
                }
            }

            return result.ToArray();
        }

        public double NorthEastLength()
        {
            return Segments.Sum(s => s.NorthEastLength());
        }

        /// <summary>
        /// Moves every node to the plan point of the leveling node, or of the lower end when none
        /// is given, with FromNode winning ties. Each node keeps its elevation, so the rib becomes
        /// vertical in plan. FromNode plus each segment's ToNode covers every node once.
        /// </summary>
        public void AlignVertically(IRibEndNode levelingEndNode)
        {
            IGeolocationService geo = IoC.Geolocation;

            IRibEndNode nodeWalk = levelingEndNode ?? (FromNode.Elevation.CompareTo(ToNode.Elevation) <= 0 ? FromNode : ToNode);
            Point ne = geo.NorthEast(nodeWalk.Location, nodeWalk.Elevation);

            FromNode.Location = geo.ScreenXY(ne, FromNode.Elevation);

            foreach (IRibSegment segment in _segments)
            {
                segment.ToNode.Location = geo.ScreenXY(ne, segment.ToNode.Elevation);
            }

            UpdateGeometry();
        }

        /// <summary>
        /// Spreads elevations over the inner nodes while keeping each node's plan position.
        /// Elevation is changed first, and the screen location is then recomputed from the plan
        /// point saved beforehand.
        /// </summary>
        public void AlignElevations()
        {
            // Special case with segmented rib with no inner nodes
            if (_innerNodes.Count == 0)
            {
                return;
            }

            IGeolocationService geo = IoC.Geolocation;

            double fromElevation = FromNode.Elevation;
            Point fromNE = geo.NorthEast(FromNode.Location, fromElevation);

            double toElevation = ToNode.Elevation;

            // Special case with uncorrect shema when node elevation cannot be changed because
            // NE of the first and the last ribs points are different
            if (geo.NorthEast(ToNode.Location, toElevation).DistanceTo(fromNE) > Epsilon)
            {
                // The ends differ in plan, so elevations are interpolated by plan length. For
                // example, with segment plan lengths 30 and 70 and ends at 0 and 10, the inner
                // node gets 3. The last segment is skipped because its ToNode is the rib's ToNode.
                double northEastLength = _segments.Sum(s => s.NorthEastLength());
                double deltaElevation = toElevation - fromElevation;

                for (int i = 0; i < _segments.Count - 1; i++)
                {
                    IRibSegment segment = _segments[i];

                    // The plan point is taken before the elevation changes, since NorthEast
                    // depends on elevation.
                    Point toNE = geo.NorthEast(segment.ToNode.Location, segment.ToNode.Elevation);
                    double segmentNELength = segment.NorthEastLength();

                    if (segmentNELength > Epsilon)
                    {
                        double delta = deltaElevation * segmentNELength / northEastLength;
                        segment.ToNode.Elevation = segment.FromNode.Elevation + delta;
                    }
                    else
                    {
                        segment.ToNode.Elevation = segment.FromNode.Elevation;
                    }

                    segment.ToNode.Location = geo.ScreenXY(toNE, segment.ToNode.Elevation);
                }
            }
            else
            {
                // The ends share a plan point, so elevations are spaced evenly. For example, two
                // inner nodes between 0 and 9 get 3 and 6.
                double stepDeltaV = (toElevation - fromElevation) / (_innerNodes.Count + 1);

                for (int i = 0; i < _innerNodes.Count; i++)
                {
                    IRibInnerNode node = _innerNodes[i];

                    Point innerNodeNE = geo.NorthEast(node.Location, node.Elevation);
                    node.Elevation = fromElevation + (stepDeltaV * (i + 1));
                    node.Location = geo.ScreenXY(innerNodeNE, node.Elevation);
                }
            }

            UpdateGeometry();
        }

        public override double ZOrderIndex => 1;

        #endregion Tests

        /// <summary>
        /// Dropping the caches makes Q and BorderThickness read their custom fields again on the
        /// next get.
        /// </summary>
        public override void ClearAttachedProperties()
        {
            base.ClearAttachedProperties();
            _q = null;
            _borderThickness = null;
        }

    }
}
