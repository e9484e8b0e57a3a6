using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте значений мощности вентиляторов по результатам расчета.
  /// </summary>
  class DisplayFanPowerMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this indicator mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("7d2fe6fe-46da-40fd-846e-66947ceee6d5");

    /// <summary>
    /// A token of its own, so fan power can be shown along with the fan efficiency and pressure
    /// indicators.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("4b5e0873-dc97-4317-a1fd-524590c609d4");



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
          return "Мощности вентиляторов";
        else
          return "Power of fans";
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
          return "Отображение вычисленных мощностей вентиляторов.";
        else
          return "Displays the calculated power for each fan.";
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

  }   // DisplayFanPowerMode
}   // BRASAREX.AirflowCalculation
