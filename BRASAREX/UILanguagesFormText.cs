/*
 * Provides the language picker's title in English or Russian under a single fixed Guid key.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class UILanguagesFormText : IUITextModule
    {
        public static readonly Guid TitleId = new("09f9a9fc-91b0-40f8-849f-669e9b0fe415");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return !isEnglish ? "Выберите язык" : "Language Selection";
            }

            // Any other id yields an empty string. Non-English languages get the Russian title.
            return "";
        }
    }
}
