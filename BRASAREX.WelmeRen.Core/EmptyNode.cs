using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using System.Collections;

namespace BRASAREX.WelmeRen.Core
{
    public class EmptyNode : NodeTemplateBase
    {
        private int _legendTileCount;
        private Hashtable _legendTileText = new Hashtable();

        /// <summary>
        /// Shared by every instance; IsVisible reads it, so changing it shows or hides all empty
        /// nodes at once.
        /// </summary>
        public static bool EmptyNodesAreVisible { get; set; } = false;

        /// <summary>
        /// Код шаблона узла
        /// </summary>
        public override int Code => 0;

        /// <summary>
        /// Отображаемое имя шаблона
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Empty node" : "Пустой узел";

        /// <summary>
        /// Описание шаблона
        /// </summary>
        public override string Description => IoC.LanguageIsEnglish ? "Empty nodes are used for unknown item codes." : "Пустой узел, который используется в служебных целях.";

        /// <summary>
        /// Иконка шаблона узла, которая может использоваться, например,
        /// в библиотеке шаблонов
        /// </summary>
        public override ImageSource Icon => null;

        /// <summary>
        /// Можно ли повернуть узел
        /// </summary>
        public bool CanBeRotated { get; set; }

        /// <summary>
        /// Точка поворота
        /// </summary>
        public override Point? RotationPoint => (!CanBeRotated) ? default(Point?) : new Point(0, 0);

        /// <summary>
        /// An empty rectangle, so the node has no area of its own.
        /// </summary>
        public override Rect Perimeter()
        {
            return new Rect();
        }

        public override bool IsVisible => EmptyNodesAreVisible;

        /// <summary>
        /// Переопределение отрисовки
        /// </summary>
        public override void OnRender(DrawingContext drawingContext)
        {
        }

        /// <summary>
        /// Количество "плиток" легенды - создается столько экземпляров кисти и текст,
        /// сколько плиток возвращаем. В каждом экземпляре может быть отличаться по цвету или тексту.
        /// </summary>
        public override int LegendTileCount => _legendTileCount;

        /// <summary>
        /// Текст для плиток легенды
        /// </summary>
        public override string LegendTileText(int legendTileIndex)
        {
            // A tile index with no text set yields an empty string rather than failing.
            if (_legendTileText.ContainsKey(legendTileIndex))
                return (string)_legendTileText[legendTileIndex];
            return "";
        }

        /// <summary>
        /// The count is not checked against the texts set; tiles without text get an empty string.
        /// </summary>
        public void SetLegendTileCount(int tileCount)
        {
            _legendTileCount = tileCount;
        }

        public void SetLegendTileText(int tileIndex, string tileText)
        {
            // Setting an index again overwrites its earlier text, so each index holds one text.
            if (_legendTileText.ContainsKey(tileIndex))
                _legendTileText[tileIndex] = tileText;
            else
                _legendTileText.Add(tileIndex, tileText);
        }


        public override INodeTemplate Copy()
        {
            // The copy is a fresh instance: rotation flag, legend tile count and tile texts are
            // not carried over.
            return new EmptyNode();
        }

        /// <summary>
        /// Order index 0 for every empty node.
        /// </summary>
        public override double OrderIndex => 0;
    }
}
