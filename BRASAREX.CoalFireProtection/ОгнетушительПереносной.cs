/*
 * Draws a portable fire-extinguisher symbol: a red triangle with a black outline and nothing else.
 * The static constructor builds and freezes the triangle and the pen once, and OnRender draws
 * them. The geometry matches the movable extinguisher's triangle, so the two are told apart only
 * by the axle lines the movable one adds and by their codes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ОгнетушительПереносной : RibItemTemplateBase
    {
        private static readonly StreamGeometry TriangleGeometry;
        private static readonly Pen Pen;
        static ОгнетушительПереносной()
        {
            TriangleGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1.0);

            using (StreamGeometryContext g = TriangleGeometry.Open())
            {
                // The triangle points up, with its base on y = 10 and its apex at (0,-10), inside
                // the ±15 Perimeter box.
                g.BeginFigure(new Point(10, 10), true, true);
                g.LineTo(new Point(-10, 10), true, false);
                g.LineTo(new Point(0, -10), true, false);
            }
            TriangleGeometry.Freeze();
            Pen.Freeze();
        }
        public override double Scale { get { return 1.512; } }
        /// <summary>
        /// Copy returns a fresh instance; the class has no instance state, so the copy draws
        /// exactly like the original.
        /// </summary>
        public override IRibItemTemplate Copy() { return new ОгнетушительПереносной(); }
        public override int Code { get { return 156; } }
        public override string OriginalDisplayName { get { return (IoC.LanguageIsEnglish) ? "Portable fire extinguisher" : "Огнетушитель переносной"; } }
        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }
            return base.HasPropertyEnabled(propertyName);
        }
        public override System.Windows.Rect Perimeter() { return new Rect(-15, -15, 30, 30); }
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }
        /// <summary>
        /// The icon is built by the base helper from this template's own rendering each time the
        /// property is read.
        /// </summary>
        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }
        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new ArgumentNullException("ctx"); }
            ctx.DrawGeometry(Brushes.Red, Pen, TriangleGeometry);
        }
    }
}
