namespace BRASAREX
{
    using BRASAREX.WelmeRen.Common;
    using NLog;
    using System.Windows.Media;


    /// <summary>
    /// Рисует внутренность ребер, находящихся в одной подсети
    /// </summary>
    internal class SubnetColorRibTemplate : RibPreRenderTemplateBase
    {
        /// <summary>
        /// Индексное свойство, которое хранит индекс подсети
        /// </summary>
        public const string SubnetIndexProperty = "Schema.SubnetIndex";

        // Цвета, которыми раскрашиваются подсети (повторяются циклически, когда подсетей больше, чем элементов в массиве)
        private static Color[] _standardColors = new[]
        {
            Colors.SkyBlue,
            Colors.Orange,
            Colors.Green,
            Colors.Violet,
            Colors.Yellow
        };

        /// <summary>
        /// Задаёт порядок отрисовки
        /// </summary>
        public override double OrderIndex => 2;

        /// <summary>
        /// Рассчитывает цвет подсети по индексу
        /// </summary>
        /// <param name="rib">Ребро с подсетью</param>
        /// <returns>Цвет подсети</returns>
        internal static Color? SubnetColor(IRib rib)
        {
            // This cast needs the property to hold an int or null; any other boxed type would
            // throw InvalidCastException.
            int? subnetIndex = (int?)rib[SubnetIndexProperty];
            if (subnetIndex.HasValue)
            {
                // For example, with five colours, subnet 7 gets index 2, which is Green. A
                // negative index would give a negative remainder and throw
                // IndexOutOfRangeException.
                return _standardColors[subnetIndex.Value % _standardColors.Length];
            }

            // A rib with no subnet index gets no colour, and callers then leave its pen unchanged.
            return null;
        }

        /// <summary>
        /// Рисует внутренность ребра
        /// </summary>
        /// <param name="rib">Ребро, которое нужно рисовать</param>
        /// <param name="ctx">Контекст рисования</param>
        public override void Render(IRib rib, DrawingContext ctx)
        {
            if (rib.IgnoresColorTemplates) return;

            if (IoC.Scene.HasDisplayModeEnabled(DisplaySubnetColorOnRibsMode.ModeId))
            {
                var color = SubnetColor(rib);
                if (color.HasValue)
                {
                    // Only the brush is swapped; the cached pen keeps the current thickness and
                    // style of the inner pen.
                    rib.InnerPen = this.RenderCache.Pen(rib.InnerPen, this.RenderCache.SolidColorBrush(color.Value, 1));
                }
            }
        }
    }
}
