using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте выработок, принадлежащих рециркуляционным контурам.
  /// </summary>
  class DisplayRibsWithRecirculationMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this highlight mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("57a1334c-93d4-441c-8de4-5b8083c605f5");

    /// <summary>
    /// Same token as the uncoordinated flow and air velocity highlights, so only one of them holds
    /// it at a time.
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
        // The English flag alone picks between the two names, so both must be kept in step.
        if (!IoC.LanguageIsEnglish)
          return "Рециркуляционные контуры";
        else
          return "Recirculation pathways";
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
          return "Подсветка тех выработок, которые являются частью одного из рециркуляционных " +
            "контуров.";
        else
          return "Highlights those airways that are a part of a recirculation pathway.";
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

  }   // DisplayRibsWithRecirculationMode
}   // BRASAREX.AirflowCalculation
