using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим скоростей воздуха в выработках
  /// </summary>
  internal class DisplayRibAirVelocityMode
    : FanModelDataDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("44ded9a3-643f-44e2-a67b-9891f331dc6f");

    /// <summary>
    /// Размещение на ленте
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("4c399722-b3cb-462d-b06c-972541122756");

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
        ? "Air velocities"
        : "Скорости воздуха";

    /// <summary>
    /// Имя режима
    /// </summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Displays the calculated air velocities."
        : "Отображение вычисленных скоростей воздуха в выработках.";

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

    #endregion
  }
}
