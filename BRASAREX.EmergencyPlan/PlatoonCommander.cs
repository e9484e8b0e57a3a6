/*
 * Draws the platoon-commander marker as a white circle of radius 10 centred on the origin, with a
 * black outline 1 unit wide. The pen is a static shared by all instances, and Copy returns a new
 * instance because there is no state to copy.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class PlatoonCommander : EmergencyModelSource
    {
        private static readonly Pen Pen = IoC.RenderCache.Pen(Brushes.Black, 1);

        public override IRibItemTemplate Copy()
        {
            return new PlatoonCommander();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_PLATOON_COMMANDER;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Platoon commander" : "Командир взвода";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            // A radius of 10 keeps the circle inside the base 30 by 30 perimeter.
            ctx.DrawEllipse(Brushes.White, Pen, new Point(0, 0), 10, 10);
        }
    }
}
