/*
 * Draws the symbol for a moving rescuer: two concentric white circles centred at (-5,0) and an
 * arrow pointing right along the x axis. The arrow outline is a StreamGeometry built once in the
 * static constructor and then frozen. Every render call and every instance shares it without
 * rebuilding it.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class PersonIssuingRespiratorsInMotion : EmergencyModelSource
    {
        static readonly Pen Pen = RenderCache.Pen(Brushes.Black, 1);
        static readonly StreamGeometry ArrowGeometry = new StreamGeometry();

        static PersonIssuingRespiratorsInMotion()
        {
            // The figure starts at x=5, the right edge of the outer circle, and runs the shaft to
            // x=12. It then traces the head triangle (12,-2), (15,0), (12,2) and returns to the
            // shaft, as one filled and closed figure.
            using (StreamGeometryContext ctx = ArrowGeometry.Open())
            {
                ctx.BeginFigure(new Point(5, 0), true, true);
                ctx.LineTo(new Point(12, 0), true, false);
                ctx.LineTo(new Point(12, -2), true, false);
                ctx.LineTo(new Point(15, 0), true, false);
                ctx.LineTo(new Point(12, 2), true, false);
                ctx.LineTo(new Point(12, 0), true, false);
            }
            // Freezing makes the shared geometry read-only, which WPF requires before a Freezable
            // can be used across threads.
            ArrowGeometry.Freeze();
        }

        public override IRibItemTemplate Copy()
        {
            return new PersonIssuingRespiratorsInMotion();
        }

        public override int Code => 187;
        public override string OriginalDisplayName => LanguageIsEnglish ? "Moving rescuer" : "Респираторщик в движении";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            ctx.DrawEllipse(Brushes.White, Pen, new Point(-5, 0), 10, 10);
            ctx.DrawEllipse(Brushes.White, Pen, new Point(-5, 0), 5, 5);
            // The arrow is both filled black and stroked, so the thin shaft stays visible.
            ctx.DrawGeometry(Brushes.Black, Pen, ArrowGeometry);
        }
    }
}
