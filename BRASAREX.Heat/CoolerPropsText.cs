/*
 * Provides the single power label, in English or Russian, for the air cooler section.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
  internal class CoolerPropsText : IUITextModule
  {
    public static readonly Guid PowerId = new Guid("a86c20b5-d47b-4516-b4ad-9dce98ef51b5");

    public IEnumerable<Guid> TextIds
    {
      get
      {
        yield return PowerId;
      }
    }

    public string Text(Guid textId, Guid languageId)
    {
      bool isRus = languageId != EnglishUILanguage.IdValue;

      if (textId == PowerId)
        return isRus ? "Мощность:" : "Power:";
      // Any other id returns an empty string, and every non-English language id gets the Russian
      // text.
      return "";
    }
  }
}
