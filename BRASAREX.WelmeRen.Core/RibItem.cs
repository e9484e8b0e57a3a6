/*
 * Represents one item that sits on a rib segment, either at a distance along that segment or
 * floating at a stored point relative to the rib's from-node. The item computes its own location,
 * rotation and bounds, and draws itself through its template inside pushed translate, scale and
 * rotate transforms. Its location is cached in _calculatedLocation, and RecalculateLocation
 * refreshes that cache on every render and whenever the segment offset is set. Visibility combines
 * the rib's visibility, milestone dates, scene display modes and template flags. Persisted values
 * such as notes, text colour and floating coordinates live in CustomFields as invariant-culture
 * strings.
 */
namespace BRASAREX.WelmeRen.Core
{
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    using Ninject;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;



    /// <summary>
    /// Setting ItemCode loads the Template, and most members that draw, measure or rotate the item
    /// read Template without a null check, so ItemCode must be set before the item is rendered or
    /// measured.
    /// </summary>
    public class RibItem : VisualObjectWithIndicators, IRibItem
    {

        /// <summary>
        /// Distance passed to the snap check in CoerceRefMarMarkLocationWhenMoving.
        /// </summary>
        public const double IndicatorsRefMarkSnapDistance = 1;
        /// <summary>
        /// Radius of the dot drawn at the on-rib point of a floating item's reference line, and the
        /// hit distance SetInnerSelection uses for that dot.
        /// </summary>
        public const double RefLinePointRadius = 2;

        private IRibSegment _ribSegment;
        /// <summary>
        /// Distance from the segment's FromNode toward its ToNode, in the same screen units as
        /// ScreenLength.
        /// </summary>
        private double _ribSegmentOffset;
        private int _itemCode;
        /// <summary>
        /// Null means the location has not been computed or the item has no segment; the Location
        /// getter recomputes it on demand.
        /// </summary>
        private Point? _calculatedLocation;
        /// <summary>
        /// Static and shared by every RibItem; resolved once in the static constructor and sorted
        /// by OrderIndex.
        /// </summary>
        private static readonly IRibItemPreRenderTemplate[] PreRenderTemplates;
        private string _description;
        private static readonly IRibItemIndicator[] Indicators;
        /// <summary>
        /// Receives the closest point reported by ClosestSegment in CalculateRefMarkLocation.
        /// </summary>
        private Point _closetSegmentToRefMarkPointLocation;

        /// <summary>
        /// Because this runs once per type, the container must hold every indicator and pre-render
        /// template registration before the first RibItem is touched; later registrations are not
        /// picked up.
        /// </summary>
        static RibItem()
        {
            Indicators = IoC.Default.GetAll<IRibItemIndicator>()
                            .OrderBy(i => i.OrderIndex)
                            .ToArray();
            PreRenderTemplates = IoC.Default.GetAll<IRibItemPreRenderTemplate>().OrderBy(h => h.OrderIndex).ToArray();
        }

        /// <summary>
        /// Every construction, including the one in CopyInternal, gets a fresh Id, so a copy never
        /// shares identity with its source.
        /// </summary>
        public RibItem()
        {
            this.Id = Guid.NewGuid();
            Scale = RibItemOptions.Default.DefaultScale;
            VentModeFields = new Dictionary<VentModeObjectTypes, IDictionary<Guid, FieldCollection>>();
        }

        /// <summary>
        /// Codes 23 and 21 are rewritten to 24 and 22 before the lookup, and the rewritten value is
        /// stored, so setting ItemCode to 23 leaves ItemCode reading 24. The template gets a
        /// back-reference to this item.
        /// </summary>
        public void RefreshTemplate()
        {
            if (_itemCode == 23)
            {
                _itemCode = 24;
            }
            else if (_itemCode == 21)
            {
                _itemCode = 22;
            }
            Template = RibItemTemplateService.Default.Template(_itemCode);
            Template.RibItem = this;
        }

