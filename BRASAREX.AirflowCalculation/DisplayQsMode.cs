using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения расходов воздуха
  /// </summary>
  internal class DisplayQsMode
    : FanModelDataDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("a4da2cb3-a5fa-4ebd-b6f3-83ae4ebd5aa2");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("056a79be-489f-4358-b90d-1849a76332de");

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
    public override string DisplayName =>
      IoC.LanguageIsEnglish
        ? "Air quantities"
        : "Расходы воздуха";

    /// <summary>
    /// Имя режима
    /// </summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Displays the calculated air quantities."
        : "Отображение вычисленных расходов воздуха в выработках.";

    /// <summary>
    /// Привязка к вкладке на ленте
    /// </summary>
    public override string SubCategoryName =>
      IoC.Language.Text(CommonUITextModule.RibIndicatorsId);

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
    public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
    {
      // The default chord is Q then 1, which is outside the D chord group used by the node and
      // direction modes.
      yield return new KeyboardShortcut
      {
        ShellCommandId = ModeId, FirstKey = Key.Q, SecondKey = Key.D1
      };
    }

    #endregion
  }
}
