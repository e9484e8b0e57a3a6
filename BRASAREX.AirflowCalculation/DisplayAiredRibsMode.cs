using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим проветриваемых выработок
  /// </summary>
  internal class DisplayAiredRibsMode
    : FanModelDataDisplayMode
  {
    #region Размещение на ленте

    /// <summary>
    /// Режим отображения
    /// </summary>
    public static readonly Guid ModeId =
      new Guid("2fbde939-c6ce-4cb2-930f-6d6bded8dcda");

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
    public override string DisplayName =>
      IoC.LanguageIsEnglish
        ? "Ventilated airways"
        : "Проветриваемые выработки";

    /// <summary>
    /// Имя режима
    /// </summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Marks with a blue fill those airways that have air velocities greater" +
          " than the minimum legal ones."
        : "Закраска тех выработок, у которых модельная скорость движения больше" +
          " минимально допустимой для указанного периметра и площади сечения выработки.";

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
  }
}
