/*
 * Draws a fire-pike symbol: a red horizontal shaft with an open bracket at its left end and three
 * small filled arrows pointing at the shaft, two from above and one from below. The static
 * constructor builds four stream geometries and a thin red pen with flat caps, and freezes each of
 * them. OnRender draws the shaft as a line and then draws these geometries with that one pen. The
 * upper arrows are placed using ArrowOffsetX, so changing it moves both of them symmetrically.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ПожарнаяПика : RibItemTemplateBase
    {
        private static readonly StreamGeometry RearPartGeometry;
        /// <summary>
        /// This is the upper arrows' horizontal distance from the center, which puts them at x = -3
        /// and x = 3.
        /// </summary>
        public const double ArrowOffsetX = 3;
        private static readonly StreamGeometry TopLeftArrowGeometry;

        private static readonly StreamGeometry TopRightArrowGeometry;

        private static readonly StreamGeometry BottomArrowGeometry;
        private static readonly Pen Pen;
        static ПожарнаяПика()
        {
            RearPartGeometry = new StreamGeometry();
            TopLeftArrowGeometry = new StreamGeometry();
            TopRightArrowGeometry = new StreamGeometry();
            BottomArrowGeometry = new StreamGeometry();
            // Flat caps keep each stroke end flush with its point, so the shaft and the bracket
            // ends do not reach past their coordinates.
            Pen = IoC.RenderCache.Pen(Brushes.Red, 0.5, PenLineCap.Flat, PenLineCap.Flat);
            using (StreamGeometryContext g = RearPartGeometry.Open())
            {
                // The bracket is open and unfilled: (-12,-3) → (-10,-3) → (-10,3) → (-12,3), with
                // its vertical side at x = -10, the shaft's left end.
                g.BeginFigure(new Point(-12, -3), isFilled: false, isClosed: false);
                g.LineTo(new Point(-10, -3), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(-10, 3), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(-12, 3), isStroked: true, isSmoothJoin: false);
            }
            RearPartGeometry.Freeze();
            using (StreamGeometryContext g = TopLeftArrowGeometry.Open())
            {
                // The stem runs from (-3,-6) down to the tip at (-3,-0.5), then through head
                // corners (-4,-2.5) and (-2,-2.5) back to the tip, so the tip stops 0.5 above the
                // shaft at y = 0. Filling this open figure fills only the small head triangle,
                // because the implied closing segment runs back along the stem and encloses no
                // area.
                g.BeginFigure(new Point(-ArrowOffsetX, -6), isFilled: true, isClosed: false);
                g.LineTo(new Point(-ArrowOffsetX, -3 + 2.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(-ArrowOffsetX - 1, -3 + 0.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(-ArrowOffsetX + 1, -3 + 0.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(-ArrowOffsetX, -3 + 2.5), isStroked: true, isSmoothJoin: false);
            }
            TopLeftArrowGeometry.Freeze();

            using (StreamGeometryContext g = TopRightArrowGeometry.Open())
            {
                // This is the top-left arrow mirrored to x = +3, drawn through the same sequence
                // of points.
                g.BeginFigure(new Point(ArrowOffsetX, -6), isFilled: true, isClosed: false);
                g.LineTo(new Point(ArrowOffsetX, -3 + 2.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(ArrowOffsetX - 1, -3 + 0.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(ArrowOffsetX + 1, -3 + 0.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(ArrowOffsetX, -3 + 2.5), isStroked: true, isSmoothJoin: false);
            }
            TopRightArrowGeometry.Freeze();

            using (StreamGeometryContext g = BottomArrowGeometry.Open())
            {
                // This arrow points up: the stem runs from (0,6) to the tip at (0,0.5), with head
                // corners (-1,2.5) and (1,2.5), so the tip stops 0.5 below the shaft.
                g.BeginFigure(new Point(0, 6), isFilled: true, isClosed: false);
                g.LineTo(new Point(0, 3 - 2.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(0 - 1, 3 - 0.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(0 + 1, 3 - 0.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(0, 3 - 2.5), isStroked: true, isSmoothJoin: false);
            }
            BottomArrowGeometry.Freeze();
            Pen.Freeze();
        }
        /// <summary>
        /// This returns the same 3.024 as the rectangle-and-label templates, not the 1.512 used by
        /// the other single-shape symbols.
        /// </summary>
        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy() { return new ПожарнаяПика(); }
        public override int Code { get { return 172; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Fire pike" : "Пожарная пика"; } }
        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }
            return base.HasPropertyEnabled(propertyName);
        }
        /// <summary>
        /// The box spans x -15 to 15 and y -10 to 10, which holds the drawing's extent of x -12 to
        /// 10 and y -6 to 6.
        /// </summary>
        public override System.Windows.Rect Perimeter() { return new Rect(-15, -10, 30, 20); }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }

            // The shaft is drawn first, then the bracket, stroked only because its brush is null,
            // then the three arrows filled red.
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
            ctx.DrawGeometry(null, Pen, RearPartGeometry);

            ctx.DrawGeometry(Brushes.Red, Pen, TopLeftArrowGeometry);
            ctx.DrawGeometry(Brushes.Red, Pen, TopRightArrowGeometry);
            ctx.DrawGeometry(Brushes.Red, Pen, BottomArrowGeometry);
        }
    }
}
