namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using NLog;
    using System.Windows.Media;


    /// <summary>
    /// Рисует подсветку рёбер, находящихся подсетях
    /// </summary>
    internal class SubnetColorRibBorderTemplate : RibBorderPreRenderTemplateBase
    {
        /// <summary>
        /// Задаёт порядок отрисовки
        /// </summary>
        public override double OrderIndex => 2;

        /// <summary>
        /// Рисует подсветку ребра
        /// </summary>
        /// <param name="rib">Ребро, которое нужно рисовать</param>
        /// <param name="ctx">Контекст рисования</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            // Ribs without a layer keep their border, even when they have a subnet index.
            if (rib.Layer == null) return; // если нет слоя, то подсветка не делается

            if (rib.IgnoresColorTemplates) return;

            if (IoC.Scene.HasDisplayModeEnabled(DisplaySubnetColorOnRibBordersMode.ModeId))
            {
                // This uses the same palette lookup as the inner fill, so the border and the fill
                // agree on each subnet's colour.
                var color = SubnetColorRibTemplate.SubnetColor(rib);
                if (color.HasValue)
                {
                    rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen, IoC.RenderCache.SolidColorBrush(color.Value, 1));
                }
            }
        }
    }
}
