using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте распределения расходов воздуха в ветвях.
  /// </summary>
  class DisplayRibQColorMode : FanModelDataDisplayMode, ISceneGradientDisplayMode
  {
    /// <summary>
    /// Fixed identity of this mode; the scene enables, disables and checks the mode by this value,
    /// so it must not change or clash with another mode.
    /// </summary>
    public static readonly Guid ModeId = new Guid("a6820b1b-ecaf-4e32-879a-59d01300dc96");

    /// <summary>
    /// Shared with the flow deviation and air temperature gradient modes, so only one of these
    /// airway colourings holds the token at a time.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");



    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayRibQColorMode()
    {
      // The gradient legend panel lives only while the mode is active; activation adds it and
      // deactivation removes it by the same Default instance's Id.
      OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(AirQGradientPanel.Default);
      // Removal goes by Id, so the panel must keep the same Id that it was added with.
      OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(AirQGradientPanel.Default.Id);
    }   // DisplayRibQColorMode



    /// <summary>
    /// Уникальный идентификатор этого режима отображения.
    /// </summary>
    public override Guid Id
    {
      get
      {
        return ModeId;
      }   // get
    }   // Id



    /// <summary>
    /// Отображаемое имя режима отображения.
    /// </summary>
    public override string DisplayName
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Распределение расходов воздуха";
        else
          return "Air quantity distribution";
      }   // get
    }   // DisplayName



    /// <summary>
    /// Расширенное описание режима отображения.
    /// </summary>
    public override string Description
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Отображение расходов воздуха в выработках путем закраски в соответствующие " +
            "цвета.";
        else
          return "Paints the airways in such colors that denote the calculated air quantities " +
            "inside.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
        return IoC.Language.Text(CommonUITextModule.RibsId);
      }   // get
    }   // SubCategoryName



    /// <summary>
    /// Идентификатор токена (набора режимов отображения) в данный момент занятого этим режимом.
    /// </summary>
    public override Guid ExclusiveTokenId
    {
      get
      {
        return ModeExclusiveTokenId;
      }   // get
    }   // ExclusiveTokenId



    /// <summary>
    /// Признак того, относится ли режим к категории индикаторов.
    /// </summary>
    public override bool IsForIndicator
    {
      get
      {
        return false;
      }   // get
    }   // IsForIndicator



    /// <summary>
    /// Верхняя граница градиентной заливки (сейчас - в принятых в модели единицах).
    /// </summary>
    public double? GradiantMaxValue
    {
      get
      {
        // The limit is stored in model units and converted to display units, so the legend and the
        // colouring follow the user's chosen unit for air quantity.
        return IoC.UnitDisplayValue(AirQQuantity.IdValue,
          RibAirGradientOptions.Default.MaxAirQ, true);
      }   // get
    }   // GradiantMaxValue



    /// <summary>
    /// Нижняя граница градиентной заливки (сейчас - в принятых в модели единицах).
    /// </summary>
    public double? GradiantMinValue
    {
      get
      {
        return IoC.UnitDisplayValue(AirQQuantity.IdValue,
          RibAirGradientOptions.Default.MinAirQ, true);
      }   // get
    }   // GradiantMinValue



    /// <summary>
    /// Цветовая схема, использующаяся для градиентной заливки.
    /// </summary>
    public int GradientColorSchema
    {
      get
      {
        // Colour schema and limits come from the shared RibAirGradientOptions.Default, so changing
        // the options changes every airway quantity colouring at once.
        return RibAirGradientOptions.Default.AirQColorSchema;
      }   // get
    }   // GradientColorSchema



    /// <summary>
    /// Приоритет режима отображения, по которому будет сделан выбор рисуемого цвета, в сучае
    /// пересечения режимов с одинаковым ExclusiveTokenId.
    /// </summary>
    public double Priority
    {
      get
      {
        // All three gradient modes sharing the token return 1, so priority does not decide between
        // them.
        return 1;
      }   // get
    }   // Priority



    /// <summary>
    /// Единица измерения, с которая ассоциирована заливка.
    /// </summary>
    public string UnitOfMeasure
    {
      get
      {
        // Uses the same quantity as the limits so the legend unit matches the converted values.
        return IoC.UnitStr(AirQQuantity.IdValue);
      }   // get
    }   // UnitOfMeasure

  }   // DisplayRibQColorMode
}   // BRASAREX.AirflowCalculation
