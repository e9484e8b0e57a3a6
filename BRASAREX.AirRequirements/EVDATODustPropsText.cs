/*
 * Supplies the English and Russian labels for the dust properties panel, keyed by four fixed text
 * ids. TextIds enumerates those ids, and Text maps an id and a language id to a label.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EVDATODustPropsText : IUITextModule
    {
        public static readonly Guid CrossSectionAreaId = new Guid("66832693-b112-44b5-8297-2d75e355bf86");
        public static readonly Guid AirwayId = new Guid("ee4a9866-b8de-4fdd-a4d3-d369a3e6f3cd");
        public static readonly Guid BlindHeadingId = new Guid("090c7f58-8650-4088-8fee-9aff00840a5f"); // Тупиковая
        public static readonly Guid WidthId = new Guid("2dd594a5-6a79-4ca1-83a9-d0334c273cbe");
        /// <summary>
        /// The ids are yielded lazily, in the same order as the fields above.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CrossSectionAreaId;
                yield return AirwayId;
                yield return BlindHeadingId;
                yield return WidthId;

            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text, not only Russian itself.
            bool isRussian = languageId != EnglishUILanguage.IdValue;
            if (textId == CrossSectionAreaId) return isRussian ? "Сечение:" : "Cross-section:";
            if (textId == AirwayId) return isRussian ? "Выработка:" : "Airway:";
            if (textId == BlindHeadingId) return isRussian ? "Тупиковая" : "Blind heading";
            if (textId == WidthId) return isRussian ? "Ширина:" : "Width:";
            // Ids not handled above fall through to this result.
            return "";
        }
    }
}
