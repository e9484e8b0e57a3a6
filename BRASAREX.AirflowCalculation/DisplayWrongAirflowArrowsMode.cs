using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте неверно направленных воздушных потоков.
  /// </summary>
  /// <remarks>
  /// Активизация данного режима приводит к включению режима отображения стрелок воздушных
  /// потоков.
  /// </remarks>
  class DisplayWrongAirflowArrowsMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this highlight mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("a95666b4-e2c3-4099-a305-d9f58add7447");

    /// <summary>
    /// A token of its own, so it does not compete with the airway highlights.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("5f266992-2859-43d3-bc13-7f0705eb3521");

    /// <summary>
    /// Identity of the airflow arrow display mode that this mode switches on.
    /// </summary>
    public static readonly Guid AirflowArrowDisplayModeId = new
      Guid("c793b094-0d32-4932-90ec-f456c3771731");



    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayWrongAirflowArrowsMode()
    {
      // Arrows must be drawn for the wrong ones to be highlighted, so activation enables the arrow
      // mode too. Deactivation leaves the arrows on.
      OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(AirflowArrowDisplayModeId);
    }   // DisplayWrongAirflowArrowsMode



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
        if (!IoC.LanguageIsEnglish)
          return "Неверно направленные воздушные потоки";
        else
          return "Wrongly directed airflow arrows";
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
          return "Подсветка тех стрелок, обозначающих воздушные потоки, направление которых не " +
            "совпадает с вычисленным направлением течения воздуха.";
        else
          return "Highlights those airflow arrows which directions do not correspond with the " +
            "directions of the calculated airflow.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
        // Listed with airway items such as arrows and fans, not with whole airways.
        return IoC.Language.Text(CommonUITextModule.RibItemsId);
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
        // Highlights arrows, so it is not listed among indicators.
        return false;
      }   // get
    }   // IsForIndicator

  }   // DisplayWrongAirflowArrowsMode
}   // BRASAREX.AirflowCalculation
