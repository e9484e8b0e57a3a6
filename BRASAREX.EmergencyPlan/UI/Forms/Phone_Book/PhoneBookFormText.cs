/*
 * Supplies the phone book form's UI strings. Each text has a fixed Guid key, TextIds lists the
 * eight keys, and Text maps a key plus a language id to its string. English is returned only when
 * the language id equals EnglishUILanguage.IdValue, and any other language id gets the Russian
 * text. The form view model looks strings up by these keys through IoC.Language, as with the
 * delete confirmation and the mandatory organization message.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.Phone_Book
{
    internal class PhoneBookFormText : IUITextModule
    {
        /// <summary>
        /// These values are the lookup keys, so changing one breaks every lookup that still uses
        /// the old value.
        /// </summary>
        public static readonly Guid TitleId = new Guid("11eafe8a-d874-45d2-ad2d-06a204787414");
        public static readonly Guid OrganizationId = new Guid("a2b355bf-6d23-46cc-ad54-7dbff7c6b8b1");
        public static readonly Guid OrganizationWaterMarkId = new Guid("808d53ba-bc3e-4253-9b10-75de29eb83fb");
        public static readonly Guid PhoneId = new Guid("9438c10b-d6f2-4c6b-9236-bb8af7dc4bfb");
        public static readonly Guid PhoneWaterMarkId = new Guid("cba4584f-acb9-40e6-82f2-29dc8790f488");
        public static readonly Guid SearchId = new Guid("e6ad35c1-7694-495d-92db-6e24c22cbd98");
        public static readonly Guid OrganizationIsMandatoryId = new Guid("f362cf85-d522-41d9-a0aa-44c08fcbeb51");
        public static readonly Guid ConfirmationDeleteId = new Guid("c7ab6fd2-3896-44ca-807b-12508530e1cf");

        /// <summary>
        /// Yields the keys lazily in declaration order; a key added here also needs a matching
        /// branch in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return OrganizationId;
                yield return OrganizationWaterMarkId;
                yield return PhoneId;
                yield return PhoneWaterMarkId;
                yield return SearchId;
                yield return OrganizationIsMandatoryId;
                yield return ConfirmationDeleteId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool languageIsEn = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId) return languageIsEn ? "Phone book" : "Телефонная книга";
            if (textId == OrganizationId) return languageIsEn ? "Place or organization" : "Место установки или учреждение";
            if (textId == OrganizationWaterMarkId) return languageIsEn ? "Enter place or organization" : "Укажите место установки или учреждение";
            if (textId == PhoneId) return languageIsEn ? "Phone" : "Телефон";
            if (textId == PhoneWaterMarkId) return languageIsEn ? "Enter phone" : "Укажите телефон";
            if (textId == SearchId) return languageIsEn ? "Search..." : "Поиск...";
            if (textId == OrganizationIsMandatoryId) return languageIsEn ? "Place or organization can't be empty." : "Место установки или учреждение не может быть пустым значением.";
            if (textId == ConfirmationDeleteId) return languageIsEn ? "Delete contact" : "Удалить контакт";
            // An unknown key gets an empty string, not an exception.
            return "";
        }
    }
}
