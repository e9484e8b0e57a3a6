/*
 * Implements a reference mark tied to a node, drawn as a small circle with a line back to the
 * node. When the node reports IsPosition, the mark's location is derived from its rib segment and
 * an offset along it; this value is cached and recomputed when the offset changes. For other nodes
 * the stored location is used. Setting RibSegment keeps the segment's own mark list in step, and
 * selection changes are mirrored into the node's LastSelectedRefMarks array.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.WelmeRen.Core
{
	public class NodeRefMark: VisualObject, INodeRefMark
	{
		/// <summary>
		/// For a node with this item code, the reference line attaches to the nearer bottom corner
		/// of the template perimeter instead of the node location.
		/// </summary>
		private const int FanItemCode = 1004;

		private INode _node;
		private IRibSegment _ribSegment;
		private ILayerLevel _layerLevel;
		private Point _location;
		/// <summary>
		/// Cache of the rib-derived location; null means it is not computed yet or there is no
		/// segment.
		/// </summary>
		private Point? _calculatedLocation;
		private double _ribSegmentOffset;

		/// <summary>
		/// Used as the circle radius and as half the side of the 12 by 12 square used for bounds
		/// and hit tests.
		/// </summary>
		public const int RefMarkRadius = 6;

		public ILayerLevel LayerLevel => _layerLevel;

		public ILayer Layer => LayerLevel?.Layer;

		public override double ZOrderIndex => 3;

		public NodeRefMark(INode node)
		{
			_node = node ?? throw new ArgumentNullException(nameof(node));
			Id = Guid.NewGuid();
		}

		public Point Location
		{
			// For position nodes the setter's value is ignored and the point is computed on first
			// read; with no segment it reads as (0,0).
			get
			{
				if (_node.IsPosition() is false)
				{
					return _location;
				}

				if (_calculatedLocation.HasValue is false)
				{
					RecalculateLocation();
				}

				return _calculatedLocation.GetValueOrDefault();
			}
			set
			{
				_location = value;
			}
		}

		public double Elevation { get; set; }

		public IRib Rib => RibSegment?.Rib;

		public IRibSegment RibSegment
		{
			get =>
				_ribSegment;
			// Detaching from the old segment before attaching to the new one keeps the mark on at
			// most one segment. Reassigning the same segment returns early, so it is not added
			// twice.
			set
			{
				if (_ribSegment == value)
				{
					return;
				}
				_ribSegment?.RemoveNodeRefMark(this);
				_ribSegment = value;
				_ribSegment?.AddNodeRefMark(this);
			}
		}

		public double RibSegmentOffset
		{
			get =>
				_ribSegmentOffset;
			set
			{
				_ribSegmentOffset = value;
				RecalculateLocation();
			}
		}

		/// <summary>
		/// The offset is expressed as a fraction of the segment's screen length, capped at 1: an
		/// offset of 30 on a length of 120 gives 0.25. The setter clamps to 0..1 first, so 1.5
		/// stores the full length. Both the getter and the setter need RibSegment set.
		/// </summary>
		public double RibSegmentRelativeOffset
		{
			get =>
				Math.Min(RibSegmentOffset / RibSegment.ScreenLength(), 1);
			set
			{
				value = Math.Max(0, Math.Min(value, 1));
				RibSegmentOffset = RibSegment.ScreenLength() * value;
			}
		}

		public override bool IsVisible
		{
			// A position node's mark shows only while it is on a segment whose rib is visible.
			// Marks of other nodes follow the base visibility alone.
			get
			{
				if (base.IsVisible == false)
				{
					return false;
				}

				if (_node == null)
				{
					return false;
				}

				if (_node.IsPosition() is false)
				{
					return true;
				}

				return RibSegment != null && Rib.IsVisible;
			}
		}

		public bool IsElevationInitialized { get; set; }

		public INode Node
		{ 
			get =>
				_node;
			set =>
				_node = value;
		}

		public Pen RefLinePen
			=> RenderCache.Pen(RenderCache.SolidColorBrush(_node.Template.RefLinesColor), _node.RefMarkLineThickness,
				_node.Template.RefLinesDashStyle, PenLineCap.Round, PenLineCap.Round);

		public override bool IsInside(Rect rect, bool isFullyInside = false)
		{
			var p = Location;
			var rc = new Rect(p.X - RefMarkRadius, p.Y - RefMarkRadius, 2 * RefMarkRadius, 2 * RefMarkRadius);
			if (isFullyInside)
			{
				return rect.Contains(rc);
			}
			return rect.IntersectsWith(rc);
		}

		/// <summary>
		/// The layer's elevation is copied only while IsElevationInitialized is false, so an
		/// elevation marked as initialized survives a layer change.
		/// </summary>
		public void SetLayerLevel(ILayerLevel layerLevel)
		{
			if (layerLevel is null)
			{
				throw new ArgumentNullException(nameof(layerLevel));
			}

			_layerLevel = layerLevel;
			if (IsElevationInitialized == false)
			{
				Elevation = _layerLevel.Layer.Elevation;
			}
		}

		public override Rect Perimeter()
		{
			var p = Location;
			return new Rect(p.X - RefMarkRadius, p.Y - RefMarkRadius, 2 * RefMarkRadius, 2 * RefMarkRadius);
		}

		/// <summary>
		/// A copy of the node's array is edited and a new array assigned back. On selection this
		/// mark is appended once; on deselection it is removed.
		/// </summary>
		protected override void OnPropertyChanged(string propertyName)
		{
			if (propertyName == nameof(VisualObject.IsSelected))
			{
				List<INodeRefMark> lastSelectedRefMarks = _node.LastSelectedRefMarks.ToList();
				if (IsSelected)
				{
					if (lastSelectedRefMarks.Contains(this) == false)
					{
						lastSelectedRefMarks.Add(this);
					}
				}
				else
				{
					lastSelectedRefMarks.Remove(this);
				}

				_node.LastSelectedRefMarks = lastSelectedRefMarks.ToArray();
			}
		}

		/// <summary>
		/// The RibSegment setter registers the copy on the same segment. RibSegmentOffset is
		/// assigned after it, so its recalculation uses that segment.
		/// </summary>
		protected override IVisualObject CopyInternal(bool full = false, bool fromPaste = false, bool isCut = false)
		{
			return new NodeRefMark(Node)
			{
				Location = Location,
				Elevation = Elevation,
				RibSegment  = RibSegment,
				RibSegmentOffset = RibSegmentOffset,
				IsElevationInitialized = IsElevationInitialized,
			};
		}

		public override void Render(DrawingContext ctx)
		{
			// Nothing is drawn for a hidden node, or for a position node whose mark is not yet on
			// a segment.
			if (_node.IsVisible == false)
			{
				return;
			}

			if (_node.IsPosition() && RibSegment == null)
			{
				return;
			}

			if (ctx == null)
			{
				throw new ArgumentNullException(nameof(ctx));
			}
			base.Render(ctx);

			if (_node == null)
			{
				return;
			}

			var attachPoint = GetAttachPoint(_node.ItemCode);
			var location = Location;

			ctx.DrawLine(RefLinePen, attachPoint, location);

            // The circle is always drawn, but it is filled only when the mark or its node is
            // selected.
            var color = _node.IsSelected || IsSelected ? StandardColors.DesignerBlue : Colors.Transparent;
            ctx.DrawEllipse(RenderCache.SolidColorBrush(color), null, location, RefMarkRadius, RefMarkRadius);

            if (IsSelected)
            {
                // A selected mark also gets a translucent gray halo with radius 11 (6 + 6 - 1).
                const int RefMarkRadiusBig = RefMarkRadius + RefMarkRadius - 1;
                ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, location, RefMarkRadiusBig, RefMarkRadiusBig);
            }
        }

		/// <summary>
		/// For the fan code, both bottom corners of the template perimeter are converted to
		/// absolute points and the nearer one is returned. A tie picks the left corner.
		/// </summary>
		private Point GetAttachPoint(int itemCode)
		{
			var attachPoint = _node.Location;

			if (itemCode != FanItemCode)
			{
				return attachPoint;
			}

			Rect perimeter = _node.Template.Perimeter();
			Point point1 = _node.AbsoluteLocation(perimeter.BottomLeft);
			Point point2 = _node.AbsoluteLocation(perimeter.BottomRight);
			double distanceToP1 = Location.DistanceTo(point1);

			if (Location.DistanceTo(point2) < distanceToP1)
			{
				return point2;
			}

			return point1;
		}

		/// <summary>
		/// The test uses the same square as IsInside and Perimeter, so a point in a corner of the
		/// box counts even though it lies outside the drawn circle.
		/// </summary>
		public bool IsPointInsideRefMark(Point pt)
		{
			var c = Location;
			var rc = new Rect(c.X - RefMarkRadius, c.Y - RefMarkRadius, 2 * RefMarkRadius, 2 * RefMarkRadius);
			return rc.Contains(pt);
		}

		public void RecalculateLocation()
		{
			if (RibSegment == null)
			{
				_calculatedLocation = null;
				return;
			}

			_calculatedLocation = CalculateLocationOnRib();
		}

		/// <summary>
		/// If either end node is missing, the result is (0,0). Otherwise the two node locations and
		/// the offset are passed to ExtendSegment.
		/// </summary>
		private Point CalculateLocationOnRib()
		{
			var fromNode = RibSegment.FromNode;
			var toNode = RibSegment.ToNode;

			if (fromNode == null || toNode == null)
			{
				return new Point();
			}

			return GeometryExtensions.ExtendSegment(fromNode.Location, toNode.Location, RibSegmentOffset);
		}
	}
}
