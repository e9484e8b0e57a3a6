using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте распределения перепадов температур воздуха в ветвях.
  /// </summary>
  class DisplayRibTGradientMode : HeatInputDataCategoryDisplayMode, ISceneGradientDisplayMode
  {
    /// <summary>
    /// Fixed identity of this gradient mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("017cf99f-8db5-4d7e-a371-0c9c54fe0561");

    /// <summary>
    /// Same token as the air quantity and deviation gradients, so only one airway colouring holds
    /// it at a time. This class takes its category from the heat input base class, not the fan
    /// model base class.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");



    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayRibTGradientMode()
    {
      // The temperature legend panel is shown only while this mode is active.
      OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(AirTGradientPanel.Default);
      // Removal goes by the Default panel's Id, which must stay the Id that was added.
      OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(AirTGradientPanel.Default.Id);
    }   // DisplayRibTGradientMode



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
          return "Распределение температуры воздуха";
        else
          return "Air temperature distribution";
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
          return "Отображение перепадов температуры воздуха в выработках путем закраски в " +
            "соответствующие цвета.";
        else
          return "Paints the airways in such colors that denote the air temperature deltas " +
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
        // Temperature limits are converted from model units into the user's chosen temperature
        // unit before the legend uses them.
        return IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue,
          RibAirGradientOptions.Default.MaxAirT, true);
      }   // get
    }   // GradiantMaxValue



    /// <summary>
    /// Нижняя граница градиентной заливки (сейчас - в принятых в модели единицах).
    /// </summary>
    public double? GradiantMinValue
    {
      get
      {
        return IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue,
          RibAirGradientOptions.Default.MinAirT, true);
      }   // get
    }   // GradiantMinValue



    /// <summary>
    /// Цветовая схема, использующаяся для градиентной заливки.
    /// </summary>
    public int GradientColorSchema
    {
      get
      {
        // Uses a schema of its own from the shared gradient options.
        return RibAirGradientOptions.Default.AirTColorSchema;
      }   // get
    }   // GradientColorSchema



    /// <summary>
    /// Приоритет режима отображения, по которому будет сделан выбор рисуемого цвета, в сучае пересечения режимов с одинаковым
    /// ExclusiveTokenId.
    /// </summary>
    public double Priority
    {
      get
      {
        // Same priority as the other modes sharing the token.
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
        // Unit string matches the quantity used to convert the limits.
        return IoC.UnitStr(AirTemperatureQuantity.IdValue);
      }   // get
    }   // UnitOfMeasure

  }   // DisplayRibTGradientMode
}   // BRASAREX.AirflowCalculation
