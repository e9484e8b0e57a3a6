using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Colours airways by calculated air velocity and shows the velocity gradient panel while active.
  /// It shares ModeExclusiveTokenId with the pressure and pressure drop colour modes and the
  /// ventilated airways mode, so they occupy the same ribbon slot.
  /// </summary>
  internal class DisplayRibAirVelocityColorMode
    : FanModelDataDisplayMode,
      ISceneGradientDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("2b9c9264-d9e1-4b16-8b27-832f0e7c6874");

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
    public DisplayRibAirVelocityColorMode ()
    {
      OnActivation += (o, e) =>
      {
        // Unlike the pressure mode, no bounds are computed here. The panel reads the Min and Max
        // velocity values already stored in RibAirGradientOptions.
        IoC.Shell.PanelContainer.AddPanel (
          AirVelocityGradientPanel.Default);
      };

      OnDeactivation += (o, e) =>
      {
        // Removal by Default.Id mirrors the add on activation.
        IoC.Shell.PanelContainer.RemovePanel (
          AirVelocityGradientPanel.Default.Id);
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
          return "Распределение скоростей воздуха";
        return "Air velocity distribution";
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
          return "Отображение скоростей воздуха в " +
                 "выработках путем закраски в соответствующие цвета.";
        return "Paints the airways in such colors that denote" +
               " the calculated air velocities inside.";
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
        // The stored velocity bound is converted to the display unit used by UnitOfMeasure.
        return IoC.UnitDisplayValue (
          AirVelocityQuantity.IdValue,
          RibAirGradientOptions.Default.MaxAirVelocity);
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
          AirVelocityQuantity.IdValue,
          RibAirGradientOptions.Default.MinAirVelocity);
      }
    }

    /// <summary>
    /// Цветовая схема, используемая для градиента
    /// </summary>
    public int GradientColorSchema
    {
      get
      {
        // The colour scheme is an index stored in the shared options, separate from the pressure
        // schemes.
        return
          RibAirGradientOptions.Default.AirVelocityColorSchema;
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
      IoC.UnitStr(AirVelocityQuantity.IdValue);

    #endregion
  }
}
