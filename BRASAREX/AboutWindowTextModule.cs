/*
 * Provides the About window's labels in English or Russian, looked up by fixed Guid keys. TextIds
 * lists every key the module answers, and Text maps a key and a language id to a string. There is
 * no other state, so calls may come in any order.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class AboutWindowTextModule : IUITextModule
    {
        /// <summary>
        /// Each id is a fixed lookup key that Text compares by value. The keys must stay unique and
        /// must not change, or lookups stored elsewhere would stop matching.
        /// </summary>
        public static readonly Guid TitleId = new("50db9e09-8181-4ffd-927c-594aa6c30d7e");
        public static readonly Guid UpdatedOnId = new("52b98c5c-cf4e-4131-8f22-fdae3b59fdf6");
        public static readonly Guid UpdatedTypeId = new("6cdd87ad-2d82-4dfc-bca8-fc9bcc025aaa");
        public static readonly Guid StableVersionId = new("ef38cc1d-9729-4cf4-9c46-13194ddb2ce1");
        public static readonly Guid BetaVersionId = new("4284ee4f-7f67-45fc-a229-f70766bbdc32");
        public static readonly Guid AlphaVersionId = new("261c8217-edd1-4b87-a6ac-453b873bb880");
        public static readonly Guid NotUpdatedId = new("f7e7e698-f055-4c89-9ac4-f04f4cbdb110");
        public static readonly Guid ComponentNameId = new("f3d561c3-7729-47bd-b481-93e6b64429cf");
        public static readonly Guid ComponentIsEnabledId = new("2c659788-c683-4c45-89a6-05adf8612025");
        public static readonly Guid VersionId = new("0fb503c8-fece-4553-b397-49e8245c91d2");

        /// <summary>
        /// Yields all ten ids in declaration order. A new id also needs a branch in Text; otherwise
        /// lookups for it return an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return UpdatedOnId;
                yield return UpdatedTypeId;
                yield return StableVersionId;
                yield return BetaVersionId;
                yield return AlphaVersionId;
                yield return NotUpdatedId;
                yield return ComponentNameId;
                yield return ComponentIsEnabledId;
                yield return VersionId;
            }
        }

        /// <summary>
        /// Checks textId against each id in turn and returns at the first match. The language test
        /// is binary: only the English language id gets English text. Every other id, including
        /// Guid.Empty or an unknown language, gets Russian.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return !isEnglish ? "О программе" : "About RallaTec";
            }
            if (textId == UpdatedOnId)
            {
                return !isEnglish ? "Дата обновления:" : "Updated on:";
            }
            if (textId == UpdatedTypeId)
            {
                return !isEnglish ? "Тип обновления:" : "Update type:";
            }
            if (textId == StableVersionId)
            {
                return !isEnglish ? "Стабильная версия" : "Stable version";
            }
            if (textId == BetaVersionId)
            {
                return !isEnglish ? "Бета-версия" : "Beta version";
            }
            if (textId == AlphaVersionId)
            {
                return !isEnglish ? "Альфа-версия" : "Alpha version";
            }
            if (textId == NotUpdatedId)
            {
                return !isEnglish ? "Программа ни разу не обновлялась" : "The program has never been updated";
            }
            if (textId == ComponentNameId)
            {
                return !isEnglish ? "Название компонента" : "Component name";
            }
            if (textId == ComponentIsEnabledId)
            {
                return !isEnglish ? "Включен" : "Enabled";
            }
            if (textId == VersionId)
            {
                return !isEnglish ? "Версия приложения:" : "Application version:";
            }

            // An id this module does not own yields an empty string, not null and not an
            // exception.
            return "";
        }
    }
}
