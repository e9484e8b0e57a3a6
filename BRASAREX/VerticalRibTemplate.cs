namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Defines the <see cref="VerticalRibTemplate" />.
    /// </summary>
    internal class VerticalRibTemplate : RibPostRenderTemplateBase
    {
        /// <summary>
        /// Стиль пунктира для вертикальных рёбер
        /// </summary>
        private readonly DashStyle _dashStyle = new DashStyle(new double[] { 1, 10 }, 0);

        /// <summary>
        /// Возвращает индекс порядка рендринга
        /// </summary>
        public override double OrderIndex => 1;

        /// <summary>
        /// Рисует, если ребро ставится вертикальным
        /// </summary>
        /// <param name="rib">Ребро</param>
        /// <param name="ctx">Контекст отрисовывания</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib == null) throw new ArgumentNullException(nameof(rib));
            if (ctx == null) throw new ArgumentNullException(nameof(ctx));

            // Если ребро вертикальное, рисуем его черным пунктиром
            if (rib.CustomFields["IsVertical"] == "True")
            {
                // The dash brush takes the rib's visual opacity, so a faded rib also has a faded
                // dash.
                var brush = this.RenderCache.SolidColorBrush(Colors.Black, rib.VisualOpacity);
                // Dash lengths scale with pen thickness, so a {1, 10} dash gives short dots with
                // long gaps at any width. This needs InnerPen to be non-null.
                var dashPen = this.RenderCache.Pen(brush, rib.InnerPen.Thickness, this._dashStyle);   

                foreach (IRibSegment segment in rib.Segments)
                {
                    // рисуем пунктирную линию сегмента с прозрачностью ребра
                    ctx.DrawLine(dashPen, segment.FromNode.Location, segment.ToNode.Location);
                }
            }
        }
    }
}
