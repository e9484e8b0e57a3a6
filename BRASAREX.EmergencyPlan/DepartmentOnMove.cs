/*
 * Draws a moving-squad map marker: a white rectangle centred on the origin, a centred caption, and
 * an arrow to its right. The static constructor builds the pen, the caption geometry and the arrow
 * once per type, so every instance's OnRender reuses the same objects. Copy yields a fresh
 * instance that shares them.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class DepartmentOnMove : EmergencyModelSource
    {
        private static readonly Pen Pen;
        private static readonly FormattedText Text;
        private static readonly Geometry TextGeometry;
        private static readonly StreamGeometry ArrowGeometry;

        static DepartmentOnMove()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            // The language is read once, when the type initializes, so the caption keeps that
            // language even if the setting changes later; OriginalDisplayName rereads it on every
            // call.
            Text = IoC.RenderCache.FormattedText(
                IoC.LanguageIsEnglish ? "5 ppl" : "5 чел.",
                new Typeface("GOST Type A"),
                8, Brushes.Black);
            ArrowGeometry = new StreamGeometry();
            // Text must already be set here. Shifting the origin by minus half its width and
            // height puts the caption's centre at (0,0), inside the rectangle that spans -10..10
            // by -5..5.
            TextGeometry = IoC.RenderCache.FormattedTextGeometry(
                Text,
                new Point(-Text.Width / 2, -Text.Height / 2)
            );
            // Filled, closed figure: a stem from the rectangle's right edge at x=10 out to x=12,
            // then a triangle with its base at x=12, y from -2 to 2, and its tip at (15,0).
            using (var ctx = ArrowGeometry.Open())
            {
                ctx.BeginFigure(new Point(10, 0), true, true);
                ctx.LineTo(new Point(12, 0), true, false);
                ctx.LineTo(new Point(12, -2), true, false);
                ctx.LineTo(new Point(15, 0), true, false);
                ctx.LineTo(new Point(12, 2), true, false);
                ctx.LineTo(new Point(12, 0), true, false);
            }
            // Freezing makes the shared static geometry immutable, so all instances can draw it as
            // is.
            ArrowGeometry.Freeze();
        }

        /// <summary>
        /// Twice the base Scale of 1.512, so 3.024.
        /// </summary>
        public override double Scale => 1.512 * 2;

        public override IRibItemTemplate Copy()
        {
            return new DepartmentOnMove();
        }

        public override int Code => (int) EmergencyCode.DIVISION_FOR_THE_MOVING;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Moving squad" : "Отделение в движении";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            // The rectangle goes first so that the caption and the arrow are drawn on top of its
            // white fill.
            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
        }
    }
}
