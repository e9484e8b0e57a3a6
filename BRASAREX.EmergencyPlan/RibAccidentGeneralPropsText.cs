/*
 * Supplies the English or Russian label for the contact-with-ore-body checkbox.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class RibAccidentGeneralPropsText : IUITextModule
    {
        public static readonly Guid ContactOreBodyId = new Guid("A5DCA8FC-1B50-4003-A54D-4BAF1050FD95");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ContactOreBodyId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // True only for the English language id; any other language falls back to Russian.
            bool lang = languageId == EnglishUILanguage.IdValue;

            if (textId == ContactOreBodyId)
            {
                return lang ? "Contact with ore body" : "Контакт с рудным телом";
            }

            // Ids this module does not own return an empty string.
            return "";
        }
    }
}
