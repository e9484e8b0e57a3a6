/*
 * Defines the borehole scene element, whose pillar flag, radius and colour are read from text
 * custom fields of the owning node. These values drive the bounding rectangle, the rendering and
 * the stepwise enlarge and reduce. One static AddBoreholeAlgorithm instance serves as the creation
 * scenario for every borehole. The static ResizingPointRelativePosition is shared with the
 * resizing handler, so the drawn handle and the grab test use the same point. Most members return
 * early or fall back to defaults when no parent node is attached.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Borehole
{
    /// <summary>
    /// Новый элемент сцены - буровая скважина
    /// </summary>
    internal class Borehole: NodeTemplateBase
    {
        #region Properties

        public const int CodeValue = 26092011;
        // Есть ли у скважины целик
        public bool HasPillar
        {
            get
            {
                // Данные хранятся в этом случае в ноде, поэтому, если нет
                // ноды - доступ к свойству не имеет смысла.
                if (ParentNode == null)
                    return true;
                // A missing field counts as having a pillar. When the field exists, only the exact
                // string "True" counts, so lowercase "true" reads as no pillar.
                return !ParentNode.CustomFields.HasField("BoreHole.HasPillar") ||
                    ParentNode.CustomFields["BoreHole.HasPillar"] == "True";
            }
        }
        // Радиус целика
        public double PillarRadius
        {
            get
            {
                // The radius is stored as invariant-culture text, so "12.5" parses the same under
                // any UI locale; without the field the radius is 0.
                if (ParentNode != null &&
                    ParentNode.CustomFields.HasField("BoreHole.PillarRadius"))
                    return double.Parse(ParentNode.CustomFields["BoreHole.PillarRadius"],
                        CultureInfo.InvariantCulture);
                return 0;
            }
        }
        /// <summary>
        /// Максимальный радиус целика в пикселах
        /// </summary>
        public static readonly double MaxRadiusInPixels = Conversions.FromMmToPixel(1000);
        /// <summary>
        /// Минимальный радиус целика в пикселах
        /// </summary>
        public static readonly double MinRadiusInPixels = Conversions.FromMmToPixel(2);
        // Цвет информации на бурении
        public Color Foreground
        {
            get
            {
                // The colour is stored as an integer ARGB value in text form; a missing field
                // falls back to black.
                if (ParentNode != null &&
                    ParentNode.CustomFields.HasField("BoreHole.Foreground"))
                    return ColorExtensions.FromArgb(int.Parse(
                        ParentNode.CustomFields["BoreHole.Foreground"]));
                return Colors.Black;
            }
        }
        #endregion

        #region INodeTemplate Members

        public override int Code
        {
            get { return CodeValue; }
        }

        // Название скважины, используемое в пользовательском интерфейсе
        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Borehole" : "Буровая скважина"; }
        }

        // Описание на клиентском языке
        public override string Description
        {
            get { return "Для добавления скважины щелкните в том месте, в котором будет находиться " 
                + "центр скважины, а затем переместите мышку так, чтобы задать радиус целика, а затем "
                + "щелкните еще раз."; }
        }

        // Режим отображения - скважины
        public override Guid? DisplayModeId
        {
            get { return BoreholeModeId; }
        }

        // Сценарий взаимодействия - добавления скважины
        public override IAddNodeAlgorithm AddNodeAlgorithm
        {
            get { return InteractionScenarion; }
        }

        // Изображение, символизирующее скважину
        public override System.Windows.Media.ImageSource Icon
        {
            get
            {
                return UIHelpers.CreateImageSource(
                    "pack://application:,,,/BRASAREX;component/Images/borehole.png",
                    UriKind.RelativeOrAbsolute);
            }
        }

        // Пеример скважины
        public override Rect Perimeter()
        {
            // The rectangle is centred on the node origin, so a 20 px pillar gives (-20, -20, 40,
            // 40). Without a pillar, a fixed 10 px square surrounds the center marker.
            if (HasPillar)
                return new Rect(-PillarRadius, -PillarRadius, 2 * PillarRadius, 2 * PillarRadius);
            return new Rect(-5, -5, 10, 10);
        }

        // Рисовать ли линии напоминаний из центра или из границ
        public override bool RefLinesAreDrawnFromCenter
        {
            get { return false; }
        }

        // Стиль штриховки линий напоминания
        public override DashStyle RefLinesDashStyle
        {
            get { return DashStyles.Dash; }
        }

        // Отображается ли эта скважина на сцене
        public override bool IsVisible
        {
            get { return IoC.Scene.HasDisplayModeEnabled(BoreholeModeId); }
        }

        // Наблюдаемая операция - рисование скважины
        public override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            // Если родительская нода отсутствует - просто возвращаемся
            if (ParentNode == null)
                return;
            // Проверяем видима ли эта скважина
            if (!IsVisible)
                return;
            // Создаем перо требуемого цвета
            var brush = RenderCache.SolidColorBrush(Foreground, ParentNode.VisualOpacity);
            var pen = RenderCache.Pen(brush, 1);
            // Рисуем центр
            drawingContext.DrawEllipse(brush, null, new Point(0, 0), 3, 3);
            // Рисуем кружок в 5 мм
            drawingContext.DrawEllipse(null, pen, new Point(0, 0), 5, 5);
            // Рисуем кружок целика
            if (HasPillar)
                drawingContext.DrawEllipse(null, pen, new Point(0, 0), PillarRadius, PillarRadius);
            // When selected, a semi-transparent gray disc 5 px wider than the pillar ring is
            // drawn, or a 10 px disc if there is no pillar. The blue resize handle appears only
            // with a pillar, matching the resizing handler, which applies only to pillared
            // boreholes.
            if (ParentNode.IsSelected)
            {
                if (HasPillar)
                {
                    drawingContext.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6),
                            null, new Point(), PillarRadius + 5, PillarRadius + 5);
                    RenderResizePoint(drawingContext);
                }
                else
                {
                    drawingContext.DrawEllipse(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6),
                            null, new Point(), 10, 10);
                }
            }
            // Рисуем текст
            if (!String.IsNullOrEmpty(BoreholeProperties.Text(ParentNode)))
            {
                var textBrush = RenderCache.SolidColorBrush(BoreholeProperties.TextColor(ParentNode),
                    ParentNode.VisualOpacity);
                var typeface = RenderCache.Typeface(BoreholeProperties.FontFamily(ParentNode),
                    BoreholeProperties.HasItalicFont(ParentNode), BoreholeProperties.HasBoldFont(ParentNode));
                var formattedText = RenderCache.FormattedText(BoreholeProperties.Text(ParentNode),
                    typeface, BoreholeProperties.FontSize(ParentNode), textBrush,
                    0, Double.MaxValue, TextAlignment.Left);
                // The text is centred horizontally over the borehole with its bottom edge 7 px
                // above the center. For example, 40 by 12 px text starts at (-20, -19).
                var textLocation = new Point(-formattedText.Width/2, -7 - formattedText.Height);
                drawingContext.DrawGeometry(
                    textBrush, null, RenderCache.FormattedTextGeometry(formattedText, textLocation));
            }
        }

        // Расположение точки ресайзинга точки ресайзинга (резиновой нити) огибающей - относительно центра объекта
        public static Point ResizingPointRelativePosition(INode borehole)
        {
            if (borehole == null)
                throw new ArgumentNullException("borehole");
            // The handle sits on the pillar ring along the positive X axis, relative to the
            // center. For example, a 25 px radius puts it at (25, 0).
            return new Point(borehole.PillarRadius(), 0);
        }

        // Рисование точки, с помощью которой можно менять радиус скважины и сдвигать скважину
        private void RenderResizePoint(System.Windows.Media.DrawingContext dc)
        {
            dc.DrawEllipse(System.Windows.Media.Brushes.Blue, null, 
                ResizingPointRelativePosition(ParentNode), ResizePointRadius, ResizePointRadius);
        }

        /// <summary>
        /// Radius of the blue handle drawn at the resize point.
        /// </summary>
        public const double ResizePointRadius = 3;

        #region IPresentedSceneItem Members
        public override int LegendTileCount
        {
            get { return 1; }
        }

        public override string LegendTileText(int legendTileIndex)
        {
            return "Скважина";
        }

        public override void OnRenderLegendTile(System.Windows.Media.DrawingContext drawingContext, 
            int legendTileIndex)
        {
            // The legend sample uses fixed black strokes and fixed radii, independent of any
            // node's data.
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black, 1), 1);
            // Рисуем центр
            drawingContext.DrawEllipse(Brushes.Black, pen, new Point(0, 0), 3, 3);
            // Рисуем кружок в 5 мм
            drawingContext.DrawEllipse(null, pen, new Point(0, 0), 5, 5);
            // Рисуем кружок в 15 мм
            drawingContext.DrawEllipse(null, pen, new Point(0, 0), 15, 15);
        }

        #endregion

        #endregion

        #region Borehole Members

        /// <summary>
        /// Создать инстанцию объекта
        /// </summary>
        public override INodeTemplate Copy()
        {
            // Returns a new separate template instance rather than this one.
            return new Borehole();
        }

        #endregion

        /// <summary>
        /// Модель отображения, в которой выводятся скважины
        /// </summary>
        public static readonly Guid BoreholeModeId = new Guid("8e5fd6c3-9386-4d7a-a17b-76d281058449");

        /// <summary>
        /// Объект, реализующий сценарий создания новой скважины
        /// </summary>
        public static readonly IAddNodeAlgorithm InteractionScenarion
            = new AddBoreholeAlgorithm();


        // Высота места расположения скважины
        public override double OrderIndex
        {
            get { return 3; }
        }

        public override string NodeInfo()
        {
            // Without a parent node, NodeInfo yields "" while SearchableText below yields null.
            // With a node, both turn missing text into "".
            return ParentNode != null ? BoreholeProperties.Text(ParentNode) ?? "" : "";
        }

        public override string SearchableText()
        {
            return ParentNode != null ? BoreholeProperties.Text(ParentNode) ?? "" : null;
        }

        public override bool Enlarge()
        {
            if (ParentNode == null)
                return false;
            if (!ParentNode.HasPillar())
                return false;
            double currentRadius = ParentNode.PillarRadius();
            // Each step grows the radius by 5 %, so 100 px becomes 105 px before rounding.
            double radius = currentRadius*1.05;
            // At or below the minimum radius, a fixed 0.1 mm step is added instead of the 5 %
            // growth and rounding.
            if (radius > MinRadiusInPixels)
                radius = radius.RoundPixelsToMms();
            else
                radius = (currentRadius + Conversions.FromMmToPixel(0.1));

            // Growth past the maximum is refused and the radius stays unchanged; false tells the
            // caller that nothing happened.
            if (radius > MaxRadiusInPixels)
                return false;
            ParentNode.SetPillarRadius(radius);
            return true;
        }

        public override bool Reduce()
        {
            if (ParentNode == null)
                return false;
            if (!ParentNode.HasPillar())
                return false;
            // Shrinks by the same 5 % factor as Enlarge, so 105 px becomes 100 px, and then
            // rounds. A result under the minimum is refused rather than clamped.
            double radius = ParentNode.PillarRadius()/1.05;
            radius = radius.RoundPixelsToMms();
            if (radius < MinRadiusInPixels)
                return false;
            ParentNode.SetPillarRadius(radius);
            return true;
        }
    }
}
