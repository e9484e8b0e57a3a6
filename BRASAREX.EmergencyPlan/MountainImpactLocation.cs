/*
 * Draws the rock-bump marker as two diamonds around the origin: a black outer one with a smaller
 * red one on top. Both are built once as StreamGeometry in the static constructor from the
 * half-size constants, and then frozen. OnRender fills them in that order, so the red shows inside
 * a black border.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class MountainImpactLocation : EmergencyModelSource
    {
        /// <summary>
        /// The outer diamond reaches y from -12.5 to 12.5 and x from -8 to 8.
        /// </summary>
        private const double HalfHeight = 12.5;
        private const double HalfWidth = 8.0;
        /// <summary>
        /// Shrinks the inner diamond's height: 0.7 × 12.5 = 8.75.
        /// </summary>
        private const double ScaleFactor = 0.7;

        private static readonly StreamGeometry OuterGeometry;
        private static readonly StreamGeometry InnerGeometry;

        static MountainImpactLocation()
        {
            OuterGeometry = new StreamGeometry();
            InnerGeometry = new StreamGeometry();
            using (var ctx = OuterGeometry.Open())
            {
                // Closed and filled: corners at the top, right, bottom and left, with the last
                // edge back to the top supplied by closing the figure.
                ctx.BeginFigure(
                    new Point(0, -HalfHeight), 
                    true, true
                );
                ctx.LineTo(new Point(HalfWidth, 0), true, false);
                ctx.LineTo(new Point(0, HalfHeight), true, false);
                ctx.LineTo(new Point(-HalfWidth, 0), true, false);
            }
            OuterGeometry.Freeze();
            using (var ctx = InnerGeometry.Open())
            {
                // Inner corners sit at (0,-8.75), (5.6,0), (0,8.75) and (-5.6,0), since 8 × 0.7 =
                // 5.6.
                ctx.BeginFigure(
                    new Point(0, -ScaleFactor * HalfHeight), 
                    true, true
                );
                ctx.LineTo(new Point(HalfWidth * 0.7, 0), true, false);
                ctx.LineTo(new Point(0, ScaleFactor * HalfHeight), true, false);
                ctx.LineTo(new Point(-HalfWidth * 0.7, 0), true, false);
            }
            InnerGeometry.Freeze();
        }
        
        public override IRibItemTemplate Copy()
        {
            return new MountainImpactLocation();
        }

        public override int Code => (int) EmergencyCode.EMERGENCY_ROCK_BUMP_SITE;

        public override bool GOST => true;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Rock bump site" : "Место проявления горного удара";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }

            // Outer first; drawing the inner diamond first would hide it under the black fill.
            ctx.DrawGeometry(Brushes.Black, null, OuterGeometry);
            ctx.DrawGeometry(Brushes.Red, null, InnerGeometry);
        }
    }
}
