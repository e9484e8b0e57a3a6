/*
 * Models one stretch of a rib between two nodes. It holds the rib items and node reference marks
 * placed on it and mirrors adds and removes into the parent rib, and for items optionally into its
 * layer level. It also computes length, dip, rotation, azimuth and closest point from its end
 * nodes. Lengths come in three scales: screen distance between node locations, schema distance
 * from the geolocation service when one is registered, and real length apportioned from the rib's
 * real length. A string-keyed property bag lets other code attach arbitrary values to the segment.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Represents a segment (from one node to another) of the given rib in common case.
    /// </summary>
    public class RibSegment : IRibSegment, IPropertyBag
    {
        private IRibNode _fromNode;
        private IRibNode _toNode;

        /// <summary>
        /// Both lists are exposed directly through Items and NodeRefMarks; changing them there
        /// skips the back-reference and rib bookkeeping done by the Add and Remove methods.
        /// </summary>
        private readonly List<IRibItem> _items = new List<IRibItem>();
        private readonly List<INodeRefMark> _nodeRefMarks = new List<INodeRefMark>();
        private readonly Dictionary<string, object> _attachedProperties = new Dictionary<string, object>();

        /// <summary>
        /// All three arguments are required; together with the node setters that ignore null, this
        /// keeps both end nodes non-null for the segment's lifetime.
        /// </summary>
        public RibSegment(IRib rib, IRibNode fromNode, IRibNode toNode)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (fromNode == null)
            {
                throw new ArgumentNullException(nameof(fromNode));
            }

            if (toNode == null)
            {
                throw new ArgumentNullException(nameof(toNode));
            }

            Rib = rib;
            FromNode = fromNode;
            ToNode = toNode;
        }

        public IRib Rib { get; private set; }

        public IList<IRibItem> Items
        {
            get { return _items; }
        }

        public IList<INodeRefMark> NodeRefMarks
        {
            get { return _nodeRefMarks; }
        }

        public void AddItem(IRibItem ribItem, bool addToLayerLevel = true)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // Adding an item already on this segment is a no-op, so the rib and layer are not
            // updated twice.
            if (_items.Contains(ribItem))
            {
                return;
            }

            _items.Add(ribItem);
            ribItem.RibSegment = this;

            // Registration on the rib goes through the concrete Rib class, so Rib must be a Rib
            // instance here. Passing addToLayerLevel false keeps the item off the layer's visual
            // objects.
            if (Rib != null)
            {
                ((Rib)Rib)?.AddRibItem(ribItem);

                if (addToLayerLevel && Rib.LayerLevel != null)
                {
                    Rib.LayerLevel.AddVisualObject(ribItem);
                }
            }
        }

        public void RemoveItem(IRibItem ribItem, bool removeFromLayerLevel = true)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException(nameof(ribItem));
            }

            // Removing an item that is not on this segment does nothing.
            if (!_items.Contains(ribItem))
            {
                return;
            }

            _items.Remove(ribItem);

            if (Rib != null)
            {
                ((Rib)Rib)?.RemoveRibItem(ribItem);

                if (removeFromLayerLevel && Rib.LayerLevel != null)
                {
                    Rib.LayerLevel.RemoveVisualObject(ribItem);
                }
            }
        }

        public void AddNodeRefMark(INodeRefMark refMark)
        {
            if (refMark == null)
            {
                throw new ArgumentNullException(nameof(refMark));
            }

            if (_nodeRefMarks.Contains(refMark))
            {
                return;
            }

            _nodeRefMarks.Add(refMark);
            // Unlike items, marks are only registered on the rib, with no layer-level step.
            refMark.RibSegment = this;

            ((Rib)Rib)?.AddNodeRefMark(refMark);
        }

        public void RemoveNodeRefMark(INodeRefMark refMark)
        {
            if (refMark == null)
            {
                throw new ArgumentNullException(nameof(refMark));
            }

            if (!_nodeRefMarks.Contains(refMark))
            {
                return;
            }

            _nodeRefMarks.Remove(refMark);

            ((Rib)Rib)?.RemoveNodeRefMark(refMark);
        }

        /// <summary>
        /// Gets the index of the current segment (for a rib).
        /// </summary>
        /// <returns>The index of the current segment (for a rib).</returns>
        public int Index
        {
            get
            {
                // Returns -1 when the rib's segment list does not contain this segment.
                return Rib.Segments.IndexOf(this);
            }
        }

        /// <summary>
        /// Indicates whether the current segment is the first segment of a rib or not.
        /// </summary>
        public bool IsFirst
        {
            get
            {
                // Reference comparison: the segment is first when it starts at the rib's own start
                // node.
                return FromNode == Rib.FromNode;
            }
        }

        /// <summary>
        /// Indicates whether the current segment is the last segment of a rib or not.
        /// </summary>
        public bool IsLast
        {
            get
            {
                return ToNode == Rib.ToNode;
            }
        }

        /// <summary>
        /// Determines whether the current segment has rupture.
        /// </summary>
        public bool IsRuptured
        {
            get
            {
                // Ruptured if any item has a template with the rupture property enabled; a segment
                // with no items is not ruptured.
                return Items.Any(el => el.Template.HasPropertyEnabled(RibItemTemplateBase.IsRibRuptureProperty));
            }
        }

        public double Thickness
        {
            get
            {
                // Thickness belongs to the rib, so setting it on one segment changes it for every
                // segment of that rib.
                return Rib.Thickness;
            }

            set
            {
                Rib.Thickness = value;
            }
        }

        public IRibNode FromNode
        {
            get
            {
                return _fromNode;
            }

            set
            {
                // Null assignments are ignored and leave the previous node in place.
                if (value == null)
                {
                    return;
                }

                _fromNode = value;
            }
        }

        public IRibNode ToNode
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

                _toNode = value;
            }
        }

        /// <summary>
        /// Gets the next segment of the current rib.
        /// </summary>
        /// <returns>The next segment of the current rib.</returns>
        public IRibSegment NextSegment()
        {
            // The neighbour is found by this segment's position in Rib.Segments; the end check
            // relies on IsLast matching the rib's end node.
            if (IsLast)
            {
                return null;
            }

            return Rib.Segments[Index + 1];
        }

        /// <summary>
        /// Gets the previous segment of the current rib.
        /// </summary>
        /// <returns>The previous segment of the current rib.</returns>
        public IRibSegment PreviousSegment()
        {
            if (IsFirst)
            {
                return null;
            }

            return Rib.Segments[Index - 1];
        }

        /// <summary>
        /// Gets the middle of the current segment.
        /// </summary>
        public Point MiddlePoint
        {
            get
            {
                if (FromNode == null || ToNode == null)
                {
                    return new Point();
                }

                // Average of the node coordinates; for example, (0,0) and (10,4) give (5,2).
                return new Point((FromNode.Location.X + ToNode.Location.X) / 2, (FromNode.Location.Y + ToNode.Location.Y) / 2);
            }
        }

        /// <summary>
        /// Gets segment length.
        /// </summary>
        public double Length
        {
            get
            {
                if (FromNode == null || ToNode == null)
                {
                    return 0;
                }

                return FromNode.Location.DistanceTo(ToNode.Location);
            }
        }

        public double Dip
        {
            get
            {
                // Example: a rise of 50 over a schema length of 100 gives asin(0.5) = 30 degrees.
                // A near-zero length gives 0, and a rise larger than the length is clamped to 90
                // or -90 instead of passing a ratio outside Math.Asin's domain.
                double dh = ToNode.Elevation - FromNode.Elevation;
                double schemaLength = SchemaLength();

                if (schemaLength < float.Epsilon)
                {
                    return 0;
                }

                if (dh > schemaLength)
                {
                    return 90;
                }

                if (-dh > schemaLength)
                {
                    return -90;
                }

                return Math.Round(Math.Asin(dh / schemaLength).FromRadiansToDegrees(), 0);
            }
        }

        public double RotationAngle
        {
            get
            {
                // Vector.AngleBetween(direction, x-axis) is negated to give the angle from the
                // x-axis to the direction, then shifted by -90. A direction of (0,1) gives 90 - 90
                // = 0, and (1,0) gives -90. Coincident nodes normalize to a NaN vector.
                var direction = Point.Subtract(ToNode.Location, FromNode.Location);
                direction.Normalize();

                return Vector.AngleBetween(direction, new Vector(1, 0)) * -1 - 90;
            }
        }

        public override string ToString()
        {
            // Formats as "from ==> to" using each node's own ToString.
            return FromNode?.ToString() + " ==> " + ToNode?.ToString();
        }

        public Vector NormalizedDirection()
        {
            Vector direction = new Vector(ToNode.Location.X - FromNode.Location.X, ToNode.Location.Y - FromNode.Location.Y);
            direction.Normalize();

            return direction;
        }

        /// <summary>
        /// Azimuth of segment (degrees)
        /// </summary>
        /// <returns>the azimuth of segment calculated by the geolocation service</returns>
        public double Azimuth()
        {
            if (IoC.Geolocation == null)
            {
                return 0;
            }

            // Returns 0 when no geolocation service is registered; otherwise elevations are passed
            // along with the locations.
            return IoC.Geolocation.Azimuth(FromNode.Location, FromNode.Elevation, ToNode.Location, ToNode.Elevation);
        }

        /// <summary>
        /// Projects the location onto the segment. u is measured from ToNode (0) towards FromNode
        /// (1), and values outside that range return the nearer end node. Example: from (0,0), to
        /// (10,0) and location (3,5) give v1 = (-7,5), v2 = (-10,0) and u = 70/100 = 0.7, so the
        /// result is (3,0). Coincident nodes divide by zero and yield a NaN point.
        /// </summary>
        public Point ClosestPoint(Point location)
        {
            double x = location.X;
            double y = location.Y;

            double xo1 = FromNode.Location.X;
            double yo1 = FromNode.Location.Y;

            double xo2 = ToNode.Location.X;
            double yo2 = ToNode.Location.Y;

            Vector v1 = new Vector(x - xo2, y - yo2);
            Vector v2 = new Vector(xo1 - xo2, yo1 - yo2);

            double u = (v1.X * v2.X + v1.Y * v2.Y) / (v2.X * v2.X + v2.Y * v2.Y);
            if (u < 0)
            {
                return ToNode.Location;
            }

            if (u > 1)
            {
                return FromNode.Location;
            }

            return new Point(xo1 * u + xo2 * (1 - u), yo1 * u + yo2 * (1 - u));
        }

        /// <summary>
        /// Plain Euclidean distance between the two node locations, ignoring elevation and
        /// geolocation.
        /// </summary>
        public double ScreenLength()
        {
            Point p1 = FromNode.Location;
            Vector v = ToNode.Location - p1;

            double len = v.Length;

            return len;
        }

        public double SchemaLength()
        {
            // Without a geolocation service, the schema length falls back to the screen length.
            if (IoC.Geolocation == null)
            {
                return ScreenLength();
            }

            return IoC.Geolocation.Distance(FromNode.Location, FromNode.Elevation, ToNode.Location, ToNode.Elevation);
        }

        /// <summary>
        /// Shares out the rib's real length in proportion to schema length. For example, rib real
        /// length 300, rib schema length 150 and segment schema length 50 give 300 × 50 / 150 =
        /// 100. No rib, or a zero rib schema length, gives 0.
        /// </summary>
        public double RealLength()
        {
            IRib rib = Rib;
            if (rib == null)
            {
                return 0;
            }

            double dist = rib.RealLength();
            double len = rib.SchemaLength();

            if (len == 0)
            {
                return 0;
            }

            double schemaLen = SchemaLength();

            return (dist * schemaLen) / len;
        }

        /// <summary>
        /// Unlike Azimuth and SchemaLength, this requires a registered geolocation service.
        /// </summary>
        public double NorthEastLength()
        {
            Point fromPoint = IoC.Geolocation.NorthEast(FromNode.Location, FromNode.Elevation);
            Point toPoint = IoC.Geolocation.NorthEast(ToNode.Location, ToNode.Elevation);

            return fromPoint.DistanceTo(toPoint);
        }

        public void SetAttachedProperty(string propertyName, object propertyValue)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            // Adds a new key or overwrites an existing one; null values are stored as given.
            if (!_attachedProperties.ContainsKey(propertyName))
            {
                _attachedProperties.Add(propertyName, propertyValue);
            }

            _attachedProperties[propertyName] = propertyValue;
        }

        public object AttachedProperty(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            // A missing key and a stored null both return null; HasAttachedProperty tells them
            // apart.
            if (!_attachedProperties.ContainsKey(propertyName))
            {
                return null;
            }

            return _attachedProperties[propertyName];
        }

        public bool HasAttachedProperty(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            return _attachedProperties.ContainsKey(propertyName);
        }

        public void RemoveAttachedProperty(string propertyName)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }

            // Removing an absent key is a no-op.
            if (_attachedProperties.ContainsKey(propertyName))
            {
                _attachedProperties.Remove(propertyName);
            }
        }

        public void ClearAttachedProperties()
        {
            _attachedProperties.Clear();
        }

        /// <summary>
        /// Indexer over the attached properties, with the same null-name and missing-key rules.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                return AttachedProperty(propertyName);
            }

            set
            {
                SetAttachedProperty(propertyName, value);
            }
        }
    }
}
