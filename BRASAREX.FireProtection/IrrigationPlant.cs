/*
 * Defines a rib-item template that draws a white rectangle with a black outline, 10 wide and 30
 * high and centred on the anchor, with three black arrows pointing right from its right edge. The
 * arrows are built once into a static geometry and frozen. OnRender fills and strokes the arrows,
 * then draws the rectangle over their starting points. The item offers alignment along a segment
 * unless it is disabled. It is visible and created only in the coal fire protection display mode,
 * and it uses a bundled PNG icon.
 */
using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.FireProtection
{
    // Установка оросительная, дренчерная, водяной завесы (ручная), отобразить установку
    internal class IrrigationPlant : RibItemTemplateBase
    {
        /// <summary>
        /// Holds all three arrows as separate figures in one geometry, shared by every instance.
        /// </summary>
        private static readonly StreamGeometry ArrowsGeometry;

        // Параметры геометрии: полувысота всего прямоугольника
        private const double RectHalfHeight = 15;
        // Параметры геометрии: полуширина всего прямоугольника
        private const double RectHalfWidth = 5;
        // Параметры геометрии: длина одной стрелки, включая кончик
        private const double ArrowLength = 15;
        // Параметры геометрии: ширина кончика стрелки по оси Y
        private const double ArrowCapWidth = 3;
        private const double ArrowCapHalfHeight = 2;

        static IrrigationPlant()
        {
            ArrowsGeometry = new StreamGeometry();

            using (var ctx = ArrowsGeometry.Open())
            {
                // The arrows sit at y = -12, 0 and 12: the start value plus two steps of 12. All
                // three fall inside the rectangle's height of -15 to 15.
                double currentY = -12;
                for (int i = 0; i < 3; i++)
                {
                    // Начинаем новую фигуру от левого конца стрелки не закрывая предыдущую, 
                    // получим нарисованный кончик и хвостик без линий, соединяющих их
                    ctx.BeginFigure(new Point(5, currentY), isFilled: true, isClosed: false);

                    // The shaft runs from x = 5, the rectangle's right edge, to x = 17. The next
                    // four points trace the head: up 1, out to the tip at x = 20, down to 1 below
                    // the shaft, and back to the shaft end.
                    ctx.LineTo(new Point(17, currentY), isStroked: true, isSmoothJoin: false);
                    ctx.LineTo(new Point(17, -1 + currentY), isStroked: true, isSmoothJoin: false);
                    ctx.LineTo(new Point(20, currentY), isStroked: true, isSmoothJoin: false);
                    ctx.LineTo(new Point(17, 1 + currentY), isStroked: true, isSmoothJoin: false);
                    ctx.LineTo(new Point(17, currentY), isStroked: true, isSmoothJoin: false);

                    // Moves to the next arrow 12 units lower; after three passes the loop stops.
                    currentY += 12;
                }
            }
            ArrowsGeometry.Freeze();
        }

        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled item enables no property; otherwise alignment along a segment is added to
            // the base set.
            if (IsDisabled) return false;

            return (propertyName == IsAlignedAlongSegmentProperty) || base.HasPropertyEnabled(propertyName);
        }


        public override void OnRender(System.Windows.Media.DrawingContext ctx)
        {
            var outlinePen = RenderCache.Pen(RenderCache.SolidColorBrush(System.Windows.Media.Colors.Black), 1);

            // The arrows are filled and stroked black before the rectangle, so the rectangle's
            // white fill and outline are drawn over the shaft starts at x = 5.
            ctx.DrawGeometry(Brushes.Black, outlinePen, ArrowsGeometry);
            // Corners (-5, 15) and (5, -15) give a rectangle from x = -5 to 5 and from y = -15 to
            // 15. Rect accepts the two points in either order.
            ctx.DrawRectangle(Brushes.White, outlinePen, new Rect(new Point(-RectHalfWidth, RectHalfHeight), new Point(RectHalfWidth, -RectHalfHeight)));
        }

        public override IRibItemTemplate Copy()
        {
            return new IrrigationPlant();
        }

        public override int Code => 48;
        public override bool GOST => true;

        public override string OriginalDisplayName => IoC.LanguageIsEnglish ? "Sprinkler Installation" : "Установка оросительная, дренчерная, водяной завесы (ручная)";
        public override string CategoryName => IoC.Language.Text(FireProtectionText.FireProtectionId);
        public override Guid? CreationModeId => DisplayCoalFireProtectionMode.ModeId;

        public override System.Windows.Rect Perimeter()
        {
            // The bounds are 30 by 30, from -15 to 15 on both axes. The arrow tips at x = 20 reach
            // past the right side of these bounds.
            return new Rect(-15, -15, 30, 30);
        }

        public override double Scale => 1.512;

        public override System.Windows.Media.ImageSource IconSource
        {
            get
            {
                return UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/a48.png", UriKind.RelativeOrAbsolute);
            }
        }

        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(DisplayCoalFireProtectionMode.ModeId) && base.IsVisible;

    }
}
