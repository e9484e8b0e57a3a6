/*
 * Draws the ground-base marker: a white 20 by 10 rectangle centred on the origin with a short
 * centred caption. The pen, the caption and its geometry are built once in the static constructor
 * and shared by every instance. OnRender draws the box first, then the text over it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class GroundBase : EmergencyModelSource
    {
        private static readonly Pen Pen;
        private static readonly FormattedText Text;
        private static readonly Geometry TextGeometry;

        static GroundBase()
        {
            Pen = IoC.RenderCache.Pen(Brushes.Black, 0.5);
            // Read once at type initialization, so the caption's language stays fixed afterwards.
            Text = IoC.RenderCache.FormattedText(
                IoC.LanguageIsEnglish ? "G.B" : "Н.Б",
                new Typeface("GOST Type A"), 
                8, Brushes.Black);
            // Text must exist first; shifting by half its size centres the caption on (0,0).
            TextGeometry = IoC.RenderCache.FormattedTextGeometry(
                Text,
                new Point(-Text.Width / 2, -Text.Height / 2)
            );
        }

        /// <summary>
        /// 2 × 1.512 = 3.024.
        /// </summary>
        public override double Scale => 1.512 * 2;

        public override IRibItemTemplate Copy()
        {
            return new GroundBase();
        }

        public override int Code => (int) EmergencyCode.GROUND_BASE;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Ground base": "Наземная база";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx is null)
            {
                throw new ArgumentNullException(nameof(ctx));
            }
            
            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));
            // The pen is null, so the glyphs are only filled, not outlined.
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
        }
    }
}
