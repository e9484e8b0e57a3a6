using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте значений перепадов давления на перемычках по результатам расчета.
  /// </summary>
  class DisplayBulkheadDepressionDeltaMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this indicator mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("a3dae366-65d9-49ee-a24c-11374a4baba2");

    /// <summary>
    /// A token of its own, so it can be on together with the other indicators.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("066fbf1c-e4e2-4a80-a5e2-bac5cd9298b7");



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
          return "Перепады давления на перемычках";
        else
          return "Pressure drops on bulkheads";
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
          return "Отображение модельных перепадов давления на перемычках по данным расчета " +
            "воздухораспределения.";
        else
          return "Displays the calculated pressure drops on the bulkheads.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
        // Grouped with the fan indicators under the airway item indicators.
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
        // Shows values beside the bulkheads, so it is listed among indicators.
        return true;
      }   // get
    }   // IsForIndicator

  }   // DisplayBulkheadDepressionDeltaMode
}   // BRASAREX.AirflowCalculation
