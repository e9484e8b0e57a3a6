/*
 * Legend entry for water pipes. It shows a fixed English or Russian label and an icon: a short
 * white band with black edges and a thin line in the water-pipe color taken from
 * PipeOptions.Default.
 */
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal class RibPipesLegendItem : LegendItem
    {
        public RibPipesLegendItem(Legend parentLegend) : base(parentLegend)
        {
        }

        #region properties

        public override string Text => IoC.LanguageIsEnglish ? "Waterpipes" : "Водопровод";

        protected override object Template => null;

        #endregion

        protected override void RenderIcon(DrawingContext ctx) {
            var blackBrush = IoC.RenderCache.SolidColorBrush(Colors.Black, 1);
            var whiteBrush = IoC.RenderCache.SolidColorBrush(Colors.White, 1);
            var blackPen = IoC.RenderCache.Pen(blackBrush, 1);

            // The band is 30 by 5 units centred on the origin. The fill is drawn first and
            // unoutlined, and the two black lines at y = ±2.5 then form its top and bottom edges.
            ctx.DrawRectangle(whiteBrush, null, new Rect(-15, -2.5, 30, 5));
            ctx.DrawLine(blackPen, new Point(-15, 2.5), new Point(15, 2.5));
            ctx.DrawLine(blackPen, new Point(-15, -2.5), new Point(15, -2.5));

            var waterBrush = IoC.RenderCache.SolidColorBrush(PipeOptions.Default.ColorWaterPipes, 1);
            var waterPen = IoC.RenderCache.Pen(waterBrush, 0.5);
            // The water line at y = -1 lies above centre in WPF coordinates, opposite the duct
            // icon's line at y = 1. This keeps the two icons distinguishable even in similar
            // colors.
            ctx.DrawLine(waterPen, new Point(-15, -1), new Point(15, -1));
        }
    }
}
