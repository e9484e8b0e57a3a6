/*
 * Supplies the captions of the Display ribbon tab in English or Russian for two text ids. TextIds
 * lists the ids it answers. Text compares the language with the English language id, so any other
 * language id gets the Russian text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Надписи вкладки "Отображение"
    /// </summary>
    internal class RibbonDisplayTabText : IUITextModule
    {
        public static readonly Guid HeaderId = new Guid("0b8e4f26-9c13-4d7a-b5e2-6f1a3c8d9e04");
        public static readonly Guid SettingsId = new Guid("7d2c5a81-4e6f-4b39-a0d7-8e3b1f6c2a95");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return HeaderId;
                yield return SettingsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == HeaderId) return isEnglish ? "Display" : "Отображение";
            if (textId == SettingsId) return isEnglish ? "Display settings" : "Настройки отображения";

            // Ids that are not listed in TextIds get an empty string rather than null.
            return "";
        }
    }
}
