/*
 * Supplies the two-language UI strings for the common section of the position editor, keyed by
 * fixed Guid ids. A caller reads TextIds to learn which ids this module answers, then asks Text
 * for one id in a given language. The section title, the field labels, the button caption and the
 * accident-type and whole-mine words used in a generated position name all come from here.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
  internal class CommonPositionRedactorSectionText : IUITextModule
  {
    /// <summary>
    /// Each id is a fixed Guid that callers pass to IoC.Language.Text, so changing a value stops it
    /// matching its entry in Text.
    /// </summary>
    public static readonly Guid TitleId = new Guid("936d6ce4-50a5-41ea-a943-ec5c5a9261a9");
    public static readonly Guid DescriptionId = new Guid("a7eba302-f1d3-4eb8-ae34-681d0e79c27f");
    public static readonly Guid AdditionalInfoId = new Guid("58f3bdc7-0312-4768-ae80-d7cc7dd5f457");
    public static readonly Guid GeneratePositionNameId = new Guid("491c2e6f-e439-457b-857c-18139cd1a3b4");
    /// <summary>
    /// These three give the heading word of a generated position name; the other one covers every
    /// accident type besides fire and flood.
    /// </summary>
    public static readonly Guid FireAccidentTypeId = new Guid("6c239bf9-50eb-496b-a05b-591a74f040a5");
    public static readonly Guid FloodAccidentTypeId = new Guid("bec12772-40ae-462f-bf5f-e18d503d6a2c");
    public static readonly Guid OtherAccidentTypeId = new Guid("d0539fb2-3229-4fe6-8c29-ae76c512bbaa");
    public static readonly Guid WholeTheMineId = new Guid("b3679a9d-07f6-4418-8a28-0aeec7f9063e");

    /// <summary>
    /// Must list every id that Text answers; a new text id needs adding both here and in Text.
    /// </summary>
    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return CommonPositionRedactorSectionText.TitleId;
        yield return CommonPositionRedactorSectionText.DescriptionId;
        yield return CommonPositionRedactorSectionText.AdditionalInfoId;
        yield return CommonPositionRedactorSectionText.GeneratePositionNameId;
        yield return CommonPositionRedactorSectionText.FireAccidentTypeId;
        yield return CommonPositionRedactorSectionText.FloodAccidentTypeId;
        yield return CommonPositionRedactorSectionText.OtherAccidentTypeId;
        yield return CommonPositionRedactorSectionText.WholeTheMineId;
      }
    }

    /// <summary>
    /// Any language other than English gets the Russian text. An unknown textId yields an empty
    /// string.
    /// </summary>
    public string Text(Guid textId, Guid languageId)
    {
      // The language is checked once, and each branch below uses it to pick between its two
      // strings.
      bool isEnglish = languageId == EnglishUILanguage.IdValue;
      // Ids are checked one after another and the first match returns; since each id appears once,
      // the order of the checks has no effect.
      if (textId == CommonPositionRedactorSectionText.TitleId)
        return !isEnglish ? "Основная информация" : "Main information";
      if (textId == CommonPositionRedactorSectionText.DescriptionId)
        return !isEnglish ? "Название позиции:" : "Position name:";
      if (textId == CommonPositionRedactorSectionText.AdditionalInfoId)
        return !isEnglish ? "Дополнительная информация:" : "Additional info:";
      if (textId == CommonPositionRedactorSectionText.GeneratePositionNameId)
        return !isEnglish ? "Вставить название позиции" : "Generate position name";
      if (textId == CommonPositionRedactorSectionText.FireAccidentTypeId)
        return !isEnglish ? "ПОЖАР" : "FIRE";
      if (textId == CommonPositionRedactorSectionText.FloodAccidentTypeId)
        return !isEnglish ? "ЗАТОПЛЕНИЕ" : "FLOOD";
      if (textId == CommonPositionRedactorSectionText.OtherAccidentTypeId)
        return !isEnglish ? "ПРОЧЕЕ" : "OTHER";
      // WholeTheMineId is used in the generated name when the position applies to all ribs.
      return textId == CommonPositionRedactorSectionText.WholeTheMineId ? (!isEnglish ? "вся шахта" : "whole the mine") : "";
    }
  }
}
