/*
 * Holds Russian and English captions for the four labels of the PrineRia dust panel. TextIds
 * yields their ids, and Text resolves each one, giving English only when the language id equals
 * EnglishUILanguage.IdValue.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Captions for the PrineRia dust panel, keyed by its own GUIDs, which are distinct from
    /// DustPropsText even where the wording matches.
    /// </summary>
    internal class PrineRiaDustPropsText : IUITextModule
    {
        public static readonly Guid CrossSectionAreaId = new Guid("66832693-b112-44b5-8297-2d75e355bf86");
        public static readonly Guid AirwayId = new Guid("ee4a9866-b8de-4fdd-a4d3-d369a3e6f3cd");
        public static readonly Guid BlindHeadingId = new Guid("090c7f58-8650-4088-8fee-9aff00840a5f");
        public static readonly Guid WidthId = new Guid("2dd594a5-6a79-4ca1-83a9-d0334c273cbe");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Yields the same four ids that Text handles.
                yield return CrossSectionAreaId;
                yield return AirwayId;
                yield return BlindHeadingId;
                yield return WidthId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CrossSectionAreaId)
                return !isEnglish ? "Сечение:" : "Cross-section:";

            if (textId == AirwayId)
                return !isEnglish? "Выработка:" : "Airway:";

            // Checkbox caption; it has no colon, unlike the field labels.
            if (textId == BlindHeadingId)
                return !isEnglish? "Тупиковая" : "Blind heading";

            if (textId == WidthId)
                return !isEnglish? "Ширина:" : "Width:";

            // Any other id yields an empty string.
            return "";
        }
    }
}
