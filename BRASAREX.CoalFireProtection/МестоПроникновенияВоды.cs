/*
 * Draws a water-penetration symbol as a rib item template: a blue circle with a short stem that
 * leads to a blue downward arrow below it. The static constructor builds the pen and the arrow
 * once. The property overrides give the base class fixed metadata, and OnRender draws the circle,
 * stem and arrow with those shared objects. All drawing resources are static and frozen, so every
 * instance and every copy draws with the same objects.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class МестоПроникновенияВоды : RibItemTemplateBase
    {
        private static readonly Pen Pen;
        private static readonly StreamGeometry ArrowGeometry;
        public const double ArrowSize = 4;
        /// <summary>
        /// With ArrowSize 4 the arrow's corners are (-4, 9), (0, 15) and (4, 9), so the tip lands
        /// at y = 15, the bottom edge of Perimeter.
        /// </summary>
        static МестоПроникновенияВоды()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1.0);
            ArrowGeometry = new StreamGeometry(); ;
            using (StreamGeometryContext g = ArrowGeometry.Open())
            {
                g.BeginFigure(new Point(-ArrowSize, 9), isFilled: true, isClosed: true);
                g.LineTo(new Point(0, 9 + ArrowSize * 1.5), isStroked: true, isSmoothJoin: false);
                g.LineTo(new Point(ArrowSize, 9), isStroked: true, isSmoothJoin: false);
            }
            // Freezing makes the shared geometry immutable, so every instance can draw it from any
            // thread.
            ArrowGeometry.Freeze();
            Pen.Freeze();
        }
        public override double Scale { get { return 1.512; } }
        public override IRibItemTemplate Copy() { return new МестоПроникновенияВоды(); }
        public override int Code { get { return 176; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Water penetration site" : "Место проникновения воды в выработку"; } }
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
            // The circle is centered at (0,-5) with radius 10, so its bottom is at y = 5; this
            // stem runs from 5 to 9 and joins the circle to the arrow's base.
            ctx.DrawLine(Pen, new Point(0, 5), new Point(0, 9));

            ctx.DrawGeometry(Brushes.Blue, Pen, ArrowGeometry);

            var p = new Point(0, -5);

            // The circle spans x -10 to 10 and y -15 to 5, which keeps it inside the ±15 Perimeter
            // box.
            ctx.DrawEllipse(Brushes.Blue, Pen, p, 10, 10);
        }
    }
}
