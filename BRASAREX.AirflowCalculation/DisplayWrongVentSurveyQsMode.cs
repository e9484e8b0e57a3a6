using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим выделения
  /// выработок с некорректным расходом воздуха
  /// по данным ВДС
  /// </summary>
  internal class DisplayWrongVentSurveyQsMode
    : FanInputDataCategoryDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid ("7a6c495a-4499-40e8-b2d0-fe6a4a949edf");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid ("753dbdc0-6cc5-4433-9ee2-98ae293814f3");

    #endregion

    #region Идентификатор связанного с этим режимом режима

    /// <summary>
    /// Идентификатор связанного с этим режимом режима
    /// </summary>
    public static readonly Guid DisplayRibEndNodeModeId =
      new Guid ("f4817527-3139-4602-bbb9-9c95e3aede3c");

    #endregion

    #region Конструкторы

    /// <summary>
    /// Конструктор
    /// </summary>
    public DisplayWrongVentSurveyQsMode ()
    {
      // This goes through IoC.Scene, not the inherited Scene, but it enables the same end node
      // mode id as the sibling node modes.
      OnActivation += (sender, args) =>
        IoC.Scene.EnableDisplayMode (DisplayRibEndNodeModeId);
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
        // Russian is the fallback for every language other than English.
        if (!IoC.LanguageIsEnglish)
          return "Ненулевые балансы расходов";
        return "Non-zero airflow balances";
      }
    }

    ///<summary>
    /// Имя режима
    ///</summary>
    public override string Description
    {
      get
      {
        // The check flags a node whose measured inflows and outflows on adjacent airways do not
        // sum to zero. For example, 12 in and 10 out leaves a balance of 2, so the node is
        // highlighted.
        if (!IoC.LanguageIsEnglish)
          return "Подсветка тех узлов, у которых сумма расходов по данным " +
                 "воздушно-депрессионной " +
                 "съемки на смежных выработках не дает в сумме ноль.";
        return "Highlights those end node that have non-zero balances" +
               " of input and output measured airflows.";
      }
    }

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
    public override bool IsForIndicator => true;

    /// <summary>
    /// Горячие клавиши по умолчанию
    /// </summary>
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts ()
    {
      // The default chord is D then B, next to D,A for atmosphere nodes.
      yield return new KeyboardShortcut
      {
        ShellCommandId = ModeId,
        FirstKey = Key.D,
        SecondKey = Key.B
      };
    }

    #endregion
  }
}
