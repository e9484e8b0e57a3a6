/*
 * Describes a red hand-nozzle symbol as a rib item template. A static constructor builds and
 * freezes the arrowhead geometry and pen once for the type, and every instance shares them in
 * OnRender. The other overrides return fixed metadata: code, scale, localized name,
 * fire-protection category and bounds.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class СтволПожарныйРучной: RibItemTemplateBase
    {
        static СтволПожарныйРучной() 
        {
            ArrowGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);

            using (var ctx = ArrowGeometry.Open())
            {
                // Triangle from (6,-2.5) to the tip at (10,0) and back to (6,2.5); closing the
                // figure adds the base edge.
                ctx.BeginFigure(new Point(6, -2.5), true /* is filled */, true /* is closed */);
                ctx.LineTo(new Point(10, 0), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(6, 2.5), true /* is stroked */, false /* is smooth join */);
            }

            // Frozen objects are immutable, so no caller can alter the shared static instances
            // after this point.
            ArrowGeometry.Freeze();
            Pen.Freeze();
        }

        public override double Scale
        {
            // Twice the 1.512 used by the other fire-protection templates here, giving 3.024.
            get { return 2 * 1.512; }
        }

        public override IRibItemTemplate Copy()
        {
            return new СтволПожарныйРучной();
        }

        public override int Code
        {
			get { return 166; }
        }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Hand nozzle" : "Ствол пожарный ручной"; }
        }

		public override string CategoryName
		{
			get { return IoC.Language.Text(CoalFireProtectionText.FireProtectionId); }
		}

        public override Guid? CreationModeId
        {
            get { return GeneralObjectDisplayModeId; }
        }

        public override ImageSource IconSource
        {
            get { return CreateIconFromRendering(); }
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // Enables the general-purpose property in addition to whatever the base class allows.
            if (propertyName == IsGeneralPurposeProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        public override Rect Perimeter()
        {
            // Covers x from -15 to 15 and y from -10 to 10, which encloses the shaft and the arrow
            // tip at x = 10.
            return new Rect(-15, -10, 30, 20);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Line
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(8, 0));
            // A 4-unit vertical tick closes the tail end of the shaft; the shaft runs on to x = 8,
            // past the arrow base at 6, so no gap shows.
            ctx.DrawLine(Pen, new Point(-10, 2), new Point(-10, -2));
            

            // Arrow
            ctx.DrawGeometry(Brushes.Red, null, ArrowGeometry);
        }

        private static StreamGeometry ArrowGeometry;
        private static Pen Pen;
    }
}
