/*
 * Models a junction at the ends of ribs. It keeps the ribs that meet there, sizes its drawn circle
 * from their thickness, and draws itself through template and indicator plug-ins resolved once
 * from the IoC container. Ribs join and leave through AddAdjacentRib and RemoveAdjacentRib, which
 * keep a set (for membership) and a list (for order) in step and recompute the radius. Moving the
 * node makes each adjacent rib rebuild its geometry and redraw. Elevation and the atmosphere flag
 * live in CustomFields as strings, and elevation is cached until ClearAttachedProperties runs.
 */
using BRASAREX.WelmeRen.Common;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Core
{
    public class RibEndNode : VisualObjectWithIndicators, IRibEndNode
    {
        #region Nested Types
        /// <summary>
        /// Resolved once per type in the static constructor and shared by all nodes; each array is
        /// sorted by OrderIndex, so its members render in that order.
        /// </summary>
        private static readonly IRibEndNodeIndicator[] Indicators;
        private static readonly IRibEndNodePreRenderTemplate[] PreRenderTemplates;
        private static readonly IRibEndNodePostRenderTemplate[] PostRenderTemplates;
        /// <summary>
        /// The highlighter with the highest PriorityIndex, or null when none is registered, in
        /// which case highlighting is skipped in Render.
        /// </summary>
        private static readonly IRibEndNodeHighlighterTemplate HighlighterTemplate;

        /// <summary>
        /// CustomFields key that stores the HasAtmosphere flag as a bool string.
        /// </summary>
        private const string HasAtmosphereConnectionProperty = "HasAtmosphereConnection";
        #endregion

        #region Properties


        private string _number;
        private string _name;
        public string Number
        {
            get => _number;
            set
            {
                _number = value;
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
            }
        }

        #endregion

        #region IRibEndNode
        static RibEndNode()
        {
            Indicators = IoC.Default.GetAll<IRibEndNodeIndicator>().OrderBy(i => i.OrderIndex).ToArray();
            PreRenderTemplates = IoC.Default.GetAll<IRibEndNodePreRenderTemplate>()
                .OrderBy(h => h.OrderIndex).ToArray();
            PostRenderTemplates = IoC.Default.GetAll<IRibEndNodePostRenderTemplate>()
                .OrderBy(h => h.OrderIndex).ToArray();
            // OrderByDescending is stable, so among templates of equal priority the one the
            // container lists first is picked.
            HighlighterTemplate = IoC.Default.GetAll<IRibEndNodeHighlighterTemplate>()
                .OrderByDescending(h => h.PriorityIndex)
                .FirstOrDefault();
        }

        /// <summary>
        /// Lower bound for the radius when ribs are attached; it is also the initial value, which
        /// Render treats as a radius not yet computed.
        /// </summary>
        public const double MinNodeRadius = .1;
        /// <summary>
        /// Radius used when no rib is attached, so a lone node still has a visible size.
        /// </summary>
        public const double DefaultNodeRadius = 7.5;

        /// <summary>
        /// Same ribs as _adjacentRibs, kept as a set for fast membership tests and to reject
        /// duplicates; the two must always change together.
        /// </summary>
        private readonly HashSet<IRib> _combinedRibs = new HashSet<IRib>();
        // нужен также separate list чтобы сохранить порядок, потому что порядок свойств в гидравлических взаимодействиях важен
        private readonly List<IRib> _adjacentRibs = new List<IRib>();

        private ILayerLevel _layerLevel;
        private Point _location;
        private Double _nodeRadius = MinNodeRadius;
        /// <summary>
        /// Cached elevation; null means the next read takes it from CustomFields.
        /// </summary>
        private double? _elevation;

        public RibEndNode()
        {
            // Every node gets a fresh Id, including copies made by CopyInternal.
            Id = Guid.NewGuid();
        }

        public Point Location
        {
            get { return _location; }
            set
            {
                // Returning on an unchanged value avoids rebuilding every adjacent rib for an
                // assignment that changes nothing.
                if (_location == value)
                    return;

                // The value is stored before the NaN check, so a NaN location is kept but the ribs
                // are not rebuilt; the node is only logged as lacking coordinates.
                _location = value;
                if (Double.IsNaN(_location.X) || Double.IsNaN(_location.Y))
                {
                    LogManager.GetCurrentClassLogger().Info($"RibEndNode ID:{Id}, добавлен для удаление со сцены. Отсутствуют координаты узла.");
                    return;
                }

                // Each rib's geometry is refreshed before Render(false) redraws it; AdjacentRibs
                // may leave out ribs disabled at the current milestone, and those are not updated
                // here.
                foreach (IRib rib in AdjacentRibs)
                {
                    rib.UpdateGeometry();
                    rib.Render(false);
                }
            }
        }

        public double Elevation
        {
            get
            {
                if (_elevation != null)
                    return _elevation.Value;

                // Parsed with the invariant culture to match the setter, so a value like "12.5"
                // round-trips on any locale; a missing field gives 0.
                if (CustomFields["RibEndNode.Depth"] != null)
                    _elevation = Double.Parse(CustomFields["RibEndNode.Depth"], CultureInfo.InvariantCulture);
                else
                    _elevation = 0.0;

                return _elevation.Value;
            }
            set
            {
                // Writes the stored field and the cache together so they never disagree.
                CustomFields["RibEndNode.Depth"] = value.ToString(CultureInfo.InvariantCulture);
                _elevation = value;
            }
        }

        public override void ClearAttachedProperties()
        {
            base.ClearAttachedProperties();
            // Dropping the cache makes the next Elevation read go back to CustomFields.
            _elevation = null;
        }

        public IEnumerable<IRibSegment> CombinedSegments
        {
            get
            {
                // Yields the segment that touches this node: the rib's first segment when it
                // starts here, its last when it ends here; a rib with both ends at this node
                // yields only its first segment.
                foreach (var rib in AdjacentRibs)
                {
                    if (rib.FromNode == this)
                        yield return rib.FirstSegment;
                    else if (rib.ToNode == this)
                        yield return rib.LastSegment;
                }
            }
        }

        public double Radius
        {
            get { return _nodeRadius; }
        }

        public void AddAdjacentRib(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            // Adding a rib twice does nothing, which keeps the set and the ordered list in step.
            if (_combinedRibs.Contains(rib))
                return;

            _combinedRibs.Add(rib);
            _adjacentRibs.Add(rib);
            // The new rib's thickness may enlarge the node circle.
            RecalculateNodeRadius();
        }

        public void RemoveAdjacentRib(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            // Unknown ribs are ignored; removing the last rib sends the radius back to
            // DefaultNodeRadius.
            if (!_combinedRibs.Contains(rib))
                return;

            _combinedRibs.Remove(rib);
            _adjacentRibs.Remove(rib);
            RecalculateNodeRadius();
        }

        public IList<IRib> AdjacentRibs
        {
            get
            {
                // With a current milestone, ribs disabled at the milestone's date are filtered out
                // into a new list; without one, the internal ordered list itself is returned.
                var milestone = IoC.Scene.CurrentMilestone;
                if (milestone != null)
                {
                    return _adjacentRibs.Where(rib => !CommonUtils.VisualObjectIsDisabled(milestone.DateTime, rib.StartDate, rib.EndDate)).ToList();
                }
                return _adjacentRibs;
            }
        }

        public bool IsConnectedTo(IRib rib)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");

            // Checks every attached rib, including ones AdjacentRibs would hide at the current
            // milestone.
            return _combinedRibs.Contains(rib);
        }

        /// <summary>
        /// Проверяет, является ли текущий узел соединённым напрямую (без выработки) с другим
        /// </summary>
        /// <param name="ribEndNode"></param>
        /// <returns></returns>
        public bool IsConnectedTo(IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
                throw new ArgumentNullException(nameof(ribEndNode));

            // A node counts as connected to itself.
            if (ribEndNode == this)
                return true;

            // Walks a snapshot of the rib set and succeeds when either end of any rib is the other
            // node; milestone filtering does not apply here.
            var adjacentRibs = _combinedRibs.ToList();
            for (int i = 0; i < adjacentRibs.Count; i++)
            {
                var adjacentRib = adjacentRibs[i];
                if (adjacentRib.ToNode == ribEndNode)
                    return true;
                if (adjacentRib.FromNode == ribEndNode)
                    return true;
            }
            return false;
        }

        public void RecalculateNodeRadius()
        {
            // The radius is the larger of MinNodeRadius and 0.7 × thickness over all ribs: ribs of
            // thickness 4 and 10 give 2.8 and 7, so the radius becomes 7.
            if (_combinedRibs.Count > 0)
            {
                _nodeRadius = MinNodeRadius;
                foreach (var rib in _combinedRibs)
                {
                    double ribRelatedNodeRadius = rib.Thickness / 2.0 * 1.4;

                    if (ribRelatedNodeRadius > _nodeRadius)
                        _nodeRadius = ribRelatedNodeRadius;
                }
            }
            else
            {
                // With no ribs attached, the node falls back to DefaultNodeRadius of 7.5.
                _nodeRadius = DefaultNodeRadius;
            }
        }

        public ILayer Layer
        {
            get { return this.LayerLevel?.Layer; }
        }

        public ILayerLevel LayerLevel
        {
            get { return _layerLevel; }
        }

        public void SetLayerLevel(ILayerLevel layerLevel)
        {
            if (layerLevel == null)
                throw new ArgumentNullException("layerLevel");

            _layerLevel = layerLevel;
        }

        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            var boundingBox = Perimeter();
            // Fully inside needs the whole widened box to lie within rect; otherwise any overlap
            // is enough.
            if (isFullyInside)
                return rect.Contains(boundingBox);

            return rect.IntersectsWith(boundingBox);
        }

        public override Rect Perimeter()
        {
            // Starts from the box around the node circle, then widens it by the base perimeter and
            // by each applied template box centred on Location; e.g. Location (100, 50), radius 7
            // and a 40 × 20 template give left 80, right 120, top 40, bottom 60.
            var left = Location.X - Radius;
            var right = Location.X + Radius;
            var top = Location.Y - Radius;
            var bottom = Location.Y + Radius;

            // учитываем bounding box hardcoded laying...
            var bb = base.Perimeter();
            // A base box with no width and no height is ignored, so it cannot stretch the bounds
            // out to its position.
            if (bb.Width > 0 || bb.Height > 0)
            {
                left = Math.Min(left, bb.Left);
                right = Math.Max(right, bb.Right);
                top = Math.Min(top, bb.Top);
                bottom = Math.Max(bottom, bb.Bottom);
            }

            // узел как входной, выходной, с вентилятором
            foreach (var t in PreRenderTemplates.Where(t => t.IsApplied(this)))
            {
                // Only templates whose IsApplied accepts this node widen the box; each is centred
                // on Location whatever its own offset.
                var templateSize = t.Perimeter();
                left = Math.Min(left, Location.X - templateSize.Width / 2);
                right = Math.Max(right, Location.X + templateSize.Width / 2);
                top = Math.Min(top, Location.Y - templateSize.Height / 2);
                bottom = Math.Max(bottom, Location.Y + templateSize.Height / 2);
            }
            // значения
            foreach (var t in PostRenderTemplates.Where(t => t.IsApplied(this)))
            {
                var templateSize = t.Perimeter();
                left = Math.Min(left, Location.X - templateSize.Width / 2);
                right = Math.Max(right, Location.X + templateSize.Width / 2);
                top = Math.Min(top, Location.Y - templateSize.Height / 2);
                bottom = Math.Max(bottom, Location.Y + templateSize.Height / 2);
            }

            return new Rect(left, top, right - left, bottom - top);
        }

        public override bool IsVisible
        {
            get
            {
                // Hidden whenever the end-node display mode is off, whatever the ribs show.
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayRibEndNodesMode.ModeId))
                    return false;

                // Узел без примыкающих выработок показывается всегда
                if (_combinedRibs.Count == 0)
                    return true;

                // With ribs attached, the node is shown exactly when at least one of them is
                // visible.
                if (_combinedRibs.All(r => !r.IsVisible))
                    return false;

                // Краевые узлы — определяют наличие края, поэтому показываются всегда (когда прочие краевые узлы имеют
                // видимые края)
                if (_combinedRibs.Any(r => r.IsVisible))
                    return true;


                return base.IsVisible;
            }
        }

        /// <summary>
        /// Заливка внутреннего пространства внутри узла
        /// </summary>
        public Brush InnerBrush { get; set; }

        public override void Render(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Without a render cache there are no brushes, so nothing is drawn.
            if (RenderCache == null)
                return;

            bool isVisible = IsVisible;
            if (!isVisible && IoC.Scene.IsDisplayPipeNodeObjectsEnabled())  // принудительная отрисовка объектов выработки
            {
                // A hidden node still draws its post-render templates while pipe node objects are
                // displayed, but no circle, selection or indicators.
                for (int i = 0; i < PostRenderTemplates.Length; i++)
                    PostRenderTemplates[i].Render(this, ctx);

                return;
            }

            if (!isVisible)
                return;

            // Reset on every render and set before the pre-render templates run, so a brush they
            // assign to InnerBrush is the one the circle uses.
            InnerBrush = RenderCache.SolidColorBrush(RibEndNodeOptions.Default.DefaultColor);

            for (int i = 0; i < PreRenderTemplates.Length; i++)
                PreRenderTemplates[i].Render(this, ctx);

            // A radius still at MinNodeRadius may never have been computed, so it is recalculated
            // before drawing; with only very thin ribs it simply stays there.
            if (_nodeRadius == MinNodeRadius)
                RecalculateNodeRadius();

            ctx.DrawEllipse(InnerBrush, null, Location, _nodeRadius, _nodeRadius);

            // Selection and highlight exclude each other: a selected node never draws the
            // highlighter.
            if (IsSelected)
            {
                // Resolved from the container on each render of a selected node rather than
                // cached; the highest PriorityIndex wins.
                var selectionTemplate = IoC.Default.GetAll<IRibEndNodeSelectionTemplate>().OrderByDescending(h => h.PriorityIndex).FirstOrDefault();
                if (selectionTemplate != null)
                    selectionTemplate.Render(this, ctx);
            }
            else if (IsHighlighted && HighlighterTemplate != null)
                HighlighterTemplate.Render(this, ctx);

            // Post-render templates and indicators are drawn after the circle and selection, so
            // they appear on top of them.
            for (int i = 0; i < PostRenderTemplates.Length; i++)
                PostRenderTemplates[i].Render(this, ctx);

            RenderIndicators(ctx);
        }

        #endregion

        #region IVisualObjectWithIndicators Members

        public override IEnumerable<IObjectIndicator> DisplayedIndicators()
        {
            return Indicators.Where(i => i.IsDisplayed(this));
        }

        public override Point IndicatorsRelativeZero()
        {
            return Location;
        }

        protected override void IndicatorsAutoLocation(
            out Point indicatorsBottomCenter,
            out double rotationAngle,
            out double verticalOffset)
        {
            // Indicators sit on the node centre, rotated 90 degrees and offset by the radius plus
            // 2 so they clear the circle.
            indicatorsBottomCenter = Location;
            rotationAngle = 90;
            verticalOffset = Radius + 2;
        }

        #endregion

        #region IVisualObject Members

        public override Point CoerceRefMarMarkLocationWhenMoving(Point refMarkLocation)
        {
            // A reference mark moved to within Radius of the node snaps to its centre.
            if (refMarkLocation.DistanceIsLessThan(Location, Radius))
                return Location;
            else
                return refMarkLocation;
        }

        public override bool CanBeDeletedIndependently
        {
            get { return false; }
        }

        public override string ToString()
        {
            // Shows only the first byte of the Id in decimal (0–255), so different nodes can print
            // the same text.
            return Id.ToByteArray()[0].ToString();
        }

        protected override IVisualObject CopyInternal(bool full = false, bool fromPaste = false, bool isCut = false)
        {
            // The copy gets a new Id and no adjacent ribs or layer level, so setting Location on
            // it updates no ribs; its Elevation is read from the copied CustomFields.
            return new RibEndNode()
            {
                Name = Name,
                Number = Number,
                Location = Location,
                CustomFields = this.CustomFields.Copy()
            };
        }

        #endregion IVisualObject Members

        #region PreRender related properties

        /// <summary>
        /// Данный узел помечен как «граничный с атмосферой», и по нему пойдёт поток воздуха через неё
        /// </summary>
        public bool HasAtmosphere
        {
            // Compares with the exact string bool.ToString writes, so any other stored value reads
            // as false.
            get { return CustomFields[HasAtmosphereConnectionProperty] == "True"; }
            set { CustomFields[HasAtmosphereConnectionProperty] = value.ToString(); }
        }
        #endregion

        #region ISearchable Members
        public string DisplayName
        {
            get
            {
                // Coordinates are rounded to whole units; the language of the text follows
                // IoC.LanguageIsEnglish.
                return string.Format(IoC.LanguageIsEnglish ? "End node ({0}, {1})" : "Вершина ({0}, {1})", Math.Round(Location.X, 0), Math.Round(Location.Y, 0));
            }
        }

        public ImageSource Icon
        {
            get { return UIHelpers.CreateImageSource("/Resources/Images/rib_end_node_16.png", UriKind.RelativeOrAbsolute); }
        }

        public Point SearchableLocation()
        {
            return Location;
        }

        public double SearchResultPriority
        {
            get { return 4; }
        }

        public string SearchableText()
        {
            // Returns null, so the node offers no free text for search.
            return null;
        }

        #endregion

        public override double ZOrderIndex
        {
            get
            {
                // Fixed at 2, while RibBorder reports 0.
                return 2;
            }
        }
    }
}
