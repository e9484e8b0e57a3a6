/*
 * Describes a red stationary-nozzle symbol. It draws the same shaft, tail tick and arrowhead as
 * the hand nozzle, plus two short flange ticks on the shaft. The static constructor builds and
 * freezes the arrowhead and pen once for the type, and all instances share them through OnRender.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CoalFireProtection
{
    internal class СтволПожарныйСтационарный: RibItemTemplateBase
    {
        static СтволПожарныйСтационарный() 
        {
            ArrowGeometry = new StreamGeometry();
            Pen = IoC.RenderCache.Pen(Brushes.Red, 1);

            using (var ctx = ArrowGeometry.Open())
            {
                // Closed, filled triangle with its tip at (10,0) and its base at x = 6, 5 units
                // tall.
                ctx.BeginFigure(new Point(6, -2.5), true /* is filled */, true /* is closed */);
                ctx.LineTo(new Point(10, 0), true /* is stroked */, false /* is smooth join */);
                ctx.LineTo(new Point(6, 2.5), true /* is stroked */, false /* is smooth join */);
            }

            // Freezing makes the shared static geometry and pen immutable for every instance.
            ArrowGeometry.Freeze();
            Pen.Freeze();
        }

        public override double Scale
        {
            get { return 2 * 1.512; }
        }

        public override IRibItemTemplate Copy()
        {
            return new СтволПожарныйСтационарный();
        }

        public override int Code
        {
			// Four above the hand nozzle's 166, giving 170.
			get { return 166 + 4; }
        }

        public override string OriginalDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Stationary nozzle" : "Ствол пожарный стационарный"; }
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
            // Spans -15 to 15 horizontally and -10 to 10 vertically, enclosing the shaft, the tail
            // tick and the arrow.
            return new Rect(-15, -10, 30, 20);
        }

        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            // A null context throws here instead of failing inside the first draw call.
            if (ctx == null)
                throw new ArgumentNullException("ctx");

            // Line
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(8, 0));
            ctx.DrawLine(Pen, new Point(-10, 2), new Point(-10, -2));

            // Arrow
            ctx.DrawGeometry(Brushes.Red, null, ArrowGeometry);

            // Flange
            ctx.DrawLine(Pen, new Point(-2.5, 0), new Point(-2.5, 2));
            // The flange ticks at x = -2.5 and x = -0.5 rise 2 units on one side of the shaft
            // only, which sets this symbol apart from the hand nozzle.
            ctx.DrawLine(Pen, new Point(-.5, 0), new Point(-.5, 2));
        }

        private static StreamGeometry ArrowGeometry;
        private static Pen Pen;
    }
}
