/*
 * Maps the four caption ids of the ventilation survey options page to their texts. TextIds
 * enumerates every id the module answers for, and Text resolves one id for a given language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Russian and English texts for the ventilation survey options page.
    /// </summary>
    internal class VentSurveyOptionsFormText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return WrongQId;
                yield return RelativeId;
                yield return AbsoluteId;
                yield return IgnoreRibsDirectionsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English UI language id selects English. Any other language id, known or
            // not, gets the Russian text.
            var isEnglishUILanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == WrongQId)
            {
                return !isEnglishUILanguage ? "Допустимое отклонение расхода на станции:" : "Allowed deviation of a station's air quantity:";
            }
            if (textId == RelativeId)
            {
                return !isEnglishUILanguage ? "Относительное" : "Relative";
            }
            if (textId == AbsoluteId)
            {
                return !isEnglishUILanguage ? "Абсолютное" : "Absolute";
            }
            if (textId == IgnoreRibsDirectionsId)
            {
                return !isEnglishUILanguage ? "Не учитывать направления расходов" : "Ignore airflow directions";
            }

            // Ids that are not listed in TextIds return an empty string.
            return "";
        }

        /// <summary>
        /// VentSurveyOptionsForm reads RelativeId and AbsoluteId to fill its inaccuracy-type combo
        /// box, Relative first and Absolute second.
        /// </summary>
        public static readonly Guid WrongQId = new("e4b3152f-4df5-44fa-bde4-68ec740926e9");
        public static readonly Guid RelativeId = new("468dd7d1-d4b6-4548-92c2-a92214fd04a7");
        public static readonly Guid AbsoluteId = new("0be2cde7-f4fd-4296-817d-b72530635790");
        public static readonly Guid IgnoreRibsDirectionsId = new("8f2daaa6-9416-4a01-8090-9b29a9ded789");
    }
}
