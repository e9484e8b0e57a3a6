using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.GradientLegend
{
  /// <summary>
  /// Шаблон узла цветов.
  /// </summary>
  internal class GradientLegendTemplate : NodeTemplateBase
  {
    #region Константы

    /// <summary>
    /// Количество делений на линии.
    /// </summary>
    public const int TitleCount = 5;

    /// <summary>
    /// Код шаблона узла Легенды градиентов.
    /// </summary>
    public const int CodeValue = 1005;

    #endregion

    #region Поля, свойства и методы

    /// <summary>
    /// Ширина прямоугольника легенды (в пикселях).
    /// </summary>
    public readonly double RectWidth = Conversions.FromMmToPixel(10.0);

    /// <summary>
    /// Высота прямоугольника легенды (в пикселях).
    /// </summary>
    public readonly double RectHeight = Conversions.FromMmToPixel(100.0);

    /// <summary>
    /// Горизональный отступ подписи от правого края прямоугольника (в пикселях).
    /// </summary>
    public readonly double TitleHorizontalOffset = 1.75 * 10;

    /// <summary>
    /// Вертикальный отступ подписи от линии.
    /// </summary>
    private double TitleVerticalOffset => -NodeProps.FontSize(ParentNode) / 2;

    /// <summary>
    /// Иконка шаблона в списке шаблонов.
    /// </summary>
    private static DrawingImage _icon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/gradient_legend_32.xaml");

    /// <summary>
    /// Маленькая иконка шаблона в списке шаблонов.
    /// </summary>
    private static DrawingImage _smallIcon = UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/gradient_legend_16.xaml");

    /// <summary>
    /// Код шаблона узла.
    /// </summary>
    public override int Code => CodeValue;

    /// <summary>
    /// Имя шаблона, отображаемое в редакторе.
    /// </summary>
    public override string DisplayName => IoC.LanguageIsEnglish ? "Gradient legend" : "Легенда для градиента";

    /// <summary>
    /// Описание шаблона.
    /// </summary>
    public override string Description => IoC.LanguageIsEnglish 
                                            ? "Explains the correspondance between values and colors of the currently enabled gradient."
                                            : "Легенда поясняет, каким значениям соответствуют те или иные цвета текущего градиента.";

    /// <summary>
    /// Идентификатор режима отображения, в котором уместен данный узел.
    /// </summary>
    public override System.Guid? DisplayModeId => DisplayGradientLegendMode.ModeId;

    /// <summary>
    /// Иконка шаблона в списке шаблонов.
    /// </summary>
    public override ImageSource Icon
    {
      get { return _icon; }
    }

    /// <summary>
    /// Выясняет, есть ли активный градиент.
    /// </summary>
    internal static ISceneGradientDisplayMode GradiendDisplayMode()
    {
      // Only enabled gradient modes with both bounds set are considered.
      var modes = IoC.Scene.DisplayModes.Where(m => m.IsEnabled).Where(m => m is ISceneGradientDisplayMode).Cast<ISceneGradientDisplayMode>().Where(m => m.GradiantMaxValue != null && m.GradiantMinValue != null);
      // The highest Priority wins, and ties keep the DisplayModes order. Null means no gradient is
      // active.
      return modes.OrderByDescending(m => m.Priority).FirstOrDefault();
    }

    /// <summary>
    /// Отрисовка легенды.
    /// </summary>
    public override void OnRender(DrawingContext ctx)
    {
      // With no active gradient, only the empty white bar is drawn.
      var gradientMode = GradiendDisplayMode();

      if (gradientMode == null)
      {
        RenderDefaultLegend(ctx);
        return;
      }

      var currentGradientColorSchema = gradientMode.GradientColorSchema;

      // Schema 3 takes its colours from the mode's own list, so the mode must be an
      // ISceneCustomGradientDisplayMode; otherwise the empty legend is drawn.
      if (currentGradientColorSchema == 3) //особый случай градиента - цвета заданы пользователем вручную
      {
        // отрисовка градиента
        if ((gradientMode as ISceneCustomGradientDisplayMode) == null)
        {
          RenderDefaultLegend(ctx);
          return;
        }

        // The list is built once, so the bar and the titles use the same indications.
        var colorIndications = ((ISceneCustomGradientDisplayMode) gradientMode).ColorIndications.ToList();

        // рисуем прямоугольник для градиента с определенными в режиме parameters вручную цветами
        DisplayColorBar(ctx, currentGradientColorSchema, colorIndications);

        // рисуем подписи к прямоугольнику
        DisplayCustomTitles(ctx, colorIndications);
      }
      else
      {
        // рисуем прямоугольник для градиента
        DisplayColorBar(ctx, currentGradientColorSchema);

        // рисуем подписи к прямоугольнику
        var maxValue = gradientMode.GradiantMaxValue.GetValueOrDefault();
        // Both bounds are non-null here, because GradiendDisplayMode skips modes without them.
        var minValue = gradientMode.GradiantMinValue.GetValueOrDefault();
        var unitOfMeasure = gradientMode.UnitOfMeasure;
        DisplayTitles(ctx, maxValue, minValue, unitOfMeasure);
      }

      // обрамляем узел рамкой, если пользователь его выбрал
      RenderIfSelected(ctx);
    }

    /// <summary>
    /// Resetting MaxTitleWidth keeps Perimeter from using the width of titles from an earlier
    /// render.
    /// </summary>
    private void RenderDefaultLegend(DrawingContext ctx)
    {
      MaxTitleWidth = 0.0;
      var pen = RenderCache.Pen(Brushes.Black, Conversions.FromMmToPixel(0.2));
      var rect = new Rect(new Size(RectWidth, RectHeight));
      ctx.DrawRectangle(Brushes.White, pen, rect);

      // обрамляем узел рамкой, если пользователь его выбрал
      RenderIfSelected(ctx);
    }

    /// <summary>
    /// The frame covers the whole Perimeter area, so it grows with the titles while a gradient is
    /// active.
    /// </summary>
    private void RenderIfSelected(DrawingContext ctx)
    {

      if (ParentNode.IsSelected)
      {
        const double borderWidth = 0.6;
        var brush = RenderCache.SolidColorBrush(StandardColors.DesignerGray, borderWidth);
        ctx.DrawRectangle(brush, null, Perimeter());
      }
    }

    private void DisplayColorBar(DrawingContext ctx, int colorSchema, IEnumerable<ColorIndication> colorIndications = null)
    {
      // Offset 0 is the top edge. The first stop colour therefore sits beside the top title, which
      // shows maxValue.
      var brush = new LinearGradientBrush {StartPoint = new Point(0, 0), EndPoint = new Point(0, 1)};

      switch (colorSchema)
      {
          // Only schemas 0 to 3 add stops; any other number leaves the brush without stops.
          case 0: //ECT_RainBow
          {
            brush.GradientStops.Add(new GradientStop{Offset = 0.0, Color = Colors.Red});
            brush.GradientStops.Add(new GradientStop{Offset = 0.25, Color = Colors.Yellow});
            brush.GradientStops.Add(new GradientStop{Offset = 0.5, Color = Colors.Green});
            brush.GradientStops.Add(new GradientStop{Offset = 0.75, Color = Colors.Aqua});
            brush.GradientStops.Add(new GradientStop{Offset = 1.0, Color = Colors.Blue});
            break;
          }
          case 1: //ECT_OneColor
          {
            brush.GradientStops.Add(new GradientStop{Offset = 0.0, Color = Colors.Red});
            brush.GradientStops.Add(new GradientStop{Offset = 1.0, Color = Colors.White});
            break;
          }
          case 2: //ECT_Double
          {
            brush.GradientStops.Add(new GradientStop{Offset = 0.0, Color = Colors.Red});
            brush.GradientStops.Add(new GradientStop{Offset = 0.5, Color = Colors.White});
            brush.GradientStops.Add(new GradientStop{Offset = 1.0, Color = Colors.Blue});
            break;
          }
          case 3: //пользовательская схема
          {
            if (colorIndications != null)
            {
              var indList = colorIndications.ToList(); 
              var bandsCount = indList.Count;

              if (bandsCount > 0)
              {
                // Each indication gets an equal band and two stops of the same colour, which gives
                // hard edges. Example: 4 indications give a step of 0.25, and the first colour
                // spans 0 to 0.25.
                var offsetStep = 1.0/bandsCount;
                var curOffset = 0.0;

                foreach (var i in indList)
                {
                  brush.GradientStops.Add(new GradientStop(i.Color, curOffset));
                  curOffset += offsetStep;
                  brush.GradientStops.Add(new GradientStop(i.Color, curOffset));
                }
              }
            }
            break;
          }
      }

      // A frozen brush can no longer change, so WPF does not track it for changes.
      brush.Freeze();

      ctx.DrawRectangle(brush, RenderCache.Pen(Brushes.Black, Conversions.FromMmToPixel(0.2)), new Rect(new Size(RectWidth, RectHeight)));
    }

    /// <summary>
    /// Возвращает максимальную ширину подписей (не вообще, а только в последний раз, когда
    /// мы отрисовывали этот узел).
    /// </summary>
    public double MaxTitleWidth { get; private set; }

    private void DisplayTitles(DrawingContext ctx, double maxValue, double minValue, string unitOfMeasure)
    {
      // DisplayTitle only ever raises MaxTitleWidth, so it starts from zero on each render.
      MaxTitleWidth = 0.0;

      var digitsAfterComma = DigitsAfterCommaForDisplay(maxValue, minValue);
      var displayedValue = maxValue;
      // TitleCount + 1 titles are drawn. Example: max 100 and min 50 give a step of 10, with
      // titles 100, 90 … 50 at 0, 0.2 … 1.0 of the height.
      var range = (maxValue - minValue) / TitleCount;

      for (var i = 0; i <= TitleCount; ++i)
      {
        var text = string.Format("{0} {1}", Math.Round(displayedValue, digitsAfterComma), unitOfMeasure);
        DisplayTitle(ctx, text, i / (double)TitleCount);
        displayedValue -= range;
      }
    }

    /// <summary>
    /// The number of decimals depends on the spread. Examples: a delta of 12 gives 0, 2 gives 1,
    /// 0.5 gives 2, 0.05 gives 3 and 0.005 gives 4. A zero or negative delta gives 8.
    /// </summary>
    private static int DigitsAfterCommaForDisplay(double maxT, double minT)
    {
      var delta = maxT - minT;

      var digitsAfterComma = delta >=   0.001
                         ? delta >=  0.1
                              ? delta >=  5
                                 ? 0
                                 : delta >=  1
                                    ? 1
                                    : 2
                              : delta >= 0.01
                                 ? 3
                                 : 4
                         : delta >=   0.00001
                              ? delta >=    0.0001
                                 ? 5
                                 : 6
                              : (delta >= 0.000001
                                    ? 7
                                    : 8);
      return digitsAfterComma;
    }

    /// <summary>
    /// Отображает собственные подписи пользователя, заданные вручную.
    /// </summary>
    private void DisplayCustomTitles(DrawingContext ctx, IEnumerable<ColorIndication> colorIndications)
    {
      MaxTitleWidth = 0.0;
      var indLIst = colorIndications.ToList();
      if (indLIst.Count <= 0)
        return;

      //количество подписей должно совпадать с количеством цветов для интервалов
      var counter = 1;
      foreach (var indication in indLIst )
      {
        // Title k of n sits at k/n of the height, on the lower edge of its band. With 4
        // indications that is 0.25, 0.5, 0.75 and 1.0, so no title is at the top edge.
        DisplayTitle(ctx, indication.DisplayValue, counter / Convert.ToDouble( indLIst.Count));
        ++counter;
      }
    }

    private void DisplayTitle(DrawingContext ctx, string value, double percent)
    {
      var parentNode = ParentNode;
      // TitleVerticalOffset is minus half the font size, so the text's top moves up and the title
      // sits around its tick.
      var height = RectHeight*percent + TitleVerticalOffset;

      var typeface = RenderCache.Typeface(NodeProps.FontFamily(parentNode), NodeProps.FontIsItalic(parentNode),
                                          NodeProps.FontIsBold(parentNode));
      var brush = RenderCache.SolidColorBrush(NodeProps.FontColor(parentNode), 1.0);

      var text = RenderCache.FormattedText(value, typeface, NodeProps.FontSize(parentNode), brush, 0.0,
                                           double.MaxValue, TextAlignment.Left);

      if (text.Width > MaxTitleWidth)
      {
        MaxTitleWidth = text.Width;
      }

      var offset = new Point(RectWidth + TitleHorizontalOffset, height);
      var geom = RenderCache.FormattedTextGeometry(text, offset);

      ctx.DrawGeometry(brush, null, geom);
    }

    /// <summary>
    /// Рассчитывает ограничивающий узел прямоугольник.
    /// </summary>
    public override Rect Perimeter()
    {
      // The width uses MaxTitleWidth from the last render, so it excludes the titles until they
      // have been drawn once.
      if (GradiendDisplayMode() != null)
      {
        //если градиент активен, то нам нужно добавить еще высоту подписей
        var fullTop = TitleVerticalOffset - 5;
        var fullWidth = RectWidth + MaxTitleWidth + TitleHorizontalOffset + 10;
        // Example: a font of 10 px gives an offset of -5, a top of -10 and a height of RectHeight
        // + 20.
        var fullHeight = RectHeight + 2*Math.Abs(TitleVerticalOffset) + 10;

        return new Rect(-5, fullTop, fullWidth, fullHeight);
      }

      //считаем только высоту прямоугольника для легенды
      const int left = -5;
      const int top = -5;
      var width = RectWidth + 10;
      var height = RectHeight  + 10;

      return new Rect(left, top, width, height);
    }

    /// <summary>
    /// Создает копию шаблона узла.
    /// </summary>
    public override INodeTemplate Copy()
    {
      // The copy is a new template and does not carry over this instance's MaxTitleWidth.
      return new GradientLegendTemplate();
    }

    /// <summary>
    /// Индекс сортировки (коллекция сортируется по возрастанию).
    /// </summary>
    public override double OrderIndex
    {
      get { return 7.0; }
    }

    #endregion
  }
}
