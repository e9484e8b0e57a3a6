using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте значений давлений в конечных узлах выработок по результатам
  /// расчета.
  /// </summary>
  class DisplayRibEndNodeModelPressureMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this indicator mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("34d9d4dd-aa80-4e23-8815-062317b87359");

    /// <summary>
    /// This pressure indicator holds a token of its own, not shared with any other mode here.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("1fabf8e0-6e62-4fa2-b5ec-b19068d35a02");
    
    /// <summary>
    /// Same value as DisplayRibEndNodeAirTMode.DisplayRibEndNodeModeId; both switch on the one end
    /// node display mode.
    /// </summary>
    public static readonly Guid RibEndNodeModeId = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");



    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayRibEndNodeModelPressureMode()
    {
      // End node values show only when end nodes are drawn, so activation also enables their
      // display mode. Deactivation leaves that mode on.
      OnActivation += (o, e) =>
        SceneDisplayModeBase.Scene.EnableDisplayMode(RibEndNodeModeId);
    }   // DisplayRibEndNodeModelPressureMode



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
          return "Давления";
        else
          return "Pressures";
      }   // get
    }   // DisplayName



    /// <summary>
    /// Расширенное описание режима отображения.
    /// </summary>
    public override string Description
    {
      get
      {
        // The text warns that nodes connected with the atmosphere must be marked for the pressures
        // to come out right.
        if (!IoC.LanguageIsEnglish)
          return "Отображение значений модельного давления в узлах выработок по данным расчета " +
            "воздухораспределения. Для корректной работы алгоритма необходимо, чтобы узлы, " +
            "связанные с атмосферой, были помечены специальным образом.";
        else
          return "Displays calculated pressure for each airway end node. It also requires " +
            "that all end nodes connected with the atmosphere are marked.";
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

  }   // DisplayRibEndNodeModelPressureMode
}   // BRASAREX.AirflowCalculation
