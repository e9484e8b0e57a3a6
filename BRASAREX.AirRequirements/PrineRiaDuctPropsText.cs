/*
 * Supplies Russian and English captions for a duct properties panel: airway area, distance to the
 * stope face, counts of turns, taps and tees, model, hole and airway choices, cross-section,
 * perimeter, the α coefficient and air leakage. TextIds lists the fourteen ids, and Text resolves
 * each one by comparing the language id with EnglishUILanguage.IdValue, falling back to Russian
 * for any other language.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaDuctPropsText : IUITextModule
    {
        /// <summary>
        /// Each of these fourteen ids appears once in TextIds and has its own branch in Text.
        /// </summary>
        public static readonly Guid RibCrossAreaId = new Guid("eb444b93-7ba0-48bd-a673-363c34f56d94");
        public static readonly Guid StopeDistanceId = new Guid("661fd2b8-8003-43d4-8db0-9cdb78026a6d");
        public static readonly Guid Turns60Id = new Guid("f7499cf2-d9f0-4b0d-a56c-20906439375f");
        public static readonly Guid Turns30Id = new Guid("c113dd50-b28f-4eda-a3a2-a5297c05e5f5");
        public static readonly Guid Taps45Id = new Guid("3b8e8ca6-f18a-4199-83c8-d6c16754ad7d");
        public static readonly Guid Tees60Id = new Guid("f292d9a1-a358-42df-9d89-18805be4e2db");
        public static readonly Guid ModelId = new Guid("e9eb2c6c-eb2b-47e1-977b-16c340e45562");
        public static readonly Guid GostId = new Guid("0ffa8008-044b-47eb-8076-bab9da8826ce");
        public static readonly Guid HoleId = new Guid("6cb5b966-ed46-44b6-9f7d-8c8b1bfb2d2a");
        public static readonly Guid AirwayId = new Guid("40375b64-5108-40d4-aeb9-8d8455d0356d");
        public static readonly Guid CrossSectionId = new Guid("10130e84-f7c2-4de2-9d99-195620f8eeda");
        public static readonly Guid PerimeterId = new Guid("62f7b6c7-2634-43b8-816c-c0752f5eb038");
        public static readonly Guid KFactorId = new Guid("f69fa57f-f2ab-4985-83f2-58c1f4598ae3");
        public static readonly Guid LeakageId = new Guid("961678b8-c0ae-4efb-ae39-b661e906759e");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                // The 30° id is yielded before the 60° id, the reverse of the field order, so a
                // consumer that relies on this order sees 30° first.
                yield return RibCrossAreaId;
                yield return StopeDistanceId;
                yield return Turns30Id;
                yield return Turns60Id;
                yield return Taps45Id;
                yield return Tees60Id;
                yield return ModelId;
                yield return GostId;
                yield return HoleId;
                yield return AirwayId;
                yield return CrossSectionId;
                yield return PerimeterId;
                yield return KFactorId;
                yield return LeakageId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Same language rule as the other text modules: only the English id switches to
            // English.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            // S and L are kept as symbols in both languages; only the surrounding words are
            // translated.
            if (textId == RibCrossAreaId)
                return !isEnglish ? "S выработки:" : "Airway S:";

            if (textId == StopeDistanceId)
                return !isEnglish ? "L до забоя:" : "L to stope face:";

            if (textId == Turns30Id)
                return !isEnglish ? "Повороты на 30°:" : "30° turns:";

            if (textId == Turns60Id)
                return !isEnglish ? "Повороты на 60°:" : "60° turns:";

            if (textId == Taps45Id)
                return !isEnglish ? "Отводы под 45°:" : "45° taps:";

            if (textId == Tees60Id)
                return !isEnglish ? "Тройники на 60°:" : "60° tees:";

            if (textId == ModelId)
                return !isEnglish ? "Марка:" : "Model:";

            // The Russian caption is a specification designation, while English shows "Unknown".
            if (textId == GostId)
                return !isEnglish ? "ТУ 3146" : "Unknown";

            if (textId == HoleId)
                return !isEnglish ? "Скважина" : "Hole";

            if (textId == AirwayId)
                return !isEnglish ? "Выработка" : "Airway";

            if (textId == CrossSectionId)
                return !isEnglish ? "Сечение:" : "Cross-section:";

            if (textId == PerimeterId)
                return !isEnglish ? "Периметр:" : "Perimeter:";

            // The English caption is "K-factor" where the Russian label names the coefficient α.
            if (textId == KFactorId)
                return !isEnglish ? "Коэф-т α:" : "K-factor:";

            // A full phrase with no trailing colon, unlike the field labels above it.
            if (textId == LeakageId)
                return !isEnglish ? "Утечки воздуха через скважины" : "Leakage through old holes";

            // Ids outside the fourteen fall through to an empty string.
            return "";
        }
    }
}
