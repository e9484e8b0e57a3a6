using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте значений напоров вентиляторов по результатам расчета.
  /// </summary>
  class DisplayFanPressureMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this indicator mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("9cb0f63c-1082-4e39-92c6-1ec17ce70d61");

    /// <summary>
    /// A token of its own, so fan pressure can be shown along with the fan efficiency and power
    /// indicators.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("0dcf8726-1dcc-47f6-8b79-a423d828729d");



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
        // The English flag alone picks between the two names, so both must be kept in step.
        if (!IoC.LanguageIsEnglish)
          return "Напоры вентиляторов";
        else
          return "Fan pressures";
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
          return "Отображение напоров вентиляторов.";
        else
          return "Displays the calculated fan pressures.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
        // Grouped with the bulkhead and other fan indicators.
        return IoC.Language.Text(CommonUITextModule.RibItemIndicatorsId);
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
        // Shows values beside the fans, so it is listed among indicators.
        return true;
      }   // get
    }   // IsForIndicator

  }   // DisplayFanPressureMode
}   // BRASAREX.AirflowCalculation
