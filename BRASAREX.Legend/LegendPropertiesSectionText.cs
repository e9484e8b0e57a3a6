/*
 * Supplies the two-language labels for the legend properties section. TextIds lists the seven
 * keys, and Text maps a key and a language id to a label. Only the English language id gets
 * English text; every other language gets the Russian label. ЛегендаМодуль.Load registers this
 * class as an IUITextModule, so the host can look labels up by key.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Legend
{

    internal class LegendPropertiesSectionText : IUITextModule
    {

        /// <summary>
        /// Built from numeric Guid fields rather than a string; either constructor form gives a
        /// plain Guid key.
        /// </summary>
        public static readonly Guid DisplayId
                    = new Guid(0x4f538852, 0xe3da, 0x4f01, 0x8d, 0x31, 0x42, 0xe2, 0x32, 0xc0, 0xa1, 0x8b);

        public static readonly Guid AirwaysLayersId
                    = new Guid("0643f807-bc9e-4fba-bec8-757b09b0b459");

        public static readonly Guid HeaderId
                    = new Guid("177ff5ac-9593-4180-80a5-5aa96d9cec86");

        public static readonly Guid HeaderTextId
                    = new Guid("bce80535-849a-43d3-a43c-1c81068b1558");

        public static readonly Guid SymbolsTitlesId
                    = new Guid("d277f80e-8eed-4699-a45f-9ab946515bc1");

        public static readonly Guid ColumnsId
            = new Guid("65474d9c-5288-4532-b1c5-807b650c8135");

        public static readonly Guid ScaleId
            = new Guid("f1b75aff-79a4-40ad-ad18-8508c46cc2b2");

        /// <summary>
        /// Each enumeration runs the iterator afresh and yields the seven ids in the order below. A
        /// key added to the class must be yielded here and handled in Text, or it won't be listed
        /// or will return empty.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DisplayId;
                yield return AirwaysLayersId;
                yield return HeaderId;
                yield return HeaderTextId;
                yield return SymbolsTitlesId;
                yield return ColumnsId;
                yield return ScaleId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only an exact match with EnglishUILanguage.IdValue counts as English. Any other id,
            // including Guid.Empty, takes the Russian branch of every check below.
            var isEnglish = (languageId == EnglishUILanguage.IdValue);

            if (textId == DisplayId)
            {
                return (!isEnglish) ? "Отображение:" : "Display:";
            }

            if (textId == AirwaysLayersId)
            {
                return (!isEnglish) ? "Слои у выработок" : "Airways' Layers";
            }

            if (textId == HeaderId)
            {
                return (!isEnglish) ? "Заголовок" : "Header";
            }

            if (textId == HeaderTextId)
            {
                return (!isEnglish) ? "Текст:" : "Text:";
            }

            if (textId == SymbolsTitlesId)
            {
                return (!isEnglish) ? "Подписи к объектам" : "Symbols' Titles";
            }

            if (textId == ColumnsId)
            {
                return (!isEnglish) ? "Колонки:" : "Columns:";
            }

            if (textId == ScaleId)
            {
                return (!isEnglish) ? "Масштаб:" : "Scale:";
            }

            // An unknown key returns an empty string instead of throwing, so callers can't tell a
            // missing key from a blank label.
            return "";
        }

    }

}
