/*
 * Supplies English or Russian display labels for pump properties, each keyed by a fixed Guid.
 * TextIds lists every id the module answers for, and Text maps one of those ids plus a language
 * Guid to its label, so a caller can enumerate the ids and then request each label. Language
 * choice is two-way: the English UI language id selects English, and any other id gets Russian.
 */
namespace BRASAREX.PipeCalculation
{
    using System;
    using System.Collections.Generic;
    using BRASAREX.WelmeRen.Common;

    class PumpPropsText : IUITextModule
    {
        /// <summary>
        /// These Guids are the shared keys for both TextIds and Text, so each must stay distinct.
        /// If two were equal, Text would always return the label of the earlier branch.
        /// </summary>
        public static Guid PumpTypeId = new Guid("f8b2c54e-d346-4ce0-a503-df04aa18457a");
        public static Guid FixedPressureId = new Guid("718b222c-3635-4f28-b857-e3d7d65b5318");
        public static Guid PressureCurveId = new Guid("dbb0f504-1aad-4ee0-9dda-26fbb01888e0");
        public static Guid FixedQId = new Guid("0e670cff-df99-476d-b8b5-850a37d9e917");
        public static Guid PressureId = new Guid("2470a3b5-b365-4df5-829c-d730217f985c");
        public static Guid WaterQuantityId = new Guid("6281b36a-ec81-4a11-9169-48b5d917a6a5");

        public static Guid PumpTemplateId = new Guid("003446bd-6054-4e62-a803-a6b8ba1ffad1");
        public static Guid PumpSpeedId = new Guid("f6787624-0d4b-49ed-bdd2-ada267054d93");
        public static readonly Guid CurvesId = new Guid("c839df59-ac9c-4373-8606-f1b46c59e3bc");
        public static readonly Guid InParallelId = new Guid("65fbf770-9adb-4694-b105-fa11180feba3");
        public static readonly Guid CalculatedParamsId = new Guid("b54e15f3-272d-4bae-9f6f-1ca106093585");
        public static readonly Guid CalculatedRibDishargeId = new Guid("c8f88592-572a-4e34-aea3-0ae508de0b73");
        public static readonly Guid CalculatedFanPressureId = new Guid("7440d9b1-f085-42dd-8a9f-99650d745ba6");
        /// <summary>
        /// The iterator yields all 13 ids in declaration order and runs again on each enumeration.
        /// An id handled in Text but not yielded here is not listed.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PumpTypeId;
                yield return FixedPressureId;
                yield return PressureCurveId;
                yield return FixedQId;
                yield return PressureId;
                yield return WaterQuantityId;
                yield return PumpTemplateId;
                yield return PumpSpeedId;
                yield return CurvesId;
                yield return InParallelId;
                yield return CalculatedParamsId;
                yield return CalculatedRibDishargeId;
                yield return CalculatedFanPressureId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // The language is tested once, and every branch below reuses the result. Any language
            // id other than the English one falls through to the Russian string.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == PumpTypeId)
                return isEnglish ? "Type:" : "Тип:";
            if (textId == FixedPressureId)
                return isEnglish ? "Fixed pressure" : "Фиксированный напор";
            if (textId == PressureCurveId)
                return isEnglish ? "Pressure curve" : "Напорная характеристика";
            if (textId == FixedQId)
                return isEnglish ? "Fixed water quantity" : "Фиксированный расход";
            if (textId == PressureId)
                return isEnglish ? "Pressure:" : "Напор:";
            if (textId == WaterQuantityId)
                return isEnglish ? "Water quantity:" : "Расход:";
            if (textId == PumpTemplateId)
                return isEnglish ? "Template:" : "Шаблон:";
            if (textId == PumpSpeedId)
                return isEnglish ? "Speed:" : "Скорость:";
            if (textId == CurvesId)
                return isEnglish ? "Curves" : "Характеристики";
            if (textId == InParallelId)
                return isEnglish ? "In parallel:" : "В параллели:";
            if (textId == CalculatedParamsId)
                return isEnglish ? "Calculated Parameters" : "Вычисленные параметры";
            if (textId == CalculatedRibDishargeId)
                return isEnglish ? "Q airway:" : "Q выраб:";
            // Returns the same text as PressureId, but under its own separate key.
            if (textId == CalculatedFanPressureId)
                return isEnglish ? "Pressure:" : "Напор:";

            // An unrecognised id gets an empty string in either language, not null and not an
            // exception.
            return "";
        }
    }
}
