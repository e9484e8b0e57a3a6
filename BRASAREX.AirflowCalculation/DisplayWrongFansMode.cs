using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Режим отображения на карте вентиляторов, работающих вне рабочей зоны.
  /// </summary>
  class DisplayWrongFansMode : FanModelDataDisplayMode
  {
    /// <summary>
    /// Fixed identity of this highlight mode; the scene enables and checks it by this value.
    /// </summary>
    public static readonly Guid ModeId = new Guid("d2e280f3-06de-4f1e-ac3f-f28ab7906e3e");

    /// <summary>
    /// A token of its own, so it can be on along with the arrow highlight.
    /// </summary>
    public static readonly Guid ModeExclusiveTokenId = new
      Guid("d40562fc-40e7-4fb3-830d-5d7b498cb9be");

    /// <summary>
    /// Identity of the fan display mode that this mode switches on.
    /// </summary>
    public static readonly Guid FansDisplayModeId = new
    Guid("0d23fa1c-dbcb-412b-b5e4-573459e656fa");


    /// <summary>
    /// Конструктор.
    /// </summary>
    public DisplayWrongFansMode()
    {
      // Fans must be drawn for any to be highlighted, so activation also enables the fan display.
      // Deactivation leaves it on.
      OnActivation += (o, e) => IoC.Scene.EnableDisplayMode(FansDisplayModeId);
    }   // DisplayWrongFansMode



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
          return "Вентиляторы в нерабочем режиме";
        else
          return "Not properly working fans";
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
          return "Подсветка тех вентиляторов, у которых модельный расход не попадает в рабочую " +
            "зону.";
        else
          return "Highlights those fans that operate either on too large or too small air " +
            "quantity.";
      }   // get
    }   // Description



    /// <summary>
    /// Отображаемое имя подкатегории режимов отображения, к которой относится данный режим.
    /// </summary>
    public override string SubCategoryName
    {
      get
      {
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
        // Highlights fans, so it is not listed among indicators.
        return false;
      }   // get
    }   // IsForIndicator

  }   // DisplayWrongFansMode
}   // BRASAREX.AirflowCalculation
