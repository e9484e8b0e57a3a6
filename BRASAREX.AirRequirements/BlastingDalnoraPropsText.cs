/*
 * Supplies English and Russian captions for a set of blasting, working, ore-type and related
 * properties through the IUITextModule contract. Each caption is keyed by a fixed public GUID.
 * TextIds enumerates every key, and Text maps a key plus a UI-language GUID to a string. Only a
 * language GUID equal to EnglishUILanguage.IdValue selects English, and every other language
 * receives Russian. The type holds no instance state, so every instance returns the same results.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal sealed class BlastingDalnoraPropsText : IUITextModule
    {
        #region Static fields

        /// <summary>
        /// Each GUID is the lookup key for one caption, and the 16 keys here are both yielded by
        /// TextIds and matched in Text. Adding a caption therefore means declaring a field,
        /// yielding it and adding a branch; otherwise Text returns string.Empty for it. These
        /// values differ from the same-named keys in PrineRiaBlastingPropsText, so ExplosiveId from
        /// one class does not resolve in the other.
        /// </summary>
        public static readonly Guid GassingSourceId = new Guid("2c7802f9-676f-4c74-b351-cad86c998f0b");
        public static readonly Guid RibId = new Guid("c827ad99-ebcb-4d76-a732-a231f49e7b9d");
        public static readonly Guid BlastingWorksId = new Guid("6e3f982f-b770-466a-a527-583d445306c6");
        public static readonly Guid LengthId = new Guid("e9398046-1b63-486a-93c8-a918a48f7b09");
        public static readonly Guid SectionId = new Guid("430d8ce4-c506-45bb-8a41-cd41578285ae");
        public static readonly Guid TypeId = new Guid("c09fa9ef-8339-42c4-9a1b-5f357e3402ed");
        public static readonly Guid PowerOutputId = new Guid("5b6edeb9-a4ac-479f-902b-9ba1b29080d3");
        public static readonly Guid VentilatedVolumeId = new Guid("a98323dc-2ea1-44d9-9b4a-650c33a7ece8");
        public static readonly Guid OreId = new Guid("0cc14f00-27cd-4d8c-bd6b-4f6ce7c0a385");
        public static readonly Guid ExplosiveId = new Guid("99beb1fa-9aea-40ea-beb7-a0efd5bb9d64");
        public static readonly Guid MassId = new Guid("f53d4777-b1ec-479e-ab2d-814b1cbdf5f6");
        public static readonly Guid DeadEndId = new Guid("c79d3b09-c861-4bfc-83c3-1fae5362f3a1");
        public static readonly Guid ThroughId = new Guid("4dd92b4c-55e9-4da3-93bb-3491a201a4b9");
        public static readonly Guid GalliteOreId = new Guid("b98d1016-8d2c-48d8-8010-0b7040c1a0b4");
        public static readonly Guid CarnalliteOreId = new Guid("4f5f2242-ca90-40c5-90ca-5d4d7e15ba2d");
        public static readonly Guid SylviniteOreId = new Guid("0c1fbe2d-781b-4a45-adae-28df38bc76ed");
        #endregion

        #region IUITextModule members

        /// <summary>
        /// Written with yield return, so no collection is built up front, and each enumeration
        /// restarts and yields the 16 keys in declaration order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return GassingSourceId;
                yield return RibId;
                yield return BlastingWorksId;
                yield return LengthId;
                yield return SectionId;
                yield return TypeId;
                yield return PowerOutputId;
                yield return VentilatedVolumeId;
                yield return OreId;
                yield return ExplosiveId;
                yield return MassId;
                yield return DeadEndId;
                yield return ThroughId;
                yield return GalliteOreId;
                yield return CarnalliteOreId;
                yield return SylviniteOreId;
            }
        }

        /// <summary>
        /// Compares textId against each key in turn and returns on the first match. For example,
        /// Text(LengthId, EnglishUILanguage.IdValue) gives "Length:", while the same key with any
        /// other language GUID gives "Длина:".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == GassingSourceId) return isEnglishLanguage ? "Gassing source" : "Источник газовыделения";
            if (textId == RibId) return isEnglishLanguage ? "Rib" : "Выработка";
            if (textId == BlastingWorksId) return isEnglishLanguage ? "Blasting works" : "Взрывные работы";
            if (textId == LengthId) return isEnglishLanguage ? "Length:" : "Длина:";
            if (textId == SectionId) return isEnglishLanguage ? "Section:" : "Сечение:";
            if (textId == TypeId) return isEnglishLanguage ? "Type:" : "Тип:";
            if (textId == PowerOutputId) return isEnglishLanguage ? "Power output:" : "Вынимаемая мощность:";
            if (textId == VentilatedVolumeId) return isEnglishLanguage ? "Ventilated volume:" : "Проветриваемый объем:";
            if (textId == OreId) return isEnglishLanguage ? "Ore" : "Руда";
            if (textId == ExplosiveId) return isEnglishLanguage ? "Explosive" : "Взрывчатое вещество";
            if (textId == MassId) return isEnglishLanguage ? "Mass:" : "Масса:";
            if (textId == DeadEndId) return isEnglishLanguage ? "DeadEnd" : "Тупиковая";
            if (textId == ThroughId) return isEnglishLanguage ? "Through" : "Сквозная";
            if (textId == GalliteOreId) return isEnglishLanguage ? "Gallite ore" : "Галлитовая руда";
            if (textId == CarnalliteOreId) return isEnglishLanguage ? "Carnallite ore" : "Карнолитовая руда";
            if (textId == SylviniteOreId) return isEnglishLanguage ? "Sylvinite ore" : "Сильвинитовая руда";
            
            // Reached for any GUID that is not one of this module's keys, so the caller gets an
            // empty string rather than null or an exception.
            return string.Empty;
        }
        #endregion
    }
}
