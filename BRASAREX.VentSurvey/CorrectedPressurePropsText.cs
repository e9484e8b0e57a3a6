/*
 * Supplies the single caption of the corrected pressure panel's barometer reading box, English for
 * the English UI language and Russian for any other language id, and an empty string for ids it
 * does not own.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class CorrectedPressurePropsText : IUITextModule
    {
        public static readonly Guid PressureId = new Guid("ad81aa98-9902-4064-bff4-f2a0353a176d");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PressureId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool is_eng = (languageId == EnglishUILanguage.IdValue);

            if (textId == PressureId)
            {
                return is_eng ? "Barometer reading:" : "Показание барометра:";
            }

            return "";
        }
    }
}
