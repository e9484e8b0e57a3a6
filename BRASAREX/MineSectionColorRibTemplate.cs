namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using NLog;
    using System.Windows.Media;

    /// <summary>
    /// Рисует внутренность ребер, находящихся в секциях вентиляции
    /// </summary>
    internal class MineSectionColorRibTemplate : RibPreRenderTemplateBase
    {
        /// <summary>
        /// Задаёт порядок отрисовки
        /// </summary>
        public override double OrderIndex => 1;

        /// <summary>
        /// Рисует внутренность ребра
        /// </summary>
        /// <param name="rib">Ребро, которое нужно рисовать</param>
        /// <param name="ctx">Контекст рисования</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            // Unlike the border template, this one does not skip ribs without a layer, so a
            // section colour can fill ribs that have no layer.
            if (rib.IgnoresColorTemplates) return;

            if (IoC.Scene.HasDisplayModeEnabled(DisplayMineSectionColorOnRibsMode.ModeId))
            {
                var section = IoC.MineSections.PaintingSection(rib.Id);
                if (section != null)
                {
                    // The section colour replaces only the brush of the inner pen, at full
                    // opacity.
                    rib.InnerPen = this.RenderCache.Pen(rib.InnerPen, this.RenderCache.SolidColorBrush(section.Color, 1));
                }
            }
        }
    }
}
