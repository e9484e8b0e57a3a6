using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте распределения отклонений расходов воздуха в ветвях.
  /// </summary>
  class DisplayRibQDeviationColorMode : FanModelDataDisplayMode, ISceneGradientDisplayMode
  {
    /// <summary>
    /// Fixed identity of this mode; the scene enables and checks the mode by this value, so it must
    /// not change.
    /// </summary>
    public static readonly Guid ModeId = new Guid("1b7b5553-b9fd-4425-a15f-f459cf9cb7de");

    /// <summary>
    /// Same token as the air quantity and air temperature gradient modes; only one of these airway
    /// colourings is shown at a time.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");



    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayRibQDeviationColorMode()
    {
      // The deviation legend panel is shown only while this mode is active and is removed on
      // deactivation.
      OnActivation += (o, e) => IoC.Shell.PanelContainer.AddPanel(QVarianceGradientPanel.Default);
      // Removal goes by the Default panel's Id, which must stay the Id that was added.
      OnDeactivation += (o, e) => IoC.Shell.PanelContainer.RemovePanel(
        QVarianceGradientPanel.Default.Id);
    }   // DisplayRibQDeviationColorMode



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
          return "Распределение отклонений расходов";
        else
          return "Airflow deviation distribution";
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
          return "Отображение отклонений расходов в выработках путем закраски в соответствующие " +
            "цвета.";
        else
          return "Paints the airways in such colors that denote the calculated airflow " +
            "deviations inside.";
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
        // Deviation limits are converted from model units with the deviation quantity, not the air
        // quantity, so the two legends can use different units.
        return IoC.UnitDisplayValue(AirQDeviationQuantity.IdValue,
          RibAirGradientOptions.Default.MaxQDeviation, true);
      }   // get
    }   // GradiantMaxValue



    /// <summary>
    /// Нижняя граница градиентной заливки (сейчас - в принятых в модели единицах).
    /// </summary>
    public double? GradiantMinValue
    {
      get
      {
        return IoC.UnitDisplayValue(AirQDeviationQuantity.IdValue,
          RibAirGradientOptions.Default.MinQDeviation, true);
      }   // get
    }   // GradiantMinValue



    /// <summary>
    /// Цветовая схема, использующаяся для градиентной заливки.
    /// </summary>
    public int GradientColorSchema
    {
      get
      {
        // Uses its own schema from the shared options, separate from the air quantity colouring.
        return RibAirGradientOptions.Default.QDeviationColorSchema;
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
        // Same priority as the other gradient modes sharing the token, so priority does not single
        // this one out.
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
        // Unit string matches the quantity used for the limit conversion.
        return IoC.UnitStr(AirQDeviationQuantity.IdValue);
      }   // get
    }   // UnitOfMeasure

  }   // DisplayRibQDeviationColorMode
}   // BRASAREX.AirflowCalculation
