/*
 * Legend entry for air ducts. It shows a fixed English or Russian label and an icon drawn as a
 * short white band, edged in black, with a thin line in the air-duct color from
 * PipeOptions.Default.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal class RibDuctsLegendItem : LegendItem
    {
        public RibDuctsLegendItem(Legend parentLegend) : base(parentLegend)
        {
        }

        #region properties

        public override string Text => IoC.LanguageIsEnglish ? "Airduct" : "Воздухопровод";

        protected override object Template => null;

        #endregion

        protected override void RenderIcon(DrawingContext ctx) {
            var blackBrush = IoC.RenderCache.SolidColorBrush(Colors.Black, 1);
            var whiteBrush = IoC.RenderCache.SolidColorBrush(Colors.White, 1);
            var blackPen = IoC.RenderCache.Pen(blackBrush, 1);

            // The icon spans x from -15 to 15 and y from -2.5 to 2.5 around the origin. The white
            // rectangle has no outline, so the two 1-unit black lines form its edges.
            ctx.DrawRectangle(whiteBrush, null, new Rect(-15, -2.5, 30, 5));
            ctx.DrawLine(blackPen, new Point(-15, 2.5), new Point(15, 2.5));
            ctx.DrawLine(blackPen, new Point(-15, -2.5), new Point(15, -2.5));

            var airDuctBrush = IoC.RenderCache.SolidColorBrush(PipeOptions.Default.ColorAirDuct, 1);
            var airDuctPen = IoC.RenderCache.Pen(airDuctBrush, 0.5);
            // The duct line at y = 1 sits below centre, since WPF y grows downward. This mirrors
            // the pipe icon's line at y = -1, so the two icons differ visibly.
            ctx.DrawLine(airDuctPen, new Point(-15, 1), new Point(15, 1));
        }
    }
}
