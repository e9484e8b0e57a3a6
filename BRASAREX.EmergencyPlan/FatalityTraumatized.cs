/*
 * Draws the symbol for the location of a mortally wounded casualty. It is a white circle of radius
 * 10 with a red outline and a red cross through its centre. The red pen is created once and shared
 * by every instance, and Copy returns a new instance that carries no state.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class FatalityTraumatized : EmergencyModelSource
    {
        static readonly Pen Pen = RenderCache.Pen(Brushes.Red, 1);
        public override IRibItemTemplate Copy()
        {
            return new FatalityTraumatized();
        }

        public override int Code => 181;
        public override string OriginalDisplayName => LanguageIsEnglish ? "Сasualty location (mortally wounded)" : "Местонахождение пострадавшего (смертельно травмированного)";


        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException(nameof(ctx));

            ctx.DrawEllipse(Brushes.White, Pen, new Point(), 10, 10);
            // Both lines run from edge to edge of the circle, first vertical and then horizontal.
            ctx.DrawLine(Pen, new Point(0, -10), new Point(0, 10));
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
        }
    }
}
