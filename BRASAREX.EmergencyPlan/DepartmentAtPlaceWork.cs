/*
 * Draws the symbol for a squad at the place of work: a white 20x10 box with a centred "5 ppl"
 * label. The pen, the text and its outline geometry are built once in static fields, and every
 * instance and render call shares them. Copy returns a fresh instance because the class holds no
 * per-instance state.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;
using System;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan
{
    internal class DepartmentAtPlaceWork : EmergencyModelSource
    {
        #region cache 
        static readonly Pen Pen = RenderCache.Pen(Brushes.Black, 0.5);
        /// <summary>
        /// The label language is fixed when the type initialises, because a static readonly field
        /// is evaluated only once.
        /// </summary>
        static readonly FormattedText Text = RenderCache.FormattedText(LanguageIsEnglish ? "5 ppl" : "5 чел.", new Typeface("GOST Type A"), 8, Brushes.Black, 0, Double.MaxValue, TextAlignment.Left);
        /// <summary>
        /// The origin is offset by half the text size, which centres the label on (0,0) in the
        /// middle of the box.
        /// </summary>
        static readonly Geometry TextGeometry = RenderCache.FormattedTextGeometry(Text, new Point(-Text.Width / 2, -Text.Height / 2));
        #endregion

        public override double Scale { get { return 3.024; } }
        public override IRibItemTemplate Copy()
        {
            return new DepartmentAtPlaceWork();
        }

        public override int Code => 186;
        public override string OriginalDisplayName => LanguageIsEnglish ? "Squad at the place of work" : "Отделение на месте работ";

        public override void OnRender(DrawingContext ctx)
        {
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));
            // The rectangle spans x from -10 to 10 and y from -5 to 5, centred on the symbol
            // origin.
            ctx.DrawRectangle(Brushes.White, Pen, new Rect(-10, -5, 20, 10));
            ctx.DrawGeometry(Brushes.Black, null, TextGeometry);
        }
    }
}
