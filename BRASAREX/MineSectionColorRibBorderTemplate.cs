namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using NLog;
    using System.Windows.Media;


    /// <summary>
    /// Рисует подсветку рёбер, находящихся в определённой пользователем секции проветривания 
    /// </summary>
    internal class MineSectionColorRibBorderTemplate : RibBorderPreRenderTemplateBase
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
            if (rib.Layer == null) return; // если нет слоя, то подсветка не делается

            if (rib.IgnoresColorTemplates) return;

            if (IoC.Scene.HasDisplayModeEnabled(DisplayMineSectionColorOnRibBordersMode.ModeId))
            {
                // Only the border is recoloured here; ribs that belong to no painted section keep
                // their current border pen.
                var section = IoC.MineSections.PaintingSection(rib.Id);
                if (section != null)
                {
                    // The section colour is drawn opaque over the existing border pen, so the rib
                    // interior can still show a different colour scheme.
                    rib.BorderPen = IoC.RenderCache.Pen(rib.BorderPen, IoC.RenderCache.SolidColorBrush(section.Color, 1));
                }
            }
        }
    }
}