        /// <summary>
        /// Does nothing without a template. The fan and bulkhead checks are independent, so a
        /// template with both properties enabled stores both the fan pressure and the seal
        /// resistance.
        /// </summary>
        public void PrepareSave()
        {
            var template = Template;
            if (template == null) return;

            if (template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
            {
                var fanPressure = FanProperties.CalculateFanPressure(this, true);
                FanProperties.SetAirflowFanPressure(this, fanPressure);
            }

            if (template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
            {
                var bulkheadResistance = BulkheadProperties.CalculateBulkheadR(this);
                BulkheadProperties.SetSealCalculatedResistance(this, bulkheadResistance);
            }
        }

        public string Description
        {
            // A null description reads back as an empty string.
            get => this._description ?? "";
            set => this._description = value;
        }

        public string Notes
        {
            get => CustomFields["Notes"] ?? string.Empty;
            set => CustomFields["Notes"] = value;
        }

        /// <summary>
        /// Stored as the ARGB integer in invariant-culture text. A missing or empty value reads as
        /// black, and text that is not an integer makes int.Parse throw.
        /// </summary>
        public Color DescriptionColor
        {
            get
            {
                var value = CustomFields["RibItem.TextColor"];
                if (string.IsNullOrEmpty(value)) return Colors.Black;
                return ColorExtensions.FromArgb(int.Parse(value));
            }
            set =>
                CustomFields["RibItem.TextColor"] =
                    value.ToArgb().ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool IsReversed { get; set; } = false;

        /// <summary>
        /// Visible only when the base object is visible and the rib, milestone, display mode and
        /// template checks in CheckIfNodeShouldBeRendered all pass.
        /// </summary>
        override public bool IsVisible
        {
            get
            {
                if (!base.IsVisible)
                {
                    return false;
                }
                return CheckIfNodeShouldBeRendered();
            }
        }

        public double Scale { get; set; }



        /// <summary>
        /// Moves the indicator reference mark onto the item's segment. The mark position is stored
        /// as a shift from the rib's FromNode, not as an absolute point. Example: segment from
        /// (10,0) to (20,0), rib FromNode at (0,0) and offset 4 give a mark at (14,0) and a shift
        /// of (14,0).
        /// </summary>
        public void CalculateRefMarkLocation()
        {
            var nullableP = this.IndicatorsRefMarkLocation();
            if (nullableP.HasValue)
            {


                // A segment is searched for only when none is assigned.
                if (this._ribSegment == null)
                {
                    this._ribSegment = this.Rib?.ClosestSegment(nullableP.Value, out this._closetSegmentToRefMarkPointLocation);
                }

                if (this._ribSegment != null && this._ribSegment.Rib != null && this._ribSegment.Rib.IsVisible)
                {


                    // An offset of exactly zero is read as "not yet set", so an item placed
                    // exactly on the from-node gets its offset recomputed from the mark's closest
                    // point on the segment.
                    if (this._ribSegmentOffset == 0)
                    {
                        this._ribSegmentOffset = nullableP.Value.ClosestPoint(this._ribSegment.FromNode.Location, this._ribSegment.ToNode.Location).DistanceTo(this._ribSegment.FromNode.Location);
                    }

                    var shift = this._ribSegment.FromNode.Location.ExtendSegment(this._ribSegment.ToNode.Location, this._ribSegmentOffset) - this.Rib.FromNode.Location;
                    this.SetIndicatorsRefMarkX(shift.X);
                    this.SetIndicatorsRefMarkY(shift.Y);
                }
            }
        }

        public double RibSegmentOffset
        {
            get { return this._ribSegmentOffset; }
            // Setting the offset recomputes the cached location straight away, so Location
            // reflects the new position without an explicit RecalculateLocation call.
            set
            {
                this._ribSegmentOffset = value;
                this.RecalculateLocation();
            }
        }

        /// <summary>
        /// Gives the item's position as a fraction of the whole rib's length. It adds the full
        /// screen lengths of the segments with a lower index, then this item's offset within its
        /// own segment. Example: segments of 10 and 30 with the item at offset 10 in the second
        /// give (10+10)/40 = 0.5. The result is 0 when there is no segment.
        /// </summary>
        public double RelativeOffset()
        {
            if (this.Rib == null || this.RibSegment == null) return 0;

            var offset = 0.0;
            foreach (var s in this.Rib.Segments.Where(s => s.Index <= this.RibSegment.Index).OrderBy(s => s.Index))
            {
                if (s.Index == this.RibSegment.Index) offset += RibSegmentOffset;
                else offset += s.ScreenLength();
            }
            return offset / this.Rib.ScreenLength();
        }

        /// <summary>
        /// Derived from the segment, so it is null whenever RibSegment is null.
        /// </summary>
        public IRib Rib => RibSegment?.Rib;

        /// <summary>
        /// Keeps both sides linked: the item leaves the old segment and its layer level, then joins
        /// the new one.
        /// </summary>
        public IRibSegment RibSegment
        {
            get => this._ribSegment;
            set
            {
                // Reassigning the same segment returns early. Without this check, the
                // remove-then-add would take the item off its layer level and put it back.
                if (this._ribSegment == value) return;
                if (this._ribSegment != null) this._ribSegment.RemoveItem(this, removeFromLayerLevel: true);
                this._ribSegment = value;
                if (value != null) this._ribSegment.AddItem(this, addToLayerLevel: true);
            }
        }

        public int ItemCode
        {
            get => this._itemCode;
            // Every assignment reloads the template, even when the value does not change.
            set
            {
                this._itemCode = value;
                RefreshTemplate();
            }
        }

        public IRibItemTemplate Template { get; private set; }

        /// <summary>
        /// Floating items and items without a segment are never rotated. Templates aligned along
        /// the segment use the segment angle plus 90 degrees; other templates use 0. The 180-degree
        /// turn for IsReversed is added only in PushRenderTransformations.
        /// </summary>
        public double RotationAngle
        {
            get
            {
                if (this.RibSegment == null) return 0;

                if (LocationMode == RibItemLocationModes.Floating)
                    return 0;

                double rotationAngle = 0;
                if (Template.HasPropertyEnabled(RibItemTemplateBase.IsAlignedAlongSegmentProperty))
                {
                    rotationAngle += this.RibSegment.RotationAngle + 90.0;
                }
                return rotationAngle;
            }
        }

        /// <summary>
        /// Joins description and notes with a newline when both are present; otherwise returns
        /// whichever one is not empty.
        /// </summary>
        public string DisplayName
        {
            get
            {
                var notes = Notes;
                var desc = Description ?? "";
                if (string.IsNullOrEmpty(desc)) return notes;
                if (string.IsNullOrEmpty(notes)) return desc;
                return string.Format("{0}\n{1}", desc, notes);
            }
        }

        public ImageSource Icon => Template.IconSource;

        /// <summary>
        /// Computed lazily. It returns the origin, default(Point), while the item has no segment.
        /// </summary>
        public Point Location
        {
            get
            {
                if (!_calculatedLocation.HasValue) RecalculateLocation();
                if (!_calculatedLocation.HasValue) return default(Point);
                return _calculatedLocation.Value;
            }
        }

        public Point SearchableLocation()
        {
            return Location;
        }

        public double SearchResultPriority => 3;

        /// <summary>
        /// Description and notes are joined by a newline only when both are non-empty. Each
        /// applicable searchable field then goes on its own line, and a newline is added only if
        /// the text does not already end with one. Example: with no description and no notes, the
        /// text starts with a newline before the first field value.
        /// </summary>
        public string SearchableText()
        {
            var s = "";
            if (!string.IsNullOrEmpty(Description) && !string.IsNullOrEmpty(Notes))
            {
                s = Description + "\n" + Notes;
            }
            else
            {
                s = Description + Notes;
            }
            var applicableFields = IoC.SearchableFields().Where(f => f.IsApplicable(this)).ToList();
            for (var i = 0; i < applicableFields.Count; i++)
            {
                if (!s.EndsWith("\n"))
                {
                    s += "\n";
                }
                s += applicableFields[i].FieldValue(this);
            }
            return s;
        }

        /// <summary>
        /// Dereferences RibSegment, so callers need a segment. If either node is missing, it
        /// returns the origin.
        /// </summary>
        public Point CalculateLocationOnRib()
        {
            var fromNode = this.RibSegment.FromNode;
            var toNode = this.RibSegment.ToNode;
            if (fromNode == null || toNode == null) return default(Point);
            return fromNode.Location.ExtendSegment(toNode.Location, RibSegmentOffset);
        }

        /// <summary>
        /// Only overwrites the cache; the next RecalculateLocation, which every render runs,
        /// replaces it.
        /// </summary>
        public void ChangeLocation(Point NewPoint)
        {
            _calculatedLocation = NewPoint;
        }

        /// <summary>
        /// FloatingLocation is an offset from the rib's FromNode. It must be non-null here, and the
        /// callers reach this only in Floating mode.
        /// </summary>
        public Point CalculateFloatingLocation()
        {
            IRib rib = Rib;
            if (rib == null) return default(Point);
            return rib.FromNode.Location + (Vector)FloatingLocation.Value;
        }

        /// <summary>
        /// Picks one of three cases: no segment clears the cache, OnRib projects along the segment,
        /// and Floating adds the stored offset to the rib start.
        /// </summary>
        public void RecalculateLocation()
        {
            if (RibSegment == null)
            {
                _calculatedLocation = null;
            }

            else if (LocationMode == RibItemLocationModes.OnRib)
            {
                _calculatedLocation = CalculateLocationOnRib();
            }
            else
            {
                _calculatedLocation = CalculateFloatingLocation();
            }

        }

        /// <summary>
        /// Half of the template perimeter's larger side plus 5, in template units. Example: a 20 by
        /// 10 perimeter gives 15. The value is drawn inside the scale transform, so Scale and
        /// Template.Scale enlarge it on screen.
        /// </summary>
        public double SelectionAuraRadius()
        {
            Rect perimeter = Template.Perimeter();
            return Math.Max(perimeter.Width / 2, perimeter.Height / 2) + 5;
        }

        /// <summary>
        /// Base rendering always runs first. The reference line is drawn in world coordinates
        /// before the transforms are pushed. Inside the transforms, the origin is the item's
        /// location, so new Point() is the item's centre. Indicators are drawn after the transforms
        /// are popped.
        /// </summary>
        public override void Render(DrawingContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            base.Render(ctx);
            if (Rib == null || RenderCache == null) return;
            if (!IsVisible) return;


            if (LocationMode == RibItemLocationModes.Floating)
            {
                RenderRefLine(ctx);
            }



            PushRenderTransformations(ctx, delegate
            {
                for (var i = 0; i < PreRenderTemplates.Length; i++) PreRenderTemplates[i].Render(this, ctx);
                Template.OnRender(ctx);
                if (IsHighlighted)
                {
                    var radius = SelectionAuraRadius();
                    ctx.DrawEllipse(RenderCache.SolidColorBrush(Colors.DarkGoldenrod, 0.7), null, new Point(), radius, radius);
                }

                if (IsSelected)
                {
                    var r = SelectionAuraRadius();
                    ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, Template.SelectionAreaOffset(), r, r);
                }
            });


            RenderIndicators(ctx);
        }

        private void RenderRefLine(DrawingContext ctx)
        {
            var perimeter = Perimeter();
            var pen = RenderCache.Pen((RenderCache.SolidColorBrush(Colors.Black)), this.IndicatorsRefMarkThickness(),PenLineCap.Round,PenLineCap.Round);
            double y = perimeter.Bottom + 2;

            ctx.DrawLine(pen, new Point(perimeter.Left, y), new Point(perimeter.Right, y));
            Point p = CalculateLocationOnRib();
            Point ribItem = CalculateFloatingLocation();
            if (p.X <= ribItem.X)
            {
                ctx.DrawLine(pen, p, new Point(perimeter.Left, y));
            }
            else
            {
                ctx.DrawLine(pen, p, new Point(perimeter.Right, y));
            }

            if (IsSelected)
            {
                ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerBlue), null, p, RefLinePointRadius, RefLinePointRadius);
                if (RefLineIsSelected)
                {
                    var radius = 7;
                    ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, p, radius, radius);
                }
            }
        }

