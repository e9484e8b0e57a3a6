/*
 * Draws the squad-commander marker as a white circle of radius 10 at the origin with a horizontal
 * diameter. Both are stroked with a shared black pen 1 unit wide. It differs from PlatoonCommander
 * only by that line, its code and its name.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class SquadCommander : EmergencyModelSource
    {
        private static readonly Pen Pen = IoC.RenderCache.Pen(Brushes.Black, 1);

        public override IRibItemTemplate Copy()
        {
            return new SquadCommander();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_SQUAD_COMMANDER;

        public override string OriginalDisplayName =>IoC.LanguageIsEnglish ? "Squad commander" : "Командир отделения";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            ctx.DrawEllipse(Brushes.White, Pen, new Point(0, 0), 10, 10);
            // Drawn after the ellipse so the white fill does not cover it; it ends at x = ±10, on
            // the circle itself.
            ctx.DrawLine(Pen, new Point(-10, 0), new Point(10, 0));
        }
    }
}
