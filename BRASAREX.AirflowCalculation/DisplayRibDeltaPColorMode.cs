using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим закраски перепадов модельных давлений
  /// </summary>
  internal class DisplayRibDeltaPColorMode :
    FanModelDataDisplayMode, ISceneGradientDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("9bc07847-4086-46f3-a181-1a464b4b02d7");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

    #endregion

    #region Конструкторы

    /// <summary>
    /// Конструктор
    /// </summary>
    public DisplayRibDeltaPColorMode ()
    {
      // Shows the pressure drop gradient panel. The bounds are taken from MinModelDeltaP and
      // MaxModelDeltaP as already stored and are not recomputed here.
      OnActivation += (o, e) =>
      {
        IoC.Shell.PanelContainer.AddPanel (
          ModelPressureDeltaGradientPanel.Default);
      };

      OnDeactivation += (o, e) =>
      {
        // Deactivation removes the panel by the same Default instance's id.
        IoC.Shell.PanelContainer.RemovePanel (
          ModelPressureDeltaGradientPanel.Default.Id);
      };
    }
    #endregion

    #region Свойства

    ///<summary>
    /// Идентификатор режима
    ///</summary>
    public override Guid Id =>
      ModeId;

    /// <summary>
    /// Название режима
    /// </summary>
    public override string DisplayName
    {
      get
      {
        // Russian is returned unless the language is English.
        if (!IoC.LanguageIsEnglish)
          return "Распределение перепадов давления";
        return "Pressure drops distribution";
      }
    }

    /// <summary>
    /// Имя режима
    /// </summary>
    public override string Description
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Отображение перепадов модельного давления в " +
                 "выработках путем закраски в соответствующие цвета.";
        return "Paints the airways in such colors that denote" +
               " the calculated pressure drops inside.";
      }
    }

    /// <summary>
    /// Привязка к вкладке на ленте
    /// </summary>
    public override string SubCategoryName =>
      IoC.Language.Text(CommonUITextModule.RibsId);

    ///<summary>
    /// Размещение режима на ленте
    ///</summary>
    public override Guid ExclusiveTokenId =>
      ModeExclusiveTokenId;

    ///<summary>
    /// Является ли режим индикатором
    ///</summary>
    public override bool IsForIndicator => false;

    /// <summary>
    /// Максимальное значение градиента
    /// </summary>
    public double? GradiantMaxValue
    {
      get
      {
        // Pressure drops use the pressure quantity, so the bound is converted with the same unit
        // as absolute pressure.
        return IoC.UnitDisplayValue (
          AirPressureQuantity.IdValue,
          RibAirGradientOptions.Default.MaxModelDeltaP);
      }
    }

    /// <summary>
    /// Минимальное значение градиента
    /// </summary>
    public double? GradiantMinValue
    {
      get
      {
        return IoC.UnitDisplayValue (
          AirPressureQuantity.IdValue,
          RibAirGradientOptions.Default.MinModelDeltaP);
      }
    }

    /// <summary>
    /// Цветовая схема, используемая для градиента
    /// </summary>
    public int GradientColorSchema
    {
      get
      {
        // This uses its own colour scheme index, separate from ModelPColorSchema.
        return
          RibAirGradientOptions.Default.ModelDeltaPColorSchema;
      }
    }

    /// <summary>
    /// Приоритет режима
    /// </summary>
    /// <remarks>Если какой-либо объект
    /// удовлетворяет сразу нескольким
    /// режимам закраски, то будет выбран
    /// у которого будет наибольший приоритет.</remarks>
    public double Priority => 1.0;

    /// <summary>
    /// Единица измерения, используемая для отображения
    /// данной закраски
    /// </summary>
    public string UnitOfMeasure =>
      IoC.UnitStr(AirPressureQuantity.IdValue);

    #endregion
  }
}
