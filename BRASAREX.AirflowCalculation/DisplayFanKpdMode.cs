using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте значений КПД вентиляторов по результатам расчета.
  /// </summary>
  class DisplayFanKpdMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this indicator mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("eaf267cb-c0a8-4d7a-a279-4d290f6a1878");

    /// <summary>
    /// A token of its own, so fan efficiency can be shown along with the fan pressure and power
    /// indicators.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("6c0d22f8-0a31-4c88-9544-720771d13661");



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
          return "КПД вентиляторов";
        else
          return "Efficiency of fans";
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
          return "Отображение вычисленных КПД вентиляторов.";
        else
          return "Displays the calculated efficiency for each fan.";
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

  }   // DisplayFanKpdMode
}   // BRASAREX.AirflowCalculation
