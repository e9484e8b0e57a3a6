/*
 * Draws the symbol for an underground base: a white 20x10 box with a centred "U.B" label. The pen,
 * the text and its outline geometry are built once in static fields, and every instance shares
 * them. Copy returns a fresh instance because the class holds no per-instance state.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class UndergroundBase : EmergencyModelSource
    {
        #region cache
        static readonly Pen Pen = RenderCache.Pen(Brushes.Black, 0.5);
        static readonly FormattedText Text = RenderCache.FormattedText(LanguageIsEnglish ? "U.B" : "П.Б", new Typeface("GOST Type A"), 8, Brushes.Black, 0, Double.MaxValue, TextAlignment.Left);
        /// <summary>
        /// Shifting the origin by half the text size centres the label on (0,0).
        /// </summary>
        static readonly Geometry TextGeometry = RenderCache.FormattedTextGeometry(Text, new Point(-Text.Width / 2, -Text.Height / 2));
        #endregion

        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy()
        {
            return new UndergroundBase();
        }

        public override int Code => 183;
        public override string OriginalDisplayName => LanguageIsEnglish ? "Underground base" : "Подземная база";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            // The box runs from (-10,-5) to (10,5), centred on the origin beneath the label.
            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
        }
    }
}
