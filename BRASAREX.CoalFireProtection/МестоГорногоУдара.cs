/*
 * Defines the map symbol for a rock bump site: a black diamond with a smaller red diamond inside
 * it, leaving a black border. The static constructor builds both shapes once. OnRender draws them
 * without any pen, black first so the red one lands on top. Code, scale, names, category and the
 * 30 by 30 hit-test square follow the pattern of the other templates.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class МестоГорногоУдара : RibItemTemplateBase
    {
        static МестоГорногоУдара()
        {
            OuterGeometry = new StreamGeometry();
            InnerGeometry = new StreamGeometry();

            using (StreamGeometryContext ctx = OuterGeometry.Open())
            {
                // The corners are (0, -12.5), (8, 0), (0, 12.5) and (-8, 0), making a diamond 16
                // wide and 25 tall that fits inside the selection square.
                ctx.BeginFigure(new Point(0, -HalfHeight), true, true);
                ctx.LineTo(new Point(HalfWidth, 0), true, false);
                ctx.LineTo(new Point(0, HalfHeight), true, false);
                ctx.LineTo(new Point(-HalfWidth, 0), true, false);
            }

            OuterGeometry.Freeze();

            using (StreamGeometryContext finnerctx = InnerGeometry.Open())
            {
                // Every corner is scaled by 0.7, the same value as ScaleFactor, giving (0, -8.75)
                // at the top and (5.6, 0) at the right. Along the axes the black band is therefore
                // 3.75 deep at the tips and 2.4 at the sides.
                finnerctx.BeginFigure(new Point(0, -(HalfHeight * .7)), true, true);
                finnerctx.LineTo(new Point((HalfWidth * .7), 0), true, false);
                finnerctx.LineTo(new Point(0, (HalfHeight * .7)), true, false);
                finnerctx.LineTo(new Point(-(HalfWidth * .7), 0), true, false);
            }

            InnerGeometry.Freeze();
        }

        public const double HalfHeight = 25.0 / 2;
        public const double HalfWidth = 8.0;
        public const double ScaleFactor = .7;

        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new МестоГорногоУдара(); }

        public override int Code { get { return 180; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Rock bump site" : "Место проявления горного удара"; }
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

            // Order matters: if the red shape were drawn before the black one it would be hidden
            // entirely, since the outer diamond covers the inner.
            ctx.DrawGeometry(Brushes.Black, null, OuterGeometry);
            ctx.DrawGeometry(Brushes.Red, null, InnerGeometry);
        }

        static StreamGeometry OuterGeometry;
        static StreamGeometry InnerGeometry;
    }
}
