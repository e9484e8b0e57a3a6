/*
 * Models a vertex inside a rib, lying between two of its segments. It finds its place by looking
 * itself up in Rib.InnerNodes, which gives its two neighbouring segments and a default elevation
 * interpolated between the rib's end nodes. Elevation is cached and stored in the "z" custom
 * field; AlignElevation can later replace it with a value weighted by the lengths of the two
 * adjoining segments. Drawing, size and hit testing follow the rib's thickness, so Rib must be set
 * before any of them are used.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
    public class RibInnerNode : VisualObjectWithIndicators, IRibInnerNode
    {
        #region Nested Types


        /// <summary>
        /// Resolved once per type and ordered by OrderIndex.
        /// </summary>
        private static readonly IRibInnerNodeIndicator[] Indicators;

        private IRib _rib;
        /// <summary>
        /// Cached elevation; null means the next read parses or derives it again.
        /// </summary>
        private double? _elevation;

        #endregion

        static RibInnerNode()
        {
            Indicators = IoC.Default.GetAll<IRibInnerNodeIndicator>().OrderBy(x => x.OrderIndex).ToArray();
        }

        public RibInnerNode()
        {
            Id = Guid.NewGuid();
        }

        public Point Location { get; set; }

        public double Elevation
        {
            get
            {
                if (_elevation != null)
                    return _elevation.Value;

                var custom = CustomFields["z"];

                // A stored "z" value, parsed with the invariant culture, takes precedence over
                // interpolation.
                if (!String.IsNullOrEmpty(custom))
                {
                    return (_elevation = Double.Parse(custom, CultureInfo.InvariantCulture)).Value;
                }
                else
                {
                    var innerNodes = Rib.InnerNodes;

                    int i = innerNodes.IndexOf(this);
                    int n = innerNodes.Count;
                    double a = Rib.FromNode.Elevation;
                    double b = Rib.ToNode.Elevation;

                    // Spreads inner nodes evenly between end elevations a and b: with n = 3, a = 0
                    // and b = 40, node i = 0 gets 40/4 = 10 and i = 2 gets 120/4 = 30; a node
                    // missing from InnerNodes (i = -1) gets a.
                    double z = (a * (n - i) + b * (i + 1)) / (n + 1);

                    // Assigning through the setter writes the result into "z", so later reads
                    // return it even if the end elevations change.
                    return Elevation = z;
                }
            }
            set
            {
                CustomFields["z"] = value.ToString(CultureInfo.InvariantCulture);
                _elevation = value;
            }
        }

        public override void ClearAttachedProperties()
        {
            base.ClearAttachedProperties();
            // Clearing the cache makes the next read use "z" or interpolate again.
            _elevation = null;
        }

        public IEnumerable<IRibSegment> CombinedSegments
        {
            get
            {
                yield return FromSegment;
                yield return ToSegment;
            }
        }

        public IRibSegment FromSegment
        {
            get
            {
                if (_rib == null)
                    return null;

                // Inner node i lies between segments i and i + 1, so ToSegment reads one index
                // further on.
                int index = _rib.InnerNodes.IndexOf(this);
                return _rib.Segments[index];
            }
        }

        public IRibSegment ToSegment
        {
            get
            {
                if (_rib == null)
                    return null;

                int index = _rib.InnerNodes.IndexOf(this);
                return _rib.Segments[index + 1];
            }
        }

        public IRib Rib
        {
            get
            {
                return _rib;
            }
            set
            {
                // A null value is ignored, so once the rib is set this property cannot clear it.
                if (value == null)
                    return;

                _rib = value;
            }
        }

        public double Radius
        {
            // Half the rib thickness, the same radius Render draws with.
            get { return Rib.Thickness / 2; }
        }

        public override Rect Perimeter()
        {
            var left = Location.X - Radius;
            var right = Location.X + Radius;
            var top = Location.Y - Radius;
            var bottom = Location.Y + Radius;

            // учитываем bounding box hardcoded laying...
            var bb = base.Perimeter();
            // A base box with no width and no height is ignored; otherwise the bounds grow to
            // cover it.
            if (bb.Width > 0 || bb.Height > 0)
            {
                if (bb.Left < left) left = bb.Left;
                if (bb.Right > right) right = bb.Right;
                if (bb.Top < top) top = bb.Top;
                if (bb.Bottom > bottom) bottom = bb.Bottom;
            }

            return new Rect(left, top, right - left, bottom - top);
        }

        public override void Render(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Drawn only when the parent rib is selected or the inner-node display mode is on.
            if (!Rib.IsSelected && !IoC.Scene.HasDisplayModeEnabled(DisplayRibInnerNodesMode.ModeId))
                return;

            double radius = Rib.Thickness / 2;

            if (IsSelected)
            {
                // The selection halo is 5 units wider and drawn first, so the node circle sits on
                // top of it.
                double selectedRadius = radius + 5;
                ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, .6), null, Location, selectedRadius, selectedRadius);
            }


            ctx.DrawEllipse(RenderCache.SolidColorBrush(RibEndNodeOptions.Default.DefaultColor), null, Location, radius, radius);

            RenderIndicators(ctx);
        }

        public override string ToString()
        {
            // The custom format ".0" keeps one decimal and drops a leading zero, e.g. 12.34 gives
            // "12.3" and 0.5 gives ".5".
            return string.Format("{0:.0};{1:.0}", Location.X, Location.Y);
        }

        #region IVisualObjectWithIndicators Members

        public override IEnumerable<IObjectIndicator> DisplayedIndicators()
        {
            return Indicators.Where(i => i.IsDisplayed(this));
        }

        public override Point IndicatorsRelativeZero()
        {
            return Location;
        }

        protected override void IndicatorsAutoLocation(out Point indicatorsBottomCenter, out double rotationAngle, out double verticalOffset)
        {
            indicatorsBottomCenter = Location;
            rotationAngle = 90;
            verticalOffset = Radius + 2;
        }

        #endregion IVisualObjectWithIndicators Members

        public override Point CoerceRefMarMarkLocationWhenMoving(Point refMarkLocation)
        {
            // A reference mark moved to within Radius of the node snaps to its centre.
            if (refMarkLocation.DistanceIsLessThan(Location, Radius))
                return Location;
            else
                return refMarkLocation;
        }

        /// <summary>
        /// Smallest combined segment length AlignElevation treats as non-zero.
        /// </summary>
        public const double Epsilon = 1e-5;

        /// <summary>
        /// Пересчитывает координату внутреннего узла
        /// </summary>
        public void AlignElevation()
        {
            // Start and end are the far nodes of the two adjoining segments, that is, this node's
            // neighbours along the rib.
            var from = FromSegment;
            var start = FromSegment.FromNode;
            var to = ToSegment;
            var end = ToSegment.ToNode;

            double b = end.Elevation;
            double a = start.Elevation;
            double d = from.ScreenLength();
            double c = ToSegment.ScreenLength();

            double z;
            if (d + c > Epsilon)
            {
                // Weights each neighbour by the length of the opposite segment, which is linear
                // interpolation along the path: a = 0, b = 40, d = 30 and c = 10 give 40·30/40 =
                // 30, nearer the closer neighbour.
                z = (start.Elevation * c + end.Elevation * d) / (d + c);
            }
            else
            {
                // When both segments have almost no length, the mean of the two neighbours'
                // elevations replaces the weighted form.
                z = (start.Elevation + end.Elevation) / 2; //не определено чему равен вектор
            }

            // Assigned through the setter, so the result is also stored in "z".
            this.Elevation = z;

        }
    }
}
