/*
 * Draws a movable fire-extinguisher symbol: a red triangle with a black outline, standing on a
 * horizontal axle with short ticks at each end. The static constructor builds and freezes the
 * triangle geometry and the pen once. OnRender strokes the axle and ticks with that same pen on
 * every call. Only the axle lines and the code set it apart from the portable extinguisher, which
 * draws the same triangle.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ОгнетушительПередвижной : RibItemTemplateBase
    {
        private static readonly StreamGeometry TriangleGeometry;
        private static readonly Pen Pen;
        static ОгнетушительПередвижной()
        {
            TriangleGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1.0);

            using (StreamGeometryContext g = TriangleGeometry.Open())
            {
                // The corners are (10,10), (-10,10) and (0,-10), so the base lies on y = 10 and
                // the apex points up at the top center; the figure is closed and filled.
                g.BeginFigure(new Point(10, 10), true, true);
                g.LineTo(new Point(-10, 10), true, false);
                g.LineTo(new Point(0, -10), true, false);
            }
            TriangleGeometry.Freeze();
            Pen.Freeze();
        }
        public override double Scale { get { return 1.512; } }
        public override IRibItemTemplate Copy() { return new ОгнетушительПередвижной(); }
        /// <summary>
        /// Each template in this namespace returns its own fixed code; the portable extinguisher,
        /// drawn with the same triangle, uses 156.
        /// </summary>
        public override int Code { get { return 157; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Movable fire extinguisher" : "Огнетушитель передвижной"; } }
        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }


        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }
            return base.HasPropertyEnabled(propertyName);
        }
        public override System.Windows.Rect Perimeter() { return new Rect(-15, -15, 30, 30); }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }

            ctx.DrawGeometry(Brushes.Red, Pen, TriangleGeometry);
            // The axle runs along the triangle's base and reaches 2 units past it on each side,
            // from -12 to 12.
            ctx.DrawLine(Pen, new Point(-12, 10), new Point(12, 10));
            // The end ticks run from y = 7 to 13, which is 3 units on either side of the axle.
            ctx.DrawLine(Pen, new Point(-12, 7), new Point(-12, 13));
            ctx.DrawLine(Pen, new Point(12, 7), new Point(12, 13));
        }
    }
}
