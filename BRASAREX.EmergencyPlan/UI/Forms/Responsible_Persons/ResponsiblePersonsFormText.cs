/*
 * Provides the captions for the responsible persons form in English or Russian. TextIds lists the
 * two text ids this module serves, and Text maps a text id and a language id to the matching
 * string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.Responsible_Persons
{
    /// <summary>
    /// Supplies the responsible persons form's captions in English or Russian.
    /// </summary>
    internal class ResponsiblePersonsFormText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("3c1f5a0e-9a57-4a8e-8f3e-5f0b2b7d6c41");
        public static readonly Guid ConfirmationDeleteId = new Guid("8d2e4b71-0c6a-4f19-b2d5-7a9e3c1f0b62");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return ConfirmationDeleteId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id is tested, so every other language id gets the Russian
            // text.
            bool languageIsEn = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId) return languageIsEn ? "Responsible persons and executors" : "Ответственные лица и исполнители";
            if (textId == ConfirmationDeleteId) return languageIsEn ? "Delete responsible person" : "Удалить ответственное лицо";
            // Ids that this module does not serve get an empty string, not null.
            return "";
        }
    }
}
