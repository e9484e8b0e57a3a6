/*
 * Defines the map symbol for a squad commander: a white disc of radius 10 with a black outline,
 * split by a horizontal line through its centre. It reports code, scale, names and category,
 * always enables the general-purpose property, and uses a 30 by 30 square centred on the origin
 * for hit testing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class КомандирОтделения : RibItemTemplateBase
    {
        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new КомандирОтделения(); }

        public override int Code { get { return 189; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Squad commander" : "Командир отделения"; }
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
            // General-purpose is on regardless of the base class; every other property name is
            // answered by the base.
            if (propertyName == IsGeneralPurposeProperty) { return true; }

            return base.HasPropertyEnabled(propertyName);
        }

        /// <returns>The perimeter of the item, used for choosing which item to select when clicking.</returns>
        public override Rect Perimeter() { return new Rect(-15.0, -15.0, 30.0, 30.0); }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) { throw new System.ArgumentNullException("ctx"); }

            ctx.DrawEllipse(Brushes.White, Pen, new Point(0, 0), 10, 10);
            // The line runs across the full diameter, -10 to 10, and is drawn after the disc so
            // the white fill does not cover it.
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
        }

        static Pen Pen = IoC.RenderCache.Pen(Brushes.Black, 1);
    }
}
