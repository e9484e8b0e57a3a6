/*
 * Supplies the caption for concentration readings. TextIds announces the single text id it answers
 * for, and Text turns that id plus a language id into English or Russian wording.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    class MeasurementPropsText : IUITextModule
    {
        public static Guid ConcentrationId = new Guid("9cf42b11-cee0-4396-b4ce-1a178da99c85");

        public IEnumerable<Guid> TextIds
        {
            get { yield return ConcentrationId; }
        }

        public String Text(Guid textId, Guid languageId)
        {
            var isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == ConcentrationId)
            {
                return isEnglishLanguage ? "Concentration:" : "Концентрация:";
            }

            // Any text id other than ConcentrationId yields an empty string rather than null.
            return "";
        }
    }
}
