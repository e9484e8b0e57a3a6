using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим распределения модельных давлений
  /// </summary>
  internal class DisplayModelPGradientMode
    : FanModelDataDisplayMode, ISceneGradientDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("4fd51585-4246-46d0-9976-d7f23d1da901");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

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
        if (!IoC.LanguageIsEnglish)
          return "Распределение давления";
        return "Pressure distribution";
      }
    }

    /// <summary>
    /// Имя режима
    /// </summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Paints the airways in such colors that denote" +
          " the calculated pressures inside."
        : "Отображение модельного давления в выработках путем " +
          "их закраски в соответствующие цвета.";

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

    #endregion

    #region Методы

    /// <summary>
    /// This caches the minimum and maximum calculated node pressure in the shared gradient options
    /// that the panel and the colouring read.
    /// </summary>
    private void SetMinAndMaxGradientValues ()
    {
      var ribEndNodes =
        IoC.Scene.RibEndNodes ().ToArray ();
      // With no nodes it returns early and leaves the previous bounds in place, because Max and
      // Min on an empty array would throw.
      if (!ribEndNodes.Any ())
        return;

      var modelPs =
        ribEndNodes.Select (en =>
              RibEndNodeProperties.CalculatedAirP (en))
          .ToArray ();
      // The bounds come from end node pressures, not from the airways themselves. For example,
      // nodes at 101200, 101500 and 101350 give Max 101500 and Min 101200.
      RibAirGradientOptions.Default.MaxModelP = modelPs.Max ();
      RibAirGradientOptions.Default.MinModelP = modelPs.Min ();
    }
    #endregion
    #region Конструкторы

    /// <summary>
    /// Конструктор
    /// </summary>
    public DisplayModelPGradientMode ()
    {
      // The constructor computes the bounds once so the gradient getters have values even before
      // the first activation.
      SetMinAndMaxGradientValues ();
      OnActivation += (o, e) =>
      {
        // The bounds are refreshed before the panel is added, so the panel opens with the current
        // range. Calculations made while the mode is active do not update it.
        SetMinAndMaxGradientValues ();
        IoC.Shell.PanelContainer.AddPanel (
          ModelPressureGradientPanel.Default);
      };

      OnDeactivation += (o, e) =>
      {
        // The panel is removed by id, which pairs with the same Default instance added on
        // activation.
        IoC.Shell.PanelContainer.RemovePanel (
          ModelPressureGradientPanel.Default.Id);
      };
    }
    #endregion
    #region Интерфейсы: ISceneGradientDisplayMode

    ///<summary>
    /// Максимальное значение градиента
    ///</summary>
    public double? GradiantMaxValue
    {
      get
      {
        // The stored bound is converted to the user's pressure unit, so it matches UnitOfMeasure.
        return IoC.UnitDisplayValue (
          AirPressureQuantity.IdValue,
          RibAirGradientOptions.Default.MaxModelP);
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
          RibAirGradientOptions.Default.MinModelP);
      }
    }

    /// <summary>
    /// Цветовая схема, используемая для градиента
    /// </summary>
    public int GradientColorSchema
    {
      get
      {
        return RibAirGradientOptions.Default.ModelPColorSchema;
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
    public string UnitOfMeasure
    {
      get { return IoC.UnitStr (AirPressureQuantity.IdValue); }
    }

    #endregion
  }
}
