/*
 * Supplies the title and the Add button label for the source-picker dialog, each in Russian or
 * English; any non-English language gets Russian, and an unknown id gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class NewAirConnectionFormText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("20e6b184-b221-48c3-a123-0b2b638d5558");

        public static readonly Guid AddConnectionId = new Guid("a3e3ca8a-b7ed-4e09-8189-936d9fd9b24e");
        
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return AddConnectionId;
            }
        }

        /// <summary>
        /// Compares the text id with each known id; the language only selects the string returned.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var english = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                if (!english)
                    return "Выберите источник воздуха";
                return "Select Air Source";
            }

            if (textId == AddConnectionId)
            {
                if (!english)
                    return "Добавить";
                return "Add";
            }

            return "";
        }
    }
}
