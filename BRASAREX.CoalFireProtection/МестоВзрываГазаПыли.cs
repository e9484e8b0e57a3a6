/*
 * Defines the map symbol for a gas and dust explosion site: a red disc of radius 10 with a black
 * outline, whose top and bottom quarters are painted black. The static constructor builds the
 * quarter-sector shape once. OnRender fills it twice, the second time turned 180 degrees about the
 * centre.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class МестоВзрываГазаПыли : RibItemTemplateBase
    {
        static МестоВзрываГазаПыли()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 1);
            BlackSectionGeometry = new StreamGeometry();
            using (StreamGeometryContext ctx = BlackSectionGeometry.Open())
            {
                ctx.BeginFigure(new Point(), true, true);
                // sin45 is about 0.707, so the two end points, about (-7.07, -7.07) and (7.07,
                // -7.07), lie on the circle of radius 10, 45 degrees either side of straight up.
                double sin45 = Math.Sin((Math.PI / 2) / 2);
                ctx.LineTo(new Point(-sin45 * 10, -sin45 * 10), true, false);
                // A short clockwise arc of radius 10 joins the two points over the top. Because
                // both radii are equal, the 90-degree rotation angle has no effect. The closed
                // figure then returns to the centre to form the sector.
                ctx.ArcTo(new Point(sin45 * 10, -sin45 * 10), new Size(10, 10), 90, false, SweepDirection.Clockwise, true, false);
            }

            BlackSectionGeometry.Freeze();
            Pen.Freeze();
        }

        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new МестоВзрываГазаПыли(); }

        public override int Code { get { return 179; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Explosion of gas and dust site" : "Место взрыва газа и пыли"; }
        }

        public override string CategoryName { get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); } }

        /// <summary>
        /// Used to force the RenderMode to be GeneralObjects
        /// </summary>
        public override Guid? CreationModeId { get { return GeneralObjectDisplayModeId; } }

        public override ImageSource IconSource { get { return CreateIconFromRendering(); } }

        /// <returns true if the property is enabled, false otherwise.</returns>
        public override bool HasPropertyEnabled(string propertyName)
        {
            if (propertyName == IsGeneralPurposeProperty) { return true; }

            return base.HasPropertyEnabled(propertyName);
        }

        /// <returns>The perimeter of the item, used for choosing which item to select when clicking.</returns>
        public override Rect Perimeter() { return new Rect(-15.0, -15.0, 30.0, 30.0); }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new System.ArgumentNullException("ctx"); }

            ctx.DrawEllipse(Brushes.Red, Pen, new Point(), 10, 10);
            // No pen is passed, so the sectors are filled without an outline of their own.
            ctx.DrawGeometry(Brushes.Black, null, BlackSectionGeometry);

            RotateTransform t = new RotateTransform(180);
            t.Freeze();
            ctx.PushTransform(t);

            ctx.DrawGeometry(Brushes.Black, null, BlackSectionGeometry);
            ctx.Pop();
        }

        static Pen Pen;
        static StreamGeometry BlackSectionGeometry;
    }
}
