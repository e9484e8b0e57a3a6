/*
 * Defines the map symbol for a sprinkler: a red horizontal pipe with a filled red nozzle disc and
 * two lines fanning out to the right. A static constructor creates and freezes the shared pen
 * before any instance can render. The other members report code, scale, names, category and
 * hit-test area the same way as the other fire-protection templates.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class ВодянойРаспылитель : RibItemTemplateBase
    {
        static ВодянойРаспылитель()
        {
            // Creating and freezing the pen happen together here, once for the type, before
            // OnRender first reads Pen.
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);
            Pen.Freeze();
        }

        public override double Scale { get { return 1.512; } }

        public override IRibItemTemplate Copy() { return new ВодянойРаспылитель(); }

        public override int Code { get { return 171; } }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Sprinkler" : "Водяной распылитель"; }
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
        public override Rect Perimeter() { return new Rect(-30.0 / 2, -20.0 / 2, 30.0, 20.0); }

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
            {
                throw new ArgumentNullException("ctx");
            }

            // The pipe runs from x = -12 to 13, and the disc of radius 4 sits at x = 4. The two
            // fan lines go to (13, ±4), so everything stays inside the 30 by 20 selection
            // rectangle.
            ctx.DrawLine(Pen, new Point(-12.0, 0), new Point(13.0, 0));
            ctx.DrawEllipse(Brushes.Red, Pen, new Point(20.0 / 5, 0), 8.0 / 2, 8.0 / 2);
            ctx.DrawLine(Pen, new Point(20.0 / 5, 0), new Point(13.0, 20.0 / 5));
            ctx.DrawLine(Pen, new Point(20.0 / 5, 0), new Point(13.0, -20.0 / 5));
        }

        static Pen Pen;
    }
}
