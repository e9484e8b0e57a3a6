/*
 * Defines the map symbol for the gas blowing site: a white disc of radius 10 with a black outline
 * and a thick red plus sign, centred on the origin. The template gives the host its code, scale,
 * names and category. It always enables the general-purpose property and uses a 30 by 30 square
 * for hit testing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ВнезапныйВыбросГаза : RibItemTemplateBase
    {
        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new ВнезапныйВыбросГаза(); }

        public override int Code { get { return 178; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Gas blowing site" : "Место внезапного выброса газа и породы"; }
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
            // The general-purpose property is switched on whatever the base class decides; every
            // other name, null included, falls through to the base.
            if (propertyName == IsGeneralPurposeProperty) { return true; }

            return base.HasPropertyEnabled(propertyName);
        }

        /// <returns>The perimeter of the item, used for choosing which item to select when clicking.</returns>
        public override Rect Perimeter() { return new Rect(-15.0, -15.0, 30.0, 30.0); }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new System.ArgumentNullException("ctx"); }

            ctx.DrawEllipse(Brushes.White, BlackPen, new Point(), 10, 10);
            // The red pen is 3 wide with round caps, so each arm of length 6 reaches about 7.5
            // from the centre and stays inside the radius-10 disc.
            ctx.DrawLine(RedPen, new Point(-6, 0), new Point(6, 0));
            ctx.DrawLine(RedPen, new Point(0, -6), new Point(0, 6));
        }

        static Pen BlackPen = IoC.RenderCache.Pen(Brushes.Black, 1);
        static Pen RedPen = IoC.RenderCache.Pen(Brushes.Red, 3, PenLineCap.Round, PenLineCap.Round);
    }
}
