/*
 * Supplies the backstage menu's captions in English or Russian, keyed by fixed Guids. TextIds
 * advertises every key, and Text resolves a key for a language by checking the keys one by one.
 * The module holds no state.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class BackstageMenuTextMenu: IUITextModule
    {
        /// <summary>
        /// Each id is a stable lookup key that Text compares by value. Changing or duplicating one
        /// would break lookups made through this module.
        /// </summary>
        public static readonly Guid CreateId = new("b735c943-817b-49e0-b7db-ddd38ee5f9da");
        public static readonly Guid RecentFilesId = new("b66a9fc9-5341-405b-90e3-0409c2efc904");
        public static readonly Guid AddId = new("ef278160-1cf4-490f-af07-a84e86442865");
        public static readonly Guid SaveAsId = new("51ffa356-8081-44d0-8243-f01b662d3230");
        public static readonly Guid ServiceId = new("b44df1f5-60cc-4e02-a07a-94fc97144525");
        public static readonly Guid HelpId = new("a00437f1-6b8e-4e0a-8db2-698e05f25691");
        public static readonly Guid AboutWindowId = new("674687f9-cffc-42bd-be9d-a24957591f1d");
        public static readonly Guid ChangeLogId = new("882ff12b-c342-414b-a861-ad968a90e44a");
        public static readonly Guid RecentChangesId = new("ea27a37e-b3a5-481b-92d7-a67c617d6989");
        public static readonly Guid OpenTechSupportSiteId = new("5e47a54f-33de-464f-b0f5-2140e50d3a35");
        public static readonly Guid PrintId = new("2c3c041e-2b36-4f3c-bb49-903a68fd13ba");

        /// <summary>
        /// Yields all eleven ids in the same order as the fields. An id added here without a
        /// matching branch in Text resolves to an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CreateId;
                yield return RecentFilesId;
                yield return AddId;
                yield return SaveAsId;
                yield return ServiceId;
                yield return HelpId;
                yield return AboutWindowId;
                yield return ChangeLogId;
                yield return RecentChangesId;
                yield return OpenTechSupportSiteId;
                yield return PrintId;
            }
        }

        /// <summary>
        /// Only the English language id selects English. Any other language id falls through to
        /// Russian, for example a third registered language or Guid.Empty.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CreateId)
            {
                return !isEnglish ? "Создать" : "New";
            }
            if (textId == RecentFilesId)
            {
                return !isEnglish ? "Последние" : "Recent";
            }
            if (textId == AddId)
            {
                return !isEnglish ? "Добавить" : "Add";
            }
            if (textId == SaveAsId)
            {
                return !isEnglish ? "Сохранить как" : "Save As";
            }
            if (textId == ServiceId)
            {
                return !isEnglish ? "Сервис" : "Service";
            }
            if (textId == HelpId)
            {
                return !isEnglish ? "Справка" : "Help";
            }
            // Returns the same pair of strings as the About window's title id in
            // AboutWindowTextModule. A wording change should be made in both places to keep them
            // matching.
            if (textId == AboutWindowId)
            {
                return !isEnglish ? "О программе" : "About RallaTec";
            }
            if (textId == ChangeLogId)
            {
                return !isEnglish ? "Что нового" : "What's new";
            }
            if (textId == RecentChangesId)
            {
                return !isEnglish ? "Список последних изменений" : "Recent Changes in RallaTec";
            }
            if (textId == OpenTechSupportSiteId)
            {
                return !isEnglish ? "Написать в службу поддержки" : "Сontact Technical Support";
            }
            if (textId == PrintId)
            {
                return !isEnglish ? "Печать" : "Print";
            }

            // Unknown ids return an empty string rather than throwing, so callers must treat an
            // empty result as "no text".
            return "";
        }
    }
}
