/*
 * Draws the symbol for fire spread: four red lines through the origin that form eight spokes, 45
 * degrees apart and each 8 long. Perimeter reports a square that extends 2 units beyond the star
 * on every side. The pen is shared by every instance.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class SpreadOfFire : EmergencyModelSource
    {
        #region cache 
        static readonly Pen Pen = RenderCache.Pen(Brushes.Red, 1);
        #endregion

        const double Radius = 8;

        static SpreadOfFire()
        {
            // Freezing makes the shared pen read-only.
            Pen.Freeze();
        }

        public override IRibItemTemplate Copy()
        {
            return new SpreadOfFire();
        }

        public override Rect Perimeter()
        {
            // With Radius 8 this is a 20x20 square whose top-left corner is at (-10,-10).
            return new Rect(-Radius - 2, -Radius - 2, (Radius + 2) * 2, (Radius + 2) * 2);
        }

        public override int Code => 173;
        public override string OriginalDisplayName => LanguageIsEnglish ? "Fire spread" : "Распространение пожара";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null)
                throw new ArgumentNullException(nameof(ctx));

            ctx.DrawLine(Pen, new Point(-Radius, 0), new Point(Radius, 0));
            ctx.DrawLine(Pen, new Point(0, -Radius), new Point(0, Radius));

            // Pi/4 is 45 degrees, so sin and cos are both about 0.707. The diagonal ends therefore
            // sit near (±5.66, ±5.66), on the same radius as the axis lines.
            double angle = Math.PI * 0.25;
            double sin = Math.Sin(angle);
            double cos = Math.Cos(angle);

            ctx.DrawLine(Pen, new Point(-Radius * sin, +Radius * cos), new Point(+Radius * sin, -Radius * cos));
            ctx.DrawLine(Pen, new Point(-Radius * sin, -Radius * cos), new Point(+Radius * sin, +Radius * cos));
        }
    }
}
