/*
 * Supplies the English and Russian captions for an airway's air-resistance properties, each keyed
 * by a fixed Guid. They cover type, cross-section, length, resistance, surface factor, air
 * velocity and calculated results. TextIds lists every key this module serves, and Text returns
 * the caption for a key in the requested language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibAirResistancePropsText : IUITextModule
    {
        /// <summary>
        /// Seventeen keys follow; each is yielded once in TextIds and has one branch in Text.
        /// </summary>
        public static readonly Guid AirwayTypeId = new Guid("d089515b-9d1d-4723-bfc3-e06dfd71a3ed");
        public static readonly Guid CrossSectionId = new Guid("ed7c16d9-c94e-412e-b7e5-91c898542c5f");
        public static readonly Guid CrossSectionAreaId = new Guid("3925be53-d69a-4363-bf11-f8c36f4db119");
        public static readonly Guid CrossSectionPerimeterId = new Guid("d2a3e7ab-a8be-43d4-90a3-dfa6a2725590");
        public static readonly Guid AirwayLengthId = new Guid("26d1f6df-a84e-4743-ae02-8feb83c0ca71");
        public static readonly Guid TypeId = new Guid("d69bd7dc-07d3-40b6-b504-f7cb0b0f212c");
        public static readonly Guid ManuallyDefinedId = new Guid("71421cb4-798c-4e17-a8a7-0044eac557aa");
        public static readonly Guid LengthId = new Guid("c1019ac2-2ef6-4b3a-94f5-11eb6c11af9c");
        public static readonly Guid AerodynamicResistanceId = new Guid("28cd09a7-344e-4db5-83c7-c79a99135f36");
        public static readonly Guid SurfaceId = new Guid("ea5249fc-9e75-4665-a5c4-f1ddc25a0f34");
        public static readonly Guid KFactorId = new Guid("a9bd04f4-0a05-453e-8e3e-8bd9a8c0103c");
        public static readonly Guid AirVelocityId = new Guid("f4278f21-cd87-4d16-ba61-a089896bf2fd");
        public static readonly Guid CalculatedResistanceId = new Guid("7a9545ca-f9a7-44d6-85df-5bc1211fe240");
        public static readonly Guid CalculatedQId = new Guid("8cfbca1e-7197-4ac6-95c7-da7ee832e281");
        public static readonly Guid CalculatedAirVelocityId = new Guid("92e0e460-a295-45fb-ab54-8fbe5aee8245");
        public static readonly Guid DeviationId = new Guid("7ecde198-c2a6-4f3b-bf03-d633c42c2f41");
        public static readonly Guid PowerCostId = new Guid("6443d40c-c2ba-4e36-b060-6e3997238ae6");

        /// <summary>
        /// Yields keys in declaration order and starts afresh on each enumeration.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AirwayTypeId;
                yield return CrossSectionId;
                yield return CrossSectionAreaId;
                yield return CrossSectionPerimeterId;
                yield return AirwayLengthId;
                yield return TypeId;
                yield return ManuallyDefinedId;
                yield return LengthId;
                yield return AerodynamicResistanceId;
                yield return SurfaceId;
                yield return KFactorId;
                yield return AirVelocityId;
                yield return CalculatedResistanceId;
                yield return CalculatedQId;
                yield return CalculatedAirVelocityId;
                yield return DeviationId;
                yield return PowerCostId;
            }
        }

        /// <summary>
        /// Tests the keys in turn and returns at the first match, so one lookup makes up to
        /// seventeen comparisons.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other id, unknown ones included,
            // gets Russian.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == AirwayTypeId) return isEnglish ? "Airway Type" : "Тип выработки";
            if (textId == CrossSectionId) return isEnglish ? "Cross-Section" : "Поперечное сечение";
            if (textId == CrossSectionAreaId) return isEnglish ? "Area:" : "Площадь:";
            if (textId == CrossSectionPerimeterId) return isEnglish ? "Perimeter:" : "Периметр:";
            if (textId == AirwayLengthId) return isEnglish ? "Airway Length" : "Длина выработки";
            if (textId == TypeId) return isEnglish ? "Type:" : "Тип:";
            if (textId == ManuallyDefinedId) return isEnglish ? "Manually defined" : "Задается вручную";
            if (textId == LengthId) return isEnglish ? "Length:" : "Длина:";
            if (textId == AerodynamicResistanceId) return isEnglish ? "Aerodynamic Resistance" : "Аэродинамическое сопротивление";
            if (textId == SurfaceId) return isEnglish ? "Surface:" : "Поверхность:";
            // The two languages differ here: the English label says "K-factor" while the Russian
            // one uses the symbol α.
            if (textId == KFactorId) return isEnglish ? "K-factor:" : "Коэф-т α:";
            if (textId == AirVelocityId) return isEnglish ? "Air Velocity" : "Скорость воздуха";
            // The Russian labels here are shortened with a hyphen, as in "Сопротив-ие", while the
            // English ones are full words.
            if (textId == CalculatedResistanceId) return isEnglish ? "Resistance:" : "Сопротив-ие:";
            if (textId == CalculatedQId) return isEnglish ? "Quantity:" : "Расход:";
            if (textId == CalculatedAirVelocityId) return isEnglish ? "Air velocity:" : "V воздуха:";
            if (textId == DeviationId) return isEnglish ? "Deviation:" : "Отклонение:";
            if (textId == PowerCostId) return isEnglish ? "Power cost:" : "Энергозат-ы:";

            // Unknown ids return an empty string rather than null.
            return "";
        }
    }
}
