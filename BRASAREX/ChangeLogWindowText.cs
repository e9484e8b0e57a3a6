/*
 * Supplies the localized strings for the change-log window. TextIds lists the three keys this
 * module owns, and Text maps one of those keys plus a language id to an English or Russian string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    public class ChangeLogWindowText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("16302497-5f86-4cf0-935b-5f7475bd8d87");
        public static readonly Guid InstalledUpdatesId = new Guid("a79819f3-cf35-4e08-b626-268c3261a8c9");
        public static readonly Guid AvailableUpdatesId = new Guid("fb59f0d8-0e07-47f6-a68f-8e77d0909872");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return InstalledUpdatesId;
                yield return AvailableUpdatesId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id gives English; every other language id falls into the
            // Russian branch.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId)
                return !isEnglish ? "Что нового" : "What's new";
            
            if (textId == InstalledUpdatesId)
                return !isEnglish ? "Установленные обновления" : "Installed updates";
            if (textId == AvailableUpdatesId)
                return !isEnglish ? "Доступные обновления" : "Available updates";
            // Ids this module doesn't own give an empty string instead of throwing.
            return "";
        }
    }
}
