using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Показывающий режим аэродинамического сопротивления перемычек
  /// </summary>
  internal class DisplayBulkheadResistanceMode
    : FanInputDataCategoryDisplayMode
  {
    #region Размещение на ленте

    ///<summary>
    /// Режим отображения
    ///</summary>
    public static readonly Guid ModeId =
      new Guid("2e911bd4-7088-4a6d-bc22-356a9a6c3577");

    ///<summary>
    /// Размещение на ленте
    ///</summary>
    public static readonly Guid ModeExclusiveTokenId =
      new Guid("ff8e45de-6e53-4b51-8916-5e841a4555fe");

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
        // Russian is returned unless the language is English.
        if (!IoC.LanguageIsEnglish)
          return "Аэродинамические сопротивления перемычек";
        return "Resistances of bulkheads";
      }
    }

    ///<summary>
    /// Имя режима
    ///</summary>
    public override string Description =>
      IoC.LanguageIsEnglish
        ? "Displays the aerodynamic resistances of the bulkheads."
        : "Отображение расчетного аэродинамического сопротивления для каждой перемычки.";

    ///<summary>
    /// Привязка к вкладке на ленте
    ///</summary>
    public override string SubCategoryName =>
      IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);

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
