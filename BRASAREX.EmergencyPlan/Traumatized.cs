/*
 * Draws the casualty marker as a white circle of radius 10 at the origin, crossed by a vertical
 * and a horizontal diameter. All three are stroked with one static blue pen 1 unit wide, shared by
 * every instance.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class Traumatized : EmergencyModelSource
    {
        private static readonly Pen Pen = IoC.RenderCache.Pen(Brushes.Blue, 1);

        public override IRibItemTemplate Copy()
        {
            return new Traumatized();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_LOCATION_OF_SURVIVORS;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Сasualty location (wounded)" : "Местонахождение пострадавшего (травмированного)";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            // default(Point) is (0,0), the same centre the other circle markers pass explicitly.
            ctx.DrawEllipse(Brushes.White, Pen, default, 10, 10);
            // Both lines run from edge to edge of the circle, at ±10, and are drawn after it so
            // the white fill stays beneath them.
            ctx.DrawLine(Pen, new Point(0, -10), new Point(0, 10));
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
        }
    }
}
