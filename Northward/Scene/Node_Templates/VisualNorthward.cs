/*
 * Draws the north-direction marker: a straight line with a half-black, half-white arrowhead at
 * each end, turned by the ground's screen rotation, plus an upright letter near the start end. The
 * constructor builds and freezes the fixed start arrowhead once. OnRender reads the node's scale
 * percentage into the shared static factor, rebuilds the scale-dependent end arrowhead and draws
 * the arrow under one rotation. Perimeter reuses that factor for the bounding box, and font, size
 * and letter colour come from the parent node's stored properties.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using Northward.Object_Props;
using Northward.Scene.Display_Modes;
using Vector = System.Windows.Vector;

namespace Northward.Scene.Node_Templates
{
    // ReSharper disable once RedundantExtendsListEntry
    internal class VisualNorthward : NodeTemplateBase
    {
        /// <summary>
        /// Property sections pick out this marker's nodes by comparing a node's ItemCode with this
        /// value.
        /// </summary>
        public static int CodeValue = 9673;
        public static readonly double MinFontSizeInPixels = Conversions.FromMmToPixel(1.5);
        public static readonly double MaxFontSizeInPixels = Conversions.FromMmToPixel(50);

        /// <summary>
        /// Arrow length in millimetres at 100% scale; it is multiplied by _scale and converted to
        /// pixels wherever the length is needed.
        /// </summary>
        private static double WidthArrow = 40;
        private readonly StreamGeometry StartBottomGeometry = new StreamGeometry();
        /// <summary>
        /// Both end geometries stay unfrozen because OnRender reopens them on every call to fit the
        /// current scale, and a frozen geometry could not be reopened.
        /// </summary>
        private readonly StreamGeometry EndBottomGeometry = new StreamGeometry();

        private readonly StreamGeometry StartTopGeometry = new StreamGeometry();
        private readonly StreamGeometry EndTopGeometry = new StreamGeometry();
        /// <summary>
        /// Static, so one factor is shared by every instance: Perimeter and each render read
        /// whatever value the latest OnRender call wrote. A value of 1 means 100%.
        /// </summary>
        private static double _scale = 1;

        /// <summary>
        /// Builds the start arrowhead as two thin closed barbs meeting along y = 0 with their tips
        /// at the origin. The upper barb runs back through (10 mm, 1 mm) and the lower one through
        /// (10 mm, −1 mm). Freezing them lets every render reuse them unchanged.
        /// </summary>
        public VisualNorthward()
        {
            using (var StartTopContext = StartTopGeometry.Open())
            {
                StartTopContext.BeginFigure(new Point(0, 0), true, true);
                StartTopContext.PolyLineTo(
                    new PointCollection
                    {
                        new Point(Conversions.FromMmToPixel(10), Conversions.FromMmToPixel(1)),
                        new Point(Conversions.FromMmToPixel(8), 0)
                    }, true, true);
            }
            StartTopGeometry.Freeze();
            using (var StartBottomContext = StartBottomGeometry.Open())
            {
                StartBottomContext.BeginFigure(new Point(0, 0), true, true);
                StartBottomContext.PolyLineTo(
                    new PointCollection
                    {
                        new Point(Conversions.FromMmToPixel(8), 0),
                        new Point(Conversions.FromMmToPixel(10), -Conversions.FromMmToPixel(1))
                    }, true, true);
            }
            StartBottomGeometry.Freeze();
        }

        public override int Code => CodeValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "North direction" : "Направление на север";

        public override string Description =>
            IoC.LanguageIsEnglish
                ? "Graphic display of the direction coinciding with the meridian and from which the azimuth angle is measured clockwise"
                : "Графическое отображение направления совпадающее с меридианом и от которого отсчитываются угол азимута по часовой стрелке.";

        private Brush TextBrush()
        {
            return RenderCache.SolidColorBrush(NorthwardProperties.RefMarkColor(ParentNode));
        }

        /// <summary>
        /// Returns a fresh template rather than a clone, because the only per-instance state is
        /// geometry, which the constructor and OnRender rebuild.
        /// </summary>
        public override INodeTemplate Copy()
        {
            return new VisualNorthward();
        }

        public override double OrderIndex => 10;

        public override ImageSource Icon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/image_32.xaml");


        /// <summary>
        /// Bounds a zero-height strip as long as the scaled arrow, turned about its middle. The
        /// angle converts GroundRotationAngle from radians to degrees (57.2958 per radian) and adds
        /// 90. The length uses the static _scale, so it reflects the most recently rendered scale.
        /// </summary>
        public override Rect Perimeter()
        {
            var Width = Conversions.FromMmToPixel(WidthArrow * _scale);
            var Angle = GeolocationService.Default.GroundRotationAngle * 57.2958 + 90;
            var point = new Point(0,0);
            // Turned about the arrow's middle in pixels, the same centre OnRender uses.
            return new Rect(point,new Size(Width, 0)).Rotate(Angle,new Point(Width / 2, 0));
        }

        public override Guid? DisplayModeId => DisplayNorthwardMode.ModeId;

        /// <summary>
        /// Tied to the display mode, so switching the mode off hides every marker; OnRender checks
        /// it too.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayNorthwardMode.ModeId);

        /// <summary>
        /// Turns the stored percentage into a factor: 100 gives 1, and the scale panel's minimum of
        /// 48 gives 0.48.
        /// </summary>
        private void Scale(double _scaleCof)
        {
            _scale = _scaleCof / 100;
        }

        /// <summary>
        /// Nothing is drawn without a parent node or while the mode is off. _scale is updated
        /// before any length is computed, because the line, the rotation centre and the end
        /// arrowhead all depend on it.
        /// </summary>
        public override void OnRender(DrawingContext ctx)
        {
            if (ParentNode == null)
            {
                return;
            }

            if (!IsVisible)
            {
                return;
            }
            Scale(NorthwardProperties.Scale(ParentNode));
            var Angle = -GeolocationService.Default.GroundRotationScreenAngle + 90;

            // Rotates about the arrow's midpoint so the marker turns in place; at 100% the arrow
            // is 40 mm long and the centre sits 20 mm along x. Everything up to Pop is drawn under
            // this transform.
            var rotateTransform = new RotateTransform(Angle);
            rotateTransform.CenterX = Conversions.FromMmToPixel(WidthArrow * _scale) / 2;
            rotateTransform.CenterY = 0;
            ctx.PushTransform(rotateTransform);
            var textX = new Point();
            #region Letter's Text Location ..... in circle

            // Picks the letter's offset from the line start, before rotation, by the band that
            // Angle − 90 (the negated screen angle) falls into. For example, a screen angle of
            // −100 gives 100, which is the second band, and with font size 12 the offset is (−7,
            // 6). A negative value matches no band and leaves the offset at the origin.
            if (Angle - 90 >= 0 && Angle - 90 < 90)
            {
                textX = new Point(-7 - NorthwardProperties.FontSize(ParentNode), NorthwardProperties.FontSize(ParentNode) / 3);
            }
            else if (Angle - 90 >= 90 && Angle - 90 < 180)
            {
                textX = new Point(-7, NorthwardProperties.FontSize(ParentNode) / 2);
            }
            else if (Angle - 90 >= 180 && Angle - 90 < 225)
            {
                textX = new Point(-7, -NorthwardProperties.FontSize(ParentNode) / 3);
            }
            else if (Angle - 90 >= 225 && Angle - 90 < 270)
            {
                textX = new Point(-7 - NorthwardProperties.FontSize(ParentNode) / 3, -NorthwardProperties.FontSize(ParentNode) / 2);
            }
            else if (Angle - 90 >= 270 && Angle - 90 < 292)
            {
                textX = new Point(-7 - NorthwardProperties.FontSize(ParentNode) / 3, -NorthwardProperties.FontSize(ParentNode) / 2);
            }

            else if (Angle - 90 >= 292 && Angle - 90 < 315)
            {
                textX = new Point(-7 - NorthwardProperties.FontSize(ParentNode), NorthwardProperties.FontSize(ParentNode) / 3);
            }
            else if (Angle - 90 >= 315 && Angle - 90 < 360)
            {
                textX = new Point(-7 - NorthwardProperties.FontSize(ParentNode), NorthwardProperties.FontSize(ParentNode) / 3);
            }

            else if (Angle - 90 >= 360)
            {
                textX = new Point(-7 - NorthwardProperties.FontSize(ParentNode), NorthwardProperties.FontSize(ParentNode) / 3);
            }

            // The offset is rotated by hand because the text is drawn after Pop, so the anchor
            // follows the arrow while the glyphs stay upright.
            textX = rotateTransform.Transform(textX);

            #endregion

            var GeomPerimeter = Perimeter();
            var pen = new Pen(Brushes.Black, 1);
            var start = new Point(0, 0);
            var end = new Point(Conversions.FromMmToPixel(WidthArrow * _scale), 0);

            ctx.DrawLine(pen, start, end);

            ctx.DrawGeometry(Brushes.Black, pen, StartTopGeometry);
            ctx.DrawGeometry(Brushes.White, pen, StartBottomGeometry);

            // Start of the end arrowhead in millimetres, 8 mm short of the scaled length. At 100%
            // px is 32 and the shape spans 32 mm to 42 mm, reaching past the 40 mm line end.
            // Opening the geometry replaces the figure left by the previous render.
            var px = WidthArrow * _scale - 8;
            using (var EndTopContext = EndTopGeometry.Open())
            {
                EndTopContext.BeginFigure(new Point(Conversions.FromMmToPixel(px), 0), true, true);
                EndTopContext.PolyLineTo(
                    new PointCollection
                    {
                        new Point(Conversions.FromMmToPixel(px + 2), Conversions.FromMmToPixel(1)),
                        new Point(Conversions.FromMmToPixel(px + 10), Conversions.FromMmToPixel(1)),
                        new Point(Conversions.FromMmToPixel(px + 8), 0)
                    }, true, true);
            }

            using (var EndBottomContext = EndBottomGeometry.Open())
            {
                EndBottomContext.BeginFigure(new Point(Conversions.FromMmToPixel(px), 0), true, true);
                EndBottomContext.PolyLineTo(
                    new PointCollection
                    {
                        new Point(Conversions.FromMmToPixel(px + 2), -Conversions.FromMmToPixel(1)),
                        new Point(Conversions.FromMmToPixel(px + 10), -Conversions.FromMmToPixel(1)),
                        new Point(Conversions.FromMmToPixel(px + 8), 0)
                    }, true, true);
            }

            ctx.DrawGeometry(Brushes.Black, pen, EndTopGeometry);
            ctx.DrawGeometry(Brushes.White, pen, EndBottomGeometry);

            // A selected marker gets a 60% grey wash over all four arrowhead parts, drawn without
            // an outline.
            if (ParentNode.IsSelected)
            {
                ctx.DrawGeometry(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, StartTopGeometry);
                ctx.DrawGeometry(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, StartBottomGeometry);
                ctx.DrawGeometry(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, EndTopGeometry);
                ctx.DrawGeometry(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, EndBottomGeometry);
            }
            // Ends the rotation; the text below relies on its pre-rotated anchor instead.
            ctx.Pop();
            var typeface = RenderCache.Typeface(NorthwardProperties.FontFamily(ParentNode), false, false);

            // The letter is a Latin N in English and a Cyrillic letter otherwise. The size is the
            // node's stored value used directly as the font size, which the letter panel shows
            // multiplied by a fixed factor.
            var formattedText = new FormattedText(IoC.LanguageIsEnglish ? "N" : "С",
                System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight,
                typeface,
                NorthwardProperties.FontSize(ParentNode),
                TextBrush());

            var geometry = RenderCache.FormattedTextGeometry(formattedText, textX);
            geometry.Freeze();
            ctx.DrawGeometry(TextBrush(), null, geometry);

            // The selection wash also covers the letter.
            if (ParentNode.IsSelected)
            {
                ctx.DrawGeometry(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, geometry);
            }
        }
    }
}
