/*
 * Supplies the fixed UI strings for the ventilation-mode editor in English or Russian, each string
 * keyed by a GUID. TextIds lists every key the module serves, and Text maps a key plus a language
 * id to its string. English is returned only when the language id equals
 * EnglishUILanguage.IdValue, and Russian is returned for any other language id. An unrecognised
 * key yields an empty string rather than an error.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{

  internal class VentModeEditorText : IUITextModule
  {


    #region fields


    /// <summary>
    /// Each GUID is a public key that callers pass to Text. A key must appear in three places: its
    /// declaration here, a yield in TextIds and a branch in Text; otherwise its text is either
    /// never listed or never resolved.
    /// </summary>
    public static readonly Guid TitleId = new Guid( "2fd7e7bc-87cf-4ad6-8cfa-0a1376f70436" );
    public static readonly Guid CreateId = new Guid( "962b5265-3cf4-490b-892a-3885318c509e" );
    public static readonly Guid SelectId = new Guid( "32c81c25-3ec4-44f0-8406-c93c021fc44d" );
    public static readonly Guid NameColumnId = new Guid( "e78b80bf-bc6e-4d19-a9c9-a5356b0313f0" );
    public static readonly Guid DeleteVentModeTooltipId = new Guid( "8dd006bc-f54e-4c41-9c91-e641bd92ea42" );
    public static readonly Guid ParametersId = new Guid( "cbe2221d-4768-4fc6-9ed2-f782fc21c0cb" );
    public static readonly Guid NameId = new Guid( "b41908e4-c24b-4817-be3c-a65196d29aa6" );
    public static readonly Guid ColorId = new Guid( "568efeed-bc87-478b-a8bc-a3ef71c79fae" );
    public static readonly Guid AllowRecirculationId = new Guid( "92655590-e3b8-47cc-b85b-59f9f580dd88" );
    public static readonly Guid AirConsumersId = new Guid( "3f6b804a-bd94-4c3f-8e47-8bd1b987751a" );
    public static readonly Guid DefinedById = new Guid( "705a2fc9-e2cc-4ae8-ba60-63bec93c71cc" );
    public static readonly Guid RecirculationFactorId = new Guid( "bf5b2387-5a7d-47d9-9033-b356b5e3c0d3" );
    public static readonly Guid AirQuantityId = new Guid( "531b2451-5c68-4a07-bb1a-8a8d4be82f26" );

    #endregion


    #region IUITextModule members

    /// <summary>
    /// Yields the thirteen keys lazily, in the order they are declared, so each enumeration
    /// rebuilds the sequence.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return TitleId;
        yield return CreateId;
        yield return SelectId;
        yield return NameColumnId;
        yield return DeleteVentModeTooltipId;

        yield return ParametersId;
        yield return NameId;
        yield return ColorId;
        yield return AllowRecirculationId;
        yield return AirConsumersId;
        yield return DefinedById;
        yield return RecirculationFactorId;
        yield return AirQuantityId;
      }
    }

    public string Text( Guid textId, Guid languageId )
    {
      // Any language id that is not English, including Guid.Empty, selects the Russian text.
      bool isEnglish = languageId == EnglishUILanguage.IdValue;

      if ( textId == TitleId )
        return isEnglish ? "Ventilation Modes" : "Режимы проветривания";

      if ( textId == CreateId )
        return isEnglish ? "Create" : "Создать";

      if ( textId == SelectId )
        return isEnglish ? "Select" : "Выбрать";

      if ( textId == NameColumnId )
        return isEnglish ? "Name" : "Название";

      if ( textId == DeleteVentModeTooltipId )
        return isEnglish ? "Delete the ventilation mode." : "Удалить режим проветривания.";

      if ( textId == ParametersId )
        return isEnglish ? "Parameters" : "Параметры";

      if ( textId == NameId )
        return isEnglish ? "Name:" : "Название:";

      if ( textId == ColorId )
        return isEnglish ? "Color:" : "Цвет:";

      if ( textId == AllowRecirculationId )
        return isEnglish ? "Allow recirculation" : "Разрешить рециркуляцию";

      if ( textId == AirConsumersId )
        return isEnglish ? "Consumers of air:" : "Потребители воздуха:";

      if ( textId == DefinedById )
        return isEnglish ? "Recirculation defined by:" : "Рециркуляция задается:";

      // The Russian wording of this entry and the next is phrased to follow the DefinedById label,
      // so it is not a standalone translation of the English.
      if ( textId == RecirculationFactorId )
        return isEnglish ? "Recirculation factor" : "Коэффициентом рециркуляции";

      if ( textId == AirQuantityId )
        return isEnglish ? "Air quantity" : "Абсолютным расходом";

      // A key that matches no branch falls through to an empty string, so a missing entry shows up
      // as blank text rather than an exception.
      return "";
    }

    #endregion

  }

}
