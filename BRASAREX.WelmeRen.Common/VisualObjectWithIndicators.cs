/*
 * Base class for scene objects that show a block of indicator values as text beside themselves.
 * Rendering builds the text from DisplayedIndicators and then places it. In Auto mode the position
 * and angle come from the subclass's IndicatorsAutoLocation; in Relative mode they come from
 * stored X/Y offsets added to IndicatorsRelativeZero. The text is drawn rotated, with an optional
 * reference line to a separate ref mark and, when the object is selected, small handles. Each
 * render caches the padded text box, its angle and its anchor, and Perimeter reads these, so it
 * reflects the last render. SetInnerSelection hit-tests the two handles against their current
 * positions and then redraws.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Media;

    public abstract class VisualObjectWithIndicators : VisualObject, IVisualObjectWithIndicators, IObjectWithCustomFields
    {
        private FieldCollection _customFields = new FieldCollection();
        public FieldCollection CustomFields
        {
            get { return _customFields; }
            set { _customFields = value; }
        }
        /// <summary>
        /// Radius used both to draw the handles and to hit-test them in SetInnerSelection.
        /// </summary>
        public const double IndicatorsPointRadius = 2d;
        /// <summary>
        /// Tolerance in degrees that TurnTextUpsideDown uses at both ends of its range.
        /// </summary>
        public const double VerticalAngleDelta = 5d;
        /// <summary>
        /// Written during rendering: the padded text box in the rotated local frame, the anchor
        /// point, and the applied angle. Perimeter combines all three.
        /// </summary>
        private Rect _indicatorsRect;
        private Point _indicatorsLocation;
        protected double _indicatorsAngle;

        public abstract IEnumerable<IObjectIndicator> DisplayedIndicators();

        public void RefreshIndicatorsLocation()
        {
            // Keeps only the anchor and discards the angle and offset, so the cached box and angle
            // keep their values from the last render.
            IndicatorsAutoLocation(out var relativeZero, out _, out _);
            _indicatorsLocation = relativeZero;
        }
        public abstract Point IndicatorsRelativeZero();
        /// <summary>
        /// Implementations supply the anchor, a rotation in degrees and a distance between the
        /// anchor and the text; RenderIndicatorsText and IndicatorsAutoLocation() both use these.
        /// </summary>
        protected abstract void IndicatorsAutoLocation(out Point indicatorsBottomCenter, out double rotationAngle, out double verticalOffset);

        /// <summary>
        /// Builds one line per indicator, joined with "\n", for example "L=120 mm" when names and
        /// units are both enabled. An indicator with a null or empty value contributes nothing, not
        /// even its name, and an empty result means there is nothing to draw.
        /// </summary>
        private string IndicatorsText()
        {
            StringBuilder sb = new StringBuilder();
            var indicators = DisplayedIndicators().ToList();
            for (int i = 0; i < indicators.Count; i++)
            {
                var indicator = indicators[i];
                string valueString = indicator.ValueStr(this);
                if (string.IsNullOrEmpty(valueString))
                    continue;
                if (sb.Length > 0)
                    sb.Append("\n");
                if (IndicatorOptions.Default.IndicatorsHaveNames)
                {
                    var label = indicator.ShortDisplayName;
                    if (!string.IsNullOrEmpty(label))
                    {
                        sb.Append(label);
                        // The "=" is left out only for a RibQuantityIndicator whose
                        // IsSeparatorVisible returns false; every other named indicator gets it.
                        if (indicator is RibQuantityIndicator ribQtyInd && ribQtyInd.IsSeparatorVisible() || !(indicator is RibQuantityIndicator))
                            sb.Append("=");
                    }
                }
                sb.Append(valueString);
                // The space is appended whenever units are enabled, even if UnitOfMeasure is
                // empty.
                if (IndicatorOptions.Default.IndicatorsHaveUnits)
                {
                    sb.Append(" ");
                    sb.Append(indicator.UnitOfMeasure);
                }
            }
            return sb.ToString();
        }
        private FormattedText IndicatorsFormattedText(string indicatorsText)
        {
            Typeface indicatorsTypeFace = RenderCache.Typeface(
                ObjectWithIndicators.IndicatorsFontFamily(this),
                ObjectWithIndicators.IndicatorsFontIsItalic(this),
                ObjectWithIndicators.IndicatorsFontIsBold(this));

            return RenderCache.FormattedText(indicatorsText, indicatorsTypeFace,
                ObjectWithIndicators.IndicatorsFontSize(this), RenderCache.SolidColorBrush(ObjectWithIndicators.IndicatorsFontColor(this)));
        }

        private void RenderIndicators(DrawingContext ctx, FormattedText text, Point bottomCenterPoint, double rotationAngle, double verticalOffset)
        {
            _indicatorsRect = RenderIndicatorsText(ctx, text, bottomCenterPoint, rotationAngle, verticalOffset);
            // An empty box means the text had no visible geometry, so the reference line and
            // handles are not drawn.
            if (_indicatorsRect == Rect.Empty)
                return;
            // The handle position is recomputed through IndicatorsLocation rather than taken from
            // the drawing anchor.
            Point motionPointLocation = IndicatorsLocation();
            RenderRefMark(ctx, motionPointLocation, _indicatorsRect.Width);
            RenderMotionPoint(ctx, motionPointLocation);
        }
        private Rect RenderIndicatorsText(DrawingContext ctx, FormattedText text, Point bottomCenterPoint, double rotationAngle, double verticalOffset)
        {
            var needToTurnUpsideDown = TurnTextUpsideDown(rotationAngle);
            // The anchor is stored before any drawing, so Perimeter uses it even when the text
            // later turns out to be empty.
            _indicatorsLocation = bottomCenterPoint;

            var translation = new TranslateTransform(_indicatorsLocation.X, _indicatorsLocation.Y);
            translation.Freeze();
            ctx.PushTransform(translation);

            // Example: rotationAngle -90 is not flipped, giving 0 and horizontal text.
            // rotationAngle 0 is flipped, giving 0+90+180=270.
            _indicatorsAngle = rotationAngle + 90d + (needToTurnUpsideDown ? 180 : 0);

            var rotation = new RotateTransform(_indicatorsAngle);
            rotation.Freeze();
            ctx.PushTransform(rotation);

            // The text is centered horizontally on the anchor.
            double textX = -text.Width / 2;

            double textY = 0;
            switch (ObjectWithIndicators.IndicatorsLocation(this))
            {
                case IndicatorLocations.Top:
                    // Top puts the text's bottom edge verticalOffset above the anchor, and Bottom
                    // puts its top edge verticalOffset below it. Any other value leaves textY at
                    // 0.
                    textY = -text.Height - verticalOffset;
                    break;
                case IndicatorLocations.Bottom:
                    textY = verticalOffset;
                    break;
                default:
                    System.Diagnostics.Debug.Fail("Indicators location is unknown");
                    break;
            }
            Point textAnchorPoint = new Point(textX, textY);
            Geometry textGeometry = RenderCache.FormattedTextGeometry(text, textAnchorPoint);

            Rect textBounds = textGeometry.Bounds;
            if (textBounds.IsEmpty)
            {
                // Both pushed transforms are popped before this early return so the context stack
                // stays balanced for later drawing.
                ctx.Pop();
                ctx.Pop();
                return Rect.Empty;
            }

            // Calculate cached indicators location rect
            Rect textBorderRect = new Rect(textBounds.Left - 3, textBounds.Top - 3, textBounds.Width + 6, textBounds.Height + 6);

            // When selected, a translucent gray fill replaces any configured background color.
            if (IsSelected)
            {
                ctx.DrawRectangle(
                    RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, textBorderRect);
            }
            else
            {
                Color? indicatorsBgColor = ObjectWithIndicators.IndicatorsBackground(this);
                if (indicatorsBgColor != null)
                    ctx.DrawRectangle(RenderCache.SolidColorBrush(indicatorsBgColor.Value), null, textBorderRect);
            }
            ctx.DrawGeometry(RenderCache.SolidColorBrush(ObjectWithIndicators.IndicatorsFontColor(this)), null, textGeometry);
            // The pops undo the rotation first and then the translation, in the reverse order of
            // the pushes.
            ctx.Pop();
            ctx.Pop();

            return textBorderRect;
        }
        private void RenderMotionPoint(DrawingContext ctx, Point motionPointLocation)
        {
            // Handles are drawn only on a selected object, and a larger 7-unit ring marks the
            // handle flagged by SetInnerSelection.
            if (!IsSelected)
                return;

            ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerBlue), null, motionPointLocation, IndicatorsPointRadius, IndicatorsPointRadius);
            if (IndicatorsAreSelected)
            {
                const double r = 7d;
                ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, motionPointLocation, r, r);
            }
        }
        private void RenderRefMark(DrawingContext ctx, Point motionPointLocation, double textWidth)
        {
            Point? refMarkLocation = IndicatorsRefMarkLocation();
            // There is no ref mark in the auto-location display mode or when either stored
            // coordinate is missing.
            if (!refMarkLocation.HasValue) 
                return;
            // The reference line runs from the ref mark to the nearer end of the baseline. The
            // baseline is drawn horizontally in scene coordinates, with the text's width and
            // centered on the handle.
            Point refLineAttachmentPoint = RefLineAttachmentPoint(refMarkLocation.Value, motionPointLocation, textWidth);

            Pen linePen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black),
                ObjectWithIndicators.IndicatorsRefMarkThickness(this), DashStyles.Solid, PenLineCap.Round, PenLineCap.Round
            );
            ctx.DrawLine(linePen, refLineAttachmentPoint, refMarkLocation.Value);
            ctx.DrawLine(linePen, new Point(motionPointLocation.X - textWidth / 2d, motionPointLocation.Y), new Point(motionPointLocation.X + textWidth / 2d, motionPointLocation.Y));

            if (IsSelected)
            {
                ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerBlue), null, refMarkLocation.Value, IndicatorsPointRadius, IndicatorsPointRadius);
                
                if (IndicatorsRefMarkIsSelected)
                {
                    const double r = 7d;
                    ctx.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, refMarkLocation.Value, r, r);
                }
            }
        }
        /// <summary>
        /// Picks an end of the horizontal baseline. With center X=100 and width 40 the ends are 80
        /// and 120. A ref mark at X=130 gives the right end, X=70 gives the left end, and X=105 (25
        /// from the left, 15 from the right) gives the right end. A tie goes to the left end, and Y
        /// is always the baseline's.
        /// </summary>
        public Point RefLineAttachmentPoint(Point refMark, Point baseLineCenter, double textWidth)
        {
            double baseLineLeftX = baseLineCenter.X - textWidth / 2d;
            double baseLineRightX = baseLineCenter.X + textWidth / 2d;

            double distanceToLeft = refMark.X - baseLineLeftX;
            double distanceToRight = baseLineRightX - refMark.X;

            if (distanceToRight < 0d)
                return new Point(baseLineRightX, baseLineCenter.Y);

            if (distanceToLeft < 0d)
                return new Point(baseLineLeftX, baseLineCenter.Y);

            if (distanceToRight < distanceToLeft)
                return new Point(baseLineRightX, baseLineCenter.Y);
            return new Point(baseLineLeftX, baseLineCenter.Y);
        }
        /// <summary>
        /// Angles from -185 through -5 inclusive keep their orientation, and anything outside that
        /// range gets the extra 180 degrees.
        /// </summary>
        private static bool TurnTextUpsideDown(double rotationAngle)
        {
            return rotationAngle < -180 - VerticalAngleDelta || rotationAngle > -VerticalAngleDelta;
        }

        /// <summary>
        /// The full indicator text is rebuilt on every call.
        /// </summary>
        public bool HasIndicators() => IndicatorsText().Length > 0;

        protected void RenderIndicators(DrawingContext ctx)
        {
            var indicatorsText = IndicatorsText();
            // With no text, nothing is drawn and the cached box, angle and anchor keep their
            // previous values.
            if (indicatorsText.Length == 0)
                return;
            var formattedText = IndicatorsFormattedText(indicatorsText);

            switch (IndicatorsLocationMode)
            {
                case IndicatorLocationModes.Auto:
                    IndicatorsAutoLocation(out var indicatorsLocationPoint, out var rotationAngle, out var verticalOffset);
                    RenderIndicators(ctx, formattedText, indicatorsLocationPoint, rotationAngle, verticalOffset);
                    break;

                case IndicatorLocationModes.Relative:
                    Point zero = IndicatorsRelativeZero();
                    var indX = ObjectWithIndicators.IndicatorsX(this);
                    var indY = ObjectWithIndicators.IndicatorsY(this);
                    if (!indX.HasValue || !indY.HasValue) 
                        return;
                    // A fixed angle of 90 is flipped by TurnTextUpsideDown, giving 90+90+180=360,
                    // so relative text is drawn unrotated with its anchor at the stored offset.
                    RenderIndicators(ctx, formattedText, zero + new Vector(indX.Value, indY.Value), 90d, 0d);
                    break;
            }
        }

        public IndicatorLocationModes IndicatorsLocationMode
        {
            get
            {
                // Auto is chosen when either stored coordinate is missing or the scene shows
                // indicators in auto locations. Relative is chosen only when both coordinates
                // exist and that mode is off.
                if (!ObjectWithIndicators.IndicatorsX(this).HasValue || !ObjectWithIndicators.IndicatorsY(this).HasValue
                    || IoC.Scene.HasDisplayModeEnabled(DisplayIndicatorsInAutoLocationsMode.ModeId))
                {
                    return IndicatorLocationModes.Auto;
                }
                return IndicatorLocationModes.Relative;
            }
        }

        public Point IndicatorsLocation()
        {
            switch (IndicatorsLocationMode)
            {
                case IndicatorLocationModes.Auto:
                    return IndicatorsAutoLocation();
                case IndicatorLocationModes.Relative:
                    // In Relative mode the handle is the same point that RenderIndicators uses as
                    // the text anchor.
                    Point barMarkCenter = IndicatorsRelativeZero();
                    var indX = ObjectWithIndicators.IndicatorsX(this);
                    var indY = ObjectWithIndicators.IndicatorsY(this);
                    if (indX.HasValue && indY.HasValue)
                        return barMarkCenter + new Vector(indX.Value, indY.Value);
                    break;
                default:
                    System.Diagnostics.Debug.Fail("Unexpected indicators location mode");
                    break;
            }
            // Reached only when no branch returns a point, and gives the origin.
            return new Point();
        }
        public Point? IndicatorsRefMarkLocation()
        {
            // The auto-location display mode hides the ref mark, consistent with
            // IndicatorsLocationMode ignoring the stored offsets in that mode.
            if (IoC.Scene.HasDisplayModeEnabled(DisplayIndicatorsInAutoLocationsMode.ModeId))
                return null;

            var refMarkX = ObjectWithIndicators.IndicatorsRefMarkX(this);
            var refMarkY = ObjectWithIndicators.IndicatorsRefMarkY(this);
            if (refMarkX.HasValue && refMarkY.HasValue)
                return IndicatorsRelativeZero() + new Vector(refMarkX.Value, refMarkY.Value);
            return null;
        }
        public Point IndicatorsAutoLocation()
        {
            // Applies the offset along Y as if the text were unrotated, then turns it about the
            // anchor by the same angle RenderIndicatorsText uses. For Top the handle lands on the
            // text's bottom edge, and for Bottom on its top edge.
            IndicatorsAutoLocation(out var indicatorsLocation, out var rotationAngle, out var verticalOffset);

            var offsetLocation = new Point();
            switch (ObjectWithIndicators.IndicatorsLocation(this))
            {
                case IndicatorLocations.Top:
                    offsetLocation = indicatorsLocation + new Vector(0, -verticalOffset);
                    break;
                case IndicatorLocations.Bottom:
                    offsetLocation = indicatorsLocation + new Vector(0, verticalOffset);
                    break;
                default:
                    System.Diagnostics.Debug.Fail("unknown indicators location");
                    break;
            }
            return offsetLocation.Rotate(rotationAngle + 90d + (TurnTextUpsideDown(rotationAngle) ? 180 : 0), indicatorsLocation);
        }
        public Point IndicatorsRefMarkAutoLocation()
        {
            // In auto placement the ref mark position is the bare anchor, without the vertical
            // offset or rotation.
            IndicatorsAutoLocation(out var indicatorsLocation, out _, out _);
            return indicatorsLocation;
        }
        public bool IndicatorsAreSelected { get; set; }
        public bool IndicatorsRefMarkIsSelected { get; set; }

        protected override void ClearInnerSelection()
        {
            base.ClearInnerSelection();
            // Both handle flags are reset along with the base class's inner selection.
            IndicatorsRefMarkIsSelected = false;
            IndicatorsAreSelected = false;
        }

        public override bool SetInnerSelection(Point location)
        {
            const bool isSelected = true;
            // The base result is combined with the handle hits: a hit always reports a change,
            // while a miss only clears the flag without reporting one.
            bool hasChanged = base.SetInnerSelection(location);

            //Indicators
            if (IndicatorsLocation().DistanceIsLessThan(location, IndicatorsPointRadius))
            {
                IndicatorsAreSelected = true;
                hasChanged |= isSelected;
            }
            else
            {
                IndicatorsAreSelected = false;
            }

            //Ref Mark
            Point? refMark = IndicatorsRefMarkLocation();
            // The ref mark is tested only when it exists, and its flag is cleared otherwise.
            if (refMark.HasValue && refMark.Value.DistanceIsLessThan(location, IndicatorsPointRadius))
            {
                IndicatorsRefMarkIsSelected = true;
                hasChanged |= isSelected;
            }
            else
            {
                IndicatorsRefMarkIsSelected = false;
            }

            // The object is redrawn after every call so that the handle rings match the new flags.
            Render(false);
            return hasChanged;
        }

        public override Rect Perimeter()
        {
            // Rotates the cached local box by the cached angle and shifts it to the cached anchor,
            // giving the text area in scene coordinates as of the last render.
            Rect box = _indicatorsRect;
            box = box.Rotate(_indicatorsAngle);
            box.Location += (Vector)_indicatorsLocation;
            return box;
        }

        public abstract Point CoerceRefMarMarkLocationWhenMoving(Point refMarkLocation);
    }
}