        /// <summary>
        /// The category checks are else-if, so only the first category property the template has
        /// enabled is matched against its scene display mode. A template with none of these four
        /// properties skips the display-mode check entirely.
        /// </summary>
        private bool CheckIfNodeShouldBeRendered()
        {
            var rib = Rib;
            if (rib == null || !rib.IsVisible) return false;
            if (!IsVisibleWithMilestone()) return false;

            var template = Template;
            if (template == null) return false;

            if (template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
            {
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayBulkheadsMode.ModeId)) return false;
            }
            else if (template.HasPropertyEnabled(RibItemTemplateBase.IsGeneralPurposeProperty))
            {
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayGeneralRibItemMode.ModeId)) return false;
            }
            else if (template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty))
            {
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayFansModes.ModeId)) return false;
            }
            else if (template.HasPropertyEnabled(RibItemTemplateBase.IsHeatAndGasReleaseProperty))
            {
                if (!IoC.Scene.HasDisplayModeEnabled(DisplayHeatAndGasReleaseMode.ModeId)) return false;
            }

            return !template.IsDisabled && template.IsVisible;
        }

        /// <summary>
        /// Also writes Template.ObjectIsHidden as a side effect. With no current milestone, or with
        /// both dates empty, the item is always visible.
        /// </summary>
        private bool IsVisibleWithMilestone()
        {
            var currentMilestone = IoC.Scene.CurrentMilestone;

            if (currentMilestone == null)
            {
                Template.ObjectIsHidden = false;
                return true;
            }
            if (string.IsNullOrEmpty(StartDate) && string.IsNullOrEmpty(EndDate))
            {
                Template.ObjectIsHidden = false;
                return true;
            }
            var objectIsDisabled = CommonUtils.VisualObjectIsDisabled(currentMilestone.DateTime, StartDate, EndDate);
            Template.ObjectIsHidden = objectIsDisabled;
            return !objectIsDisabled;

        }

        /// <summary>
        /// Content is rotated first, then scaled, then moved to Location, because WPF applies the
        /// most recently pushed transform to the drawing first. The pops must mirror the pushes,
        /// including the conditional opacity pop. Location is recomputed here so each frame uses
        /// fresh geometry.
        /// </summary>
        private void PushRenderTransformations(DrawingContext drawingContext, Action renderAction)
        {

            if (this.Opacity != 1)
            {
                drawingContext.PushOpacity(this.Opacity);
            }

            this.RecalculateLocation();
            var translateTransformation = new TranslateTransform(Location.X, Location.Y);
            translateTransformation.Freeze();
            drawingContext.PushTransform(translateTransformation);

            var scaleTransformation = new ScaleTransform(Scale* Template.Scale, Scale* Template.Scale);
            scaleTransformation.Freeze();
            drawingContext.PushTransform(scaleTransformation);

            var rotationTransformation = new RotateTransform(RotationAngle + (IsReversed ? 180 : 0));
            rotationTransformation.Freeze();
            drawingContext.PushTransform(rotationTransformation);

            renderAction.Invoke();

            drawingContext.Pop(); // rotation
            drawingContext.Pop(); // scale
            drawingContext.Pop(); // translate
            if (this.Opacity != 1) drawingContext.Pop(); // opacity

        }

        /// <summary>
        /// An indicator is shown only if it is both displayed and applicable; the result keeps the
        /// OrderIndex order.
        /// </summary>
        public override IEnumerable<IObjectIndicator> DisplayedIndicators()
        {
            return Indicators.Where(i => i.IsDisplayed(this)).Where(i => i.IsApplicable(this));
        }

        public override Point IndicatorsRelativeZero()
        {
            return Location;
        }

        /// <summary>
        /// Indicators sit above the item's location. They are turned 90 degrees less than the item
        /// and lifted by the template height after both scale factors.
        /// </summary>
        protected override void IndicatorsAutoLocation(out Point indicatorsBottomCenter,
            out double rotationAngle, out double verticalOffset)
        {
            indicatorsBottomCenter = Location;
            rotationAngle = RotationAngle - 90;
            verticalOffset = Template.Perimeter().Height * Template.Scale * Scale;
        }

        /// <summary>
        /// Always returns the item's own Location, so while moving, the reference mark is held on
        /// the item.
        /// </summary>
        public override Point CoerceRefMarMarkLocationWhenMoving(Point refMarkLocation)
        {
            var location = Location;
            refMarkLocation.DistanceIsLessThan(location, IndicatorsRefMarkSnapDistance);
            return location;
        }

        public ILayerLevel LayerLevel => this.Rib?.LayerLevel;

        public ILayer Layer => LayerLevel?.Layer;

        private double _opacity = 1.0;
        /// <summary>
        /// Values within epsilon of the current one are ignored, which avoids a redundant render.
        /// </summary>
        public double ItemOpacity
        {
            get { return this._opacity; }
            set
            {
                if (this._opacity.EpsilonEqualsTo(value)) return;
                this._opacity = value;
                this.Render(false);
            }
        }

        /// <summary>
        /// Gives the copy its own vent-mode dictionaries, with every FieldCollection copied. The
        /// copy has no segment, so the RibSegmentOffset setter leaves its location cache null.
        /// Floating coordinates carry over through the copied CustomFields, and the copy's
        /// FloatingLocation getter rebuilds its cache from them.
        /// </summary>
        protected override IVisualObject CopyInternal(bool full = false, bool fromPaste = false, bool isCut = false)
        {
            var tempVentModeFields = new Dictionary<VentModeObjectTypes, IDictionary<Guid, FieldCollection>>();

            foreach (var ventMode in VentModeFields)
            {
                var mode = ventMode.Key;
                var tempFieldsCollectionGroupedByObjectId = ventMode.Value;

                tempVentModeFields.Add(mode, tempFieldsCollectionGroupedByObjectId.ToDictionary(f => f.Key, f => f.Value.Copy()));
            }

            return new RibItem
            {
                ItemCode = ItemCode,
                Scale = Scale,
                RibSegmentOffset = RibSegmentOffset,
                IsReversed = IsReversed,
                StartDate = StartDate,
                EndDate = EndDate,
                Description = Description,
                CustomFields = CustomFields.Copy(),
                VentModeFields = tempVentModeFields
            };
        }

        /// <summary>
        /// Grows by 5 percent, rounded to 3 decimals; for example, 1.0 becomes 1.05.
        /// </summary>
        public override bool Enlarge()
        {
            Scale *= 1.05;
            Scale = Math.Round(Scale, 3);

            Render(false);
            return true;
        }

        /// <summary>
        /// Divides only while Scale is above 0.1; for example, 0.105 becomes 0.1 and further calls
        /// only re-round. Both Enlarge and Reduce report true.
        /// </summary>
        public override bool Reduce()
        {
            if (Scale > 0.1)
            {
                Scale /= 1.05;
            }
            Scale = Math.Round(Scale, 3);


            Render(false);
            return true;
        }

        public override string InfoString(Point mouseLocation)
        {
            return Template.DisplayName;
        }

        /// <summary>
        /// Fully-inside selection needs the rectangle to contain the item's bounds; otherwise any
        /// overlap counts.
        /// </summary>
        public override bool IsInside(Rect rect, bool isFullyInside = false)
        {
            var thisRect = Perimeter();
            return isFullyInside ? rect.Contains(thisRect) : rect.IntersectsWith(thisRect);
        }

        /// <summary>
        /// Rect.Scale also scales the template rectangle's offset from the item centre, so the
        /// bounds stay centred the same way as the drawing. The bounds are rotated about Location
        /// only when the rotation angle is non-zero.
        /// </summary>
        public override Rect Perimeter()
        {
            if (RibSegment == null) return default(Rect);

            var rect = Template.Perimeter();
            rect.Scale(Scale, Scale);
            rect.Scale(Template.Scale, Template.Scale);
            Point point = Location;
            Rect perimeter = new Rect(point.X + rect.X, point.Y + rect.Y, rect.Width, rect.Height);

            if (RotationAngle != 0)
            {
                perimeter = perimeter.Rotate(RotationAngle, Location);
            }

            double left = perimeter.Left;
            double right = perimeter.Right;
            double top = perimeter.Top;
            double bottom = perimeter.Bottom;

            return new Rect(left, top, right - left, bottom - top);
        }

        public override string ToString()
        {
            return Id.ToString();
        }

        public void Reverse()
        {
            this.IsReversed = !this.IsReversed;
            this.Render(false);
        }

        /// <summary>
        /// Floating exactly when FloatingLocation is non-null.
        /// </summary>
        public RibItemLocationModes LocationMode => FloatingLocation == null ? RibItemLocationModes.OnRib : RibItemLocationModes.Floating;

        /// <summary>
        /// The value is cached in this object's "FloatingLocation" slot. The first read parses
        /// FloatingX and FloatingY from CustomFields, and both must be present. If either is
        /// missing, a NaN point is cached so the fields are not parsed again. Setting null clears
        /// both fields and stores that marker.
        /// </summary>
        public Point? FloatingLocation
        {
            get
            {
                if (this["FloatingLocation"] != null)
                {
                    var location = (Point)this["FloatingLocation"];
                    // A NaN X is the cached "no floating location" marker and maps back to null,
                    // which makes LocationMode report OnRib.
                    return double.IsNaN(location.X) ? (Point?)null : location;
                }
                var x = CustomFields["FloatingX"];
                var y = CustomFields["FloatingY"];
                if (!string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y))
                {
                    Double f_x = double.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
                    Double f_y = double.Parse(y, System.Globalization.CultureInfo.InvariantCulture);
                    var result = new Point(f_x, f_y);
                    this["FloatingLocation"] = result;

                    return result;
                }
                else
                {
                    this["FloatingLocation"] = new Point(double.NaN, double.NaN);
                    return null;
                }

            }
            set
            {
                if (value != null)
                {
                    CustomFields["FloatingX"] = value.Value.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    CustomFields["FloatingY"] = value.Value.Y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    this["FloatingLocation"] = value;
                }
                else
                {
                    CustomFields["FloatingX"] = null;
                    CustomFields["FloatingY"] = null;
                    this["FloatingLocation"] = new Point(double.NaN, double.NaN);
                }
            }
        }

        public bool RefLineIsSelected { get; set; }

        /// <summary>
        /// For floating items, a point within 2 units of the on-rib point selects the reference
        /// line. The base result is returned whether or not the line is selected.
        /// </summary>
        override public bool SetInnerSelection(Point location)
        {
            bool pointIsWithinRib = base.SetInnerSelection(location);
            if (LocationMode == RibItemLocationModes.Floating)
            {

                Point ribItemPoint = CalculateLocationOnRib();
                if (ribItemPoint.DistanceIsLessThan(location, RefLinePointRadius))
                {
                    this.RefLineIsSelected = true;
                    return pointIsWithinRib;
                }
                else
                {
                    this.RefLineIsSelected = false;
                }
            }
            return pointIsWithinRib;
        }

        override protected void ClearInnerSelection()
        {
            base.ClearInnerSelection();
            this.RefLineIsSelected = false;
        }

        public override double ZOrderIndex => 4.0;

        /// <summary>
        /// The getter gives the offset as a fraction of the segment length, capped at 1. The setter
        /// clamps the value to 0..1 and then converts it; example: a segment length of 50 with 0.3
        /// sets an offset of 15. Both need a segment.
        /// </summary>
        public double RibSegmentRelativeOffset
        {
            get
            {
                return Math.Min(RibSegmentOffset / this.RibSegment.ScreenLength(), 1);
            }
            set
            {
                if (value < 0) value = 0;
                if (value > 1) value = 1;
                RibSegmentOffset = this.RibSegment.ScreenLength() * value;
            }
        }

        public HighlightModes AuraColor { get; set; }

        public string ToolTipInfo { get; set; }

        /// <summary>
        /// StartDate and EndDate are compared with the current milestone date in
        /// IsVisibleWithMilestone; when both are empty, the dates never hide the item.
        /// </summary>
        public string StartDate { get; set; }


        public string EndDate { get; set; }

        /// <summary>
        /// Keyed by vent mode, then by object Guid.
        /// </summary>
        public IDictionary<VentModeObjectTypes, IDictionary<Guid, FieldCollection>> VentModeFields { get; set; }

    }

}
