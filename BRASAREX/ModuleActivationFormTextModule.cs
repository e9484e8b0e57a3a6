/*
 * Supplies the English and Russian captions for a module licensing form, each keyed by a fixed
 * GUID. Text maps a caption id and a language id to a string, and TextIds lists the same nine ids
 * that Text recognizes. Together they let a caller walk the ids and fetch each caption in the
 * chosen language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class ModuleActivationFormTextModule : IUITextModule
    {
        /// <summary>
        /// These ids are the keys callers pass to Text. Changing a value breaks any caller still
        /// holding the old one.
        /// </summary>
        public static readonly Guid TitleId = new Guid( "c723056a-1962-4d92-90ac-e4eaf111f604" );
        public static readonly Guid LicenseKeyId = new Guid( "abc4a005-f66e-4983-acd0-97275a3b5a3a" );
        public static readonly Guid ValidThroughId = new Guid( "964825ac-1fda-4527-a1c6-1b31e9d51d84" );
        public static readonly Guid ModuleNameId = new Guid( "73601010-7cbe-4520-a822-3e7f9f6a41e8" );
        public static readonly Guid ServerResponseId = new Guid( "3013191c-bb76-4216-beb9-22206b04fc4d" );
        public static readonly Guid CheckKeyId = new Guid( "ec4c71ff-b49a-438a-ab9c-0ec132f75616" );
        public static readonly Guid NoExpirationDateId = new Guid( "1c9edc48-bf2a-423a-b2ab-53b47e0bdfab" );
        public static readonly Guid ModuleWasActivatedId = new Guid( "c9c22c80-37d6-45e8-8ec0-e1090a0df5ff" );
        public static readonly Guid ServerIsNotRespondingId = new Guid( "8dca5940-19ea-413b-9286-01c5898edb92" );

        public string Text( Guid textId, Guid languageId )
        {
            // Only an exact match with EnglishUILanguage.IdValue selects English. Every other
            // language id gets the Russian string, so a third language silently falls back to
            // Russian.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if ( textId == TitleId )
                return isEnglish ? "Product Licensing" : "Лицензирование модулей";

            if ( textId == LicenseKeyId )
                return isEnglish ? "License key:" : "Лицензионный ключ:";

            if ( textId == ValidThroughId )
                return isEnglish ? "Valid through:" : "Действует до:";

            if ( textId == ModuleNameId )
                return isEnglish ? "Module Name" : "Название модуля";

            if ( textId == ServerResponseId )
                return isEnglish ? "Server Response" : "Сообщение от сервера";

            if ( textId == CheckKeyId )
                return isEnglish ? "Check Key" : "Проверить ключ";

            if ( textId == NoExpirationDateId )
                return isEnglish ? "Expiration date is not specified" : "Срок действия не ограничен";

            if ( textId == ModuleWasActivatedId )
                return isEnglish ? "Activation success" : "Модуль успешно активирован";

            if ( textId == ServerIsNotRespondingId )
                return isEnglish ? "The server is not responding" : "Попытка подключиться к серверу не удалась";

            // An unrecognized id returns an empty string rather than null or an exception, so a
            // caller cannot tell a missing id from an empty caption.
            return "";
        }

        /// <summary>
        /// Yields ids lazily in declaration order, and each enumeration starts again from TitleId.
        /// A new caption needs both a branch in Text and a yield here, or the two will disagree.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return LicenseKeyId;
                yield return ValidThroughId;
                yield return ModuleNameId;
                yield return ServerResponseId;
                yield return CheckKeyId;
                yield return NoExpirationDateId;
                yield return ModuleWasActivatedId;
                yield return ServerIsNotRespondingId;
            }
        }
    }
}
