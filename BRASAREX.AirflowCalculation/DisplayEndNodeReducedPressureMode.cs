using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Indicator mode for reduced pressure at airway end nodes. Turning it on also turns on the end
  /// node mode it depends on, so the values have nodes to attach to.
  /// </summary>
  internal class DisplayEndNodeReducedPressureMode
    : FanInputDataCategoryDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid ("049df654-c517-42b8-a38c-45062bfeae48");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid ("ec3ef8d7-e295-4e8e-9219-82fe645b4e7a");

    #endregion

    #region Идентификатор связанного с этим режимом режима

    /// <summary>
    /// Идентификатор связанного с этим режимом режима
    /// </summary>
    public static readonly Guid RibEndNodeModeId =
      new Guid ("f4817527-3139-4602-bbb9-9c95e3aede3c");

    #endregion

    #region Конструкторы

    /// <summary>
    /// Конструктор
    /// </summary>
    public DisplayEndNodeReducedPressureMode ()
    {
      // The end node mode is enabled on every activation, so the nodes show whenever this
      // indicator is on. Its id equals RibEndNodeModeId in the other node modes.
      OnActivation += (o, e) =>
                        Scene.EnableDisplayMode (RibEndNodeModeId);
    }

    #endregion
    #region Свойства

    ///<summary>
    /// Идентификатор режима
    ///</summary>
    public override Guid Id =>
      ModeId;
    ///<summary>
    /// Название режима
    ///</summary>
    public override string DisplayName
    {
      get
      {
        // Russian is the fallback: any language that is not English gets the Russian name.
        if (!IoC.LanguageIsEnglish)
          return "Приведенное давление";
        return "Corrected pressure";
      }
    }
    ///<summary>
    /// Имя режима
    ///</summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Displays the corrected pressure at each airway end node."
        : "Отображение приведенного давления для каждого узла.";
    ///<summary>
    /// Привязка к вкладке на ленте
    ///</summary>
    public override string SubCategoryName =>
      IoC.Language.Text (CommonUITextModule.RibEndNodeIndicatorsId);
    ///<summary>
    /// Размещение режима на ленте
    ///</summary>
    public override Guid ExclusiveTokenId =>
      ModeExclusiveTokenId;
    ///<summary>
    /// Является ли режим индикатором
    ///</summary>
    public override bool IsForIndicator => true;

    #endregion
  }
}
