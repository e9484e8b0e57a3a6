/*
 * Supplies the refresh caption and the update-in-progress message for the verification panel. It
 * returns English for the English language id, Russian for any other language id, and an empty
 * string for an unknown text id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    class VerificationPanelText : IUITextModule
    {
        public static readonly Guid RefreshId = new Guid("5e6aabe3-9cdb-4a2b-85ee-155fa12bcd25");
        public static readonly Guid UpdateIsInProgressId = new Guid("e53f0866-dd72-4828-ad4d-a8ca459ede05");


        /// <summary>
        /// Lists exactly the two ids that Text answers.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RefreshId;
                yield return UpdateIsInProgressId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEn = languageId == EnglishUILanguage.IdValue;

            if (textId == RefreshId)
            {
                return isEn ? "Refresh" : "Обновить";
            }

            if (textId == UpdateIsInProgressId)
            {
                return isEn ? "Update is in progress" : "Идет обновление списка";
            }

            return "";
        }
    }
}
