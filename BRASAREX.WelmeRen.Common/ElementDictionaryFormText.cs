/*
 * Supplies the localised captions used by the dictionary form. Six fixed Guid identifiers name the
 * texts, TextIds exposes them as the module's set, and Text resolves an identifier and a language
 * identifier to an English or Russian string literal. Only the English UI language selects
 * English, so each text has exactly two wordings. No state is kept, so calls may come in any
 * order.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Collections.Generic;

    /// <summary>
    /// Текстовые константы для формы отображения словаря.
    /// </summary>
    public class ElementDictionaryFormText : IUITextModule
    {
        #region Идентификаторы текстовых констант
        
        /// <summary>
        /// These values are the keys shared by TextIds and Text. A new text needs an id here, a
        /// yield in TextIds and a branch in Text, otherwise Text returns an empty string for it.
        /// </summary>
        public static readonly Guid DisplayNameId                   = new Guid("98f320e3-5578-4969-a0fc-368c10f06d1f");
        public static readonly Guid ValueId                         = new Guid("137042df-57ed-4535-a5c7-b981064b902a");
        public static readonly Guid NotAllElementsAreDisplayedId    = new Guid("30f716d5-1db2-4e0f-b4b5-bbcec7aef45e");
        public static readonly Guid LanguageId                      = new Guid("88338f61-0c56-44d0-adf5-c8afc3ed3565");
        public static readonly Guid RussianLanguageId               = new Guid("fe341c52-2066-4913-bebf-b6eba42982b8");
        public static readonly Guid EnglishLanguageId               = new Guid("e97f120e-b728-4ca1-b6bb-78c497fffff7");
        #endregion
        #region Интерфейс IUITextModule
        #region Свойства

        /// <summary>
        /// Идентификаторы текстовых констант данного модуля.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // An iterator, so each enumeration restarts and yields the six ids in declaration
            // order without building a collection.
            get
            {
                yield return DisplayNameId;
                yield return ValueId;
                yield return NotAllElementsAreDisplayedId;
                yield return LanguageId;
                yield return RussianLanguageId;
                yield return EnglishLanguageId;
            }
        }
        #endregion
        #region Методы

        /// <summary>
        /// Получить текстовую константу с идентификатором <paramref name="textId"/>, соответствующую языку <paramref name="languageId"/>.
        /// Константа должна принадлежать данному модулю. Если в библиотеке языковых ресурсов есть константа с таким <paramref name="textId"/>,
        /// но она не принадлежит данному модулю, возникнет ошибка.
        /// Если такой текстовой константы нет, то возвращает пустую строку.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Compared once so that every branch below shares it. Any language id other than the
            // English one, including Guid.Empty or an unknown id, falls to the Russian text.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            // Branches are independent and each returns at its match; for example ValueId with the
            // English id returns Value, and with any other id returns Значение.
            if (textId == DisplayNameId)
            {
                if (isEnglish)
                {
                    return "Display Name";
                }
                else
                {
                    return "Название";
                }
            }
            if (textId == ValueId)
            {
                if (isEnglish)
                {
                    return "Value";
                }
                else
                {
                    return "Значение";
                }
            }
            if (textId == NotAllElementsAreDisplayedId)
            {
                if (isEnglish)
                {
                    return "Not all elements are displayed";
                }
                else
                {
                    return "Отображается только часть полного списка";
                }
            }

            if (textId == LanguageId)
            {
                if (isEnglish)
                {
                    return "Language";
                }
                else
                {
                    return "Язык";
                }
            }

            // Language names are themselves localised: with English selected RussianLanguageId
            // gives Russian, otherwise Русский.
            if (textId == RussianLanguageId)
            {
                if (isEnglish)
                {
                    return "Russian";
                }
                else
                {
                    return "Русский";
                }
            }

            if (textId == EnglishLanguageId)
            {
                if (isEnglish)
                {
                    return "English";
                }
                else
                {
                    return "Английский";
                }
            }
            
            // Reached by any id outside the six, such as Guid.Empty.
            return "";
        }
        #endregion
        #endregion
    }
}
