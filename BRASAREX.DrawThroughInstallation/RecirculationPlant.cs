#region

using System;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

#endregion

namespace BRASAREX.DrawThroughInstallation
{
    /// <summary>
    ///     Элемент добавления вентиляционного сооружения рециркуляционная установка
    /// </summary>
    internal class RecirculationPlant : RibItemTemplateBase
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Конструктор рециркуляционной установки
        /// </summary>
        public RecirculationPlant()
        {
            // The geometry is static but is filled in every constructor call, so each new template
            // (including every Copy) appends another rectangle figure to the same shared geometry.
            using (var ctx = ArrowGeometry.Open())
            {
                // Closed, filled rectangle from x 9 to 19 and y -5 to 5, to the right of the
                // circle.
                ctx.BeginFigure(new Point(9, 5), true, true);
                ctx.LineTo(new Point(19, 5), true, false);
                ctx.LineTo(new Point(19, -5), true, false);
                ctx.LineTo(new Point(9, -5), true, false);
            }
        }

        #endregion

        #region Constants

        /// <summary>
        /// Shared by every instance and drawn in OnRender.
        /// </summary>
        private static readonly StreamGeometry ArrowGeometry = new StreamGeometry();

        /// <summary>
        /// Half-length of the crossed lines; at 7 they stay inside the circle of radius 10 (7·√2 ≈
        /// 9.9).
        /// </summary>
        private const double Radius = 7.0;

        #endregion

        #region Public Properties

        /// <summary>
        ///     Порядковый индекс
        /// </summary>
        public override double OrderIndex => 3;

        /// <summary>
        ///     Масштаб
        /// </summary>
        public override double Scale => 1.512;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Отрисовывает знак: прямоугольник, круг и перекрещивающиеся линии внутри круга
        /// </summary>
        /// <param name="ctx">контекст, в котором отображаем</param>
        public override void OnRender(DrawingContext ctx)
        {
            // Filled white first, so the circle drawn next covers the rectangle where they
            // overlap.
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(Colors.Black));
            ctx.DrawGeometry(Brushes.White, pen, ArrowGeometry);
            ctx.DrawEllipse(Brushes.White, pen, new Point(), 10, 10);
            ctx.DrawLine(pen, new Point(-Radius, -Radius), new Point(Radius, Radius));
            ctx.DrawLine(pen, new Point(Radius, -Radius), new Point(-Radius, Radius));
        }

        /// <summary>
        ///     Вычисляет ограничивающий прямоугольник вентиляционного сооружения.
        /// </summary>
        /// <returns>ограничивающий прямоугольник</returns>
        public override Rect Perimeter()
        {
            // From x -10 (left edge of the circle) to 19 (right edge of the rectangle) gives width
            // 29; y -10 to 10 gives height 20.
            return new Rect(-10, -10, 29, 20);
        }

        /// <summary>
        ///     Создает копию значка
        /// </summary>
        /// <returns>Копия значка</returns>
        public override IRibItemTemplate Copy()
        {
            return new RecirculationPlant();
        }

        /// <summary>
        ///     Код
        /// </summary>
        public override int Code => 41;

        /// <summary>
        ///     Неизменяемое Имя
        /// </summary>
        public override string OriginalDisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Booster fan with recirculation";
                return @"Рециркуляционная установка";
            }
        }

        /// <summary>
        ///     Имя категории
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.FansId);

        /// <summary>
        ///     Идентификатор режима создания значка
        /// </summary>
        public override Guid? CreationModeId => FanDisplayModeId;

        /// <summary>
        ///     Иконка значка на сцене
        /// </summary>
        public override ImageSource IconSource
        {
            get
            {
                var imageSource =
                    UIHelpers.CreateImageSource(@"pack://application:,,,/BRASAREX;component/Images/a41.png");
                return imageSource;
            }
        }

        /// <summary>
        ///     Активация параметров
        /// </summary>
        /// <param name="propertyName">Проверяемый параметр</param>
        /// <returns>True - параметр задействован. False - параметр не задействован</returns>
        public override bool HasPropertyEnabled(string propertyName)
        {
            // A disabled template reports every property as off, including the fan ones.
            if (IsDisabled)
                return false;

            if (propertyName == IsFanProperty)
                return true;

            // This property makes the indicator apply to this symbol.
            if (propertyName == IsBoosterFanProperty)
                return true;

            if (propertyName == IsAlignedAlongSegmentProperty)
                return true;

            return base.HasPropertyEnabled(propertyName);
        }

        #endregion
    }
}
