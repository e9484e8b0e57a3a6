/*
 * Supplies the English or Russian text for its single id, IsEmptyId, and TextIds lists that id as
 * the only one this module answers for.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Texts of the position properties section.
    /// </summary>
    internal class PositionPropsText : IUITextModule
    {
        public static readonly Guid IsEmptyId
            = new Guid("3f0b7c52-9d1e-4b8a-a6e4-5c2d8f71e093");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IsEmptyId;
            }
        }

        /// <summary>Returns the localized text.</summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == IsEmptyId)
            {
                return isEnglish ? "Not specified" : "Не задано";
            }

            // Any id this module does not own gets an empty string, not null.
            return "";
        }
    }
}
