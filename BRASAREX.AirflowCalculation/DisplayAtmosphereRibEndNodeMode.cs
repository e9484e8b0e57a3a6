using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// End node mode that highlights nodes connected to the atmosphere. It sits under the end nodes
  /// subcategory and is not an indicator.
  /// </summary>
  internal class DisplayAtmosphereRibEndNodeMode
    : FanInputDataCategoryDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid ("9c29401f-823a-44cf-b15d-a0511c83e926");

    /// <summary>
    /// Идентификатор режима отображения, по которому
    /// определяется, что включен данный режим
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
     new Guid("b3d3eb5d-61a8-48e7-84d8-29bf0fc3507f");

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
    public DisplayAtmosphereRibEndNodeMode ()
    {
      // Activation enables the shared end node mode first, so the highlighted nodes are drawn. The
      // same id is used by the reduced pressure and airflow balance modes.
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
        // Any language other than English gets the Russian name.
        if (!IoC.LanguageIsEnglish)
          return "Связь с атмосферой";
        return "Connection with the atmosphere";
      }
    }
    ///<summary>
    /// Имя режима
    ///</summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Highlights those end nodes that have a connection with the atmosphere."
        : "Подсветка тех узлов, которые связаны с атмосферой.";
    ///<summary>
    /// Привязка к вкладке на ленте
    ///</summary>
    public override string SubCategoryName =>
      IoC.Language.Text (CommonUITextModule.RibEndNodesId);
    ///<summary>
    /// Размещение режима на ленте
    ///</summary>
    public override Guid ExclusiveTokenId =>
      ModeExclusiveTokenId;
    ///<summary>
    /// Является ли режим индикатором
    ///</summary>
    public override bool IsForIndicator =>
      false;

    /// <summary>
    /// Горячие клавиши по умолчанию
    /// </summary>
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts ()
    {
      // The default chord is D then A. Other modes here use D,B and D,Q, so a new D chord must
      // avoid those keys.
      yield return new KeyboardShortcut
      {
        ShellCommandId = ModeId,
        FirstKey = Key.D,
        SecondKey = Key.A
      };
    }

    #endregion
  }
}
