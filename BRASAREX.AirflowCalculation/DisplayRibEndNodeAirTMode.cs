using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте конечных узлов выработок, отображаюшщий температуру воздуха в узле.
  /// </summary>
  class DisplayRibEndNodeAirTMode : HeatInputDataCategoryDisplayMode
  {
    /// <summary>
    /// Fixed identity of this indicator mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("6cee826b-d6c0-49b7-a7e1-5a9959a95e3f");

    /// <summary>
    /// A token of its own, separate from the model pressure indicator's token.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("3eb92925-5521-4155-a3e1-82775dd5782e");

    /// <summary>
    /// Same value as DisplayRibEndNodeModelPressureMode.RibEndNodeModeId; both switch on the one
    /// end node display mode.
    /// </summary>
    public static readonly Guid DisplayRibEndNodeModeId = new
      Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");


    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayRibEndNodeAirTMode()
    {
      // Temperatures show only on drawn end nodes, so activation also enables their display mode.
      // Deactivation leaves that mode on.
      OnActivation += (o, e) =>
        SceneDisplayModeBase.Scene.EnableDisplayMode(DisplayRibEndNodeModeId);
    }   // DisplayRibEndNodeAirTMode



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
    /// Уникальный идентификатор категории режима отображения.
    /// </summary>
    public override Guid CategoryId
    {
      get
      {
        // A new Guid is built on each read, but it is always the same value, so comparisons by
        // value still hold.
        return new Guid("91b4f3ed-9e77-45d0-8890-304657a6ae7c");
      }   // get
    }   // CategoryId



    /// <summary>
    /// Отображаемое имя режима отображения.
    /// </summary>
    public override string DisplayName
    {
      get
      {
        if (!IoC.LanguageIsEnglish)
          return "Температура воздуха";
        else
          return "Air temperatures";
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
          return "Отображение температуры воздуха в конечных узлах выработок.";
        else
          return "Displays the end nodes' air temperatures.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
        return IoC.Language.Text(CommonUITextModule.RibEndNodeIndicatorsId);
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
        // Listed among the end node indicators.
        return true;
      }   // get
    }   // IsForIndicator

  }   // DisplayRibEndNodeAirTMode
}   // BRASAREX.AirflowCalculation
