/*
 * Supplies the caption of the survey group on the equipment's contextual tab, Russian unless the
 * language id is the English UI language, and an empty string for any id other than GroupId.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Russian and English texts for the survey group of the equipment's contextual tab.
    /// </summary>
    internal class RibItemContextualTabText : IUITextModule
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
                return !isEnglishUILanguage ? "Съемка" : "Survey";
            }

            return "";
        }

        /// <summary>
        /// Changing this GUID breaks every lookup made with the old value.
        /// </summary>
        public static readonly Guid GroupId = new("dd631da9-abed-4418-9346-6e60aab72a76");
    }
}
