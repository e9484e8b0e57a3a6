/*
 * Legend entry for one layer. The label is the layer's display name, and the icon is a white band
 * edged in the layer's color. When DisplayRibDirection is set, the icon also shows a filled arrow
 * pointing toward positive x.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal class RibLayerLegendItem : LegendItem
    {
        /// <summary>
        /// The arrow shape is built once for all instances and frozen. Frozen WPF geometry is
        /// read-only and can be shared between threads.
        /// </summary>
        private static readonly StreamGeometry ArrowGeometry;

        static RibLayerLegendItem()
        {
            ArrowGeometry = new StreamGeometry();

            using (var ctx = ArrowGeometry.Open())
            {
                // The arrow is a closed, filled triangle with corners (-4,-4), (-4,4) and (5,0).
                // Being 8 units tall, it sticks out of the 5-unit band.
                ctx.BeginFigure(new Point(-4, -4), true, true);
                ctx.LineTo(new Point(-4, 4), true, false);
                ctx.LineTo(new Point(5, 0), true, false);
            }
            ArrowGeometry.Freeze();
        }

        public RibLayerLegendItem(ILayer layer, Legend parentLegend) : base(parentLegend)
        {
            // A null layer throws immediately, because Text and RenderIcon read Layer without
            // further checks.
            if (layer == null) 
                throw new ArgumentNullException(nameof(layer));
            
            Layer = layer;
        }

        #region properties

        public ILayer Layer { get; private set; }

        /// <summary>
        /// This flag defaults to false. A caller must set it before rendering to get the direction
        /// arrow.
        /// </summary>
        public bool DisplayRibDirection { get; set; }

        public override string Text => Layer.DisplayName;

        protected override object Template => null;

        #endregion

        protected override void RenderIcon(DrawingContext ctx) {
            var layerBrush = IoC.RenderCache.SolidColorBrush(Layer.Color, 1);
            var whiteBrush = IoC.RenderCache.SolidColorBrush(Colors.White, 1);
            // A 1.5-unit pen is used for the edges, thicker than the 1-unit black edges of the
            // duct and pipe icons.
            var layerPen = IoC.RenderCache.Pen(layerBrush, 1.5);

            ctx.DrawRectangle(whiteBrush, null, new Rect(-15, -2.5, 30, 5));
            ctx.DrawLine(layerPen, new Point(-15, 2.5), new Point(15, 2.5));
            ctx.DrawLine(layerPen, new Point(-15, -2.5), new Point(15, -2.5));

            if (DisplayRibDirection)
            {
                // The arrow is filled with the layer color and outlined with a thin white pen so
                // it stands out from the colored edges.
                var pen = IoC.RenderCache.Pen(whiteBrush, 0.5);
                ctx.DrawGeometry(layerBrush, pen, ArrowGeometry);
            }
        }
    }
}
