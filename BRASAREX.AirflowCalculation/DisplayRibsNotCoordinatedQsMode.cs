using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте выработок, в которых не совпадают направления модельных и
  /// фактических расходов.
  /// </summary>
  class DisplayRibsNotCoordinatedQsMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this highlight mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("dd60ec70-61c0-4da1-bdb9-23a25330078e");

    /// <summary>
    /// Shared with the recirculation and air velocity highlights, so these airway highlights take
    /// turns holding one token.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("59e6658d-40a8-441a-a129-fe3a99810ad6");



    /// <summary>
    /// Уникальный идентификатор этого режима отображения.
    /// </summary>
    public override Guid Id
    {
      get
      {
        return ModeId;
      }   // get
    }   // Id



    /// <summary>
    /// Отображаемое имя режима отображения.
    /// </summary>
    public override string DisplayName
    {
      get
      {
        // Both language variants must be kept in step; the English flag alone picks between them.
        if (!IoC.LanguageIsEnglish)
          return "Рассогласование расходов";
        else
          return "Uncoordinated air quantities";
      }   // get
    }   // DisplayName



    /// <summary>
    /// Расширенное описание режима отображения.
    /// </summary>
    public override string Description
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Подсветка тех выработок, у которых модельные и фактические расходы имеют " +
            "противоположные направления.";
        else
          return "Highlights those airways which calculated air quantities are not directed " +
            "along the corresponding measured ones.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
        return IoC.Language.Text(CommonUITextModule.RibsId);
      }   // get
    }   // SubCategoryName



    /// <summary>
    /// Идентификатор токена (набора режимов отображения) в данный момент занятого этим режимом.
    /// </summary>
    public override Guid ExclusiveTokenId
    {
      get
      {
        return ModeExclusiveTokenId;
      }   // get
    }   // ExclusiveTokenId



    /// <summary>
    /// Признак того, относится ли режим к категории индикаторов.
    /// </summary>
    public override bool IsForIndicator
    {
      get
      {
        // This mode highlights airways, so it is not listed among indicators.
        return false;
      }   // get
    }   // IsForIndicator

  }   // DisplayRibsNotCoordinatedQsMode
}   // BRASAREX.AirflowCalculation
