/*
 * Supplies the single text id of the survey group. It returns English for the English UI language
 * and Russian for any other language id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Russian and English texts for the survey group of the ribbon.
    /// </summary>
    internal class AirSurveyRibbonText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return GroupId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglishUILanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == GroupId)
            {
                return !isEnglishUILanguage ? "Воздушно-депрессионная съемка" : "Ventilation survey";
            }

            // Any other text id gets an empty string rather than an exception.
            return "";
        }

        public static readonly Guid GroupId = new("c7d412df-104f-4e57-a246-9dab5184c469");
    }
}
