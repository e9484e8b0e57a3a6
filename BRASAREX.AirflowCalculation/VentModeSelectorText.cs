/*
 * Supplies the two UI strings of the ventilation-mode selector. TextIds lists both identifiers,
 * and Text returns the English string for the English UI language id and the other-language string
 * for any other language id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    public class VentModeSelectorText : IUITextModule
    {
        public static readonly Guid VentModeId = new("6d4e8ed9-e4b7-41d1-a705-06977341f6fb");

        public static readonly Guid ForAllModesId = new("d26e4219-7cc5-4c70-901c-79240e267fe0");


        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return VentModeId;
                yield return ForAllModesId;
            }
        }


        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == VentModeId) return !isEnglish ? "Режим проветривания:" : "Ventilation mode:";

            if (textId == ForAllModesId) return !isEnglish ? "Для всех режимов" : "For all modes";

          // Any text id other than the two above yields an empty string, not null.
          return "";
        }
    }
}
