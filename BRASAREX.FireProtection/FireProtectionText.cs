/*
 * Supplies the localized category title "Fire Protection" for one fixed id. Any non-English
 * language id gets the Russian text.
 */
namespace BRASAREX.FireProtection
{
    using BRASAREX.WelmeRen.Common;
    using System;
    using System.Collections.Generic;

    internal class FireProtectionText : IUITextModule
    {
        public static readonly Guid FireProtectionId = new Guid("ce0f914b-2ff6-4ccd-b03e-280c6943aca9");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return FireProtectionId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == FireProtectionId)
            {
                return isEnglish ? "Fire Protection" : "Противопожарная защита";
            }

            // Any id other than FireProtectionId yields an empty string.
            return "";
        }
    }
}
