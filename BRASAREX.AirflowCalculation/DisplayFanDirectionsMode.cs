using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим направлений вентиляторов
  /// </summary>
  internal class DisplayFanDirectionsMode
    : FanInputDataCategoryDisplayMode
  {
    #region Размещение на ленте

    ///<summary>
    /// Идентификатор режима
    ///</summary>
    public static readonly Guid ModeId =
      new Guid("123e9df6-772d-4577-afe7-3fae0feeeb43");

    ///<summary>
    /// Размещение на ленте
    ///</summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("153b49be-7fac-4405-9480-74e87f9f7121");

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
      // Russian is returned unless the language is English.
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Направления вентиляторов";
        return "Fan directions";
      }
    }

    ///<summary>
    /// Имя режима
    ///</summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Displays a special arrow beside each fan that highlights its pushing direction."
        : "Отображение стрелок рядом с вентиляторами, указывающих направление их действия.";

    ///<summary>
    /// Привязка к вкладке на ленте
    ///</summary>
    public override string SubCategoryName =>
      IoC.Language.Text(CommonUITextModule.RibItemsId);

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
