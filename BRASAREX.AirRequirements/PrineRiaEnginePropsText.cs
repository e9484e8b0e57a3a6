/*
 * Turns a fixed set of Guid keys into short captions for one form, in English or Russian. TextIds
 * lists the keys the module answers, and Text maps one key plus a language id to a caption. Text
 * reads the language once and then walks a chain of Guid comparisons to pick that key's pair of
 * strings. The module keeps no state between calls: the keys are static readonly values set once,
 * and each call only returns a literal. The key list and the comparison chain are kept in step by
 * hand.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Captions for the diesel-engine properties form, each looked up by a fixed Guid. Only English
    /// has its own strings; every other language id gets the Russian text.
    /// </summary>
    class PrineRiaEnginePropsText : IUITextModule
    {
        /// <summary>
        /// These Guids are the keys callers pass to Text. A changed value no longer matches any
        /// branch and returns an empty caption.
        /// </summary>
        public static readonly Guid DescriptionId = new Guid("c1c0350b-123e-4d84-ac4f-dd0f93807274");
        public static readonly Guid PowerId = new Guid("8534e415-b5bc-413c-b9d8-5ebf82d08158");
        /// <summary>
        /// Fuel consumption, mixing chamber and exhaust pipe are each split into two ids that hold
        /// the two halves of one caption, e.g. "Fuel" + "consumption:".
        /// </summary>
        public static readonly Guid FuelConsumption1Id = new Guid("19c459a6-a058-462c-8889-5afa4811075f");
        public static readonly Guid FuelConsumption2Id = new Guid("342ce322-c4e1-4b5c-a642-2e8ec1469213");
        /// <summary>
        /// The English and Russian captions for this key have no trailing colon, unlike most field
        /// labels here. Any form that places it must add its own separator.
        /// </summary>
        public static readonly Guid DutyCycleId = new Guid("38019685-4b03-4576-8892-d5cf303451ee");
        public static readonly Guid TotalId = new Guid("9268e9ae-5d11-4fa2-857f-20a8621f4739");
        public static readonly Guid InsideSectionId = new Guid("9c3296df-2877-4ecd-8d00-db493e9d10bd");
        public static readonly Guid ExhaustFumesDefinitionTypeId = new Guid("9e857b4a-4669-4915-a77d-548dc0c1cc79");
        /// <summary>
        /// The Russian for this and ByDesignId is in the genitive case so that it completes
        /// "Выхлопные газы заданы на основе:", so it does not read as a standalone label.
        /// </summary>
        public static readonly Guid ByMeasurementId = new Guid("1ba79189-e649-4fb5-b4ef-6d92055f2f33");
        public static readonly Guid ByDesignId = new Guid("3a1865d6-a9e4-46a4-a2e3-48a82f6ec67e");
        /// <summary>
        /// The captions for this key and the next three (TotalVolumeOfCylindersId,
        /// CrankshaftRotationSpeedId, EjectorScrubberId) also have no colon. CrossSectionalAreaId
        /// has none either.
        /// </summary>
        public static readonly Guid ExhaustSpecificEmissionId = new Guid("c7d2a41b-2273-4509-9da0-f88995a68ff8");
        public static readonly Guid TotalVolumeOfCylindersId = new Guid("7fc5c0a8-6c08-41b3-99a1-d6c1f3118eef");
        public static readonly Guid CrankshaftRotationSpeedId = new Guid("6ab881d9-13e1-4554-8e51-30ad5451d529");
        public static readonly Guid EjectorScrubberId = new Guid("f25cd2a2-a20b-4e17-a16c-aa720da78f2d");
        public static readonly Guid CrossSectionalAreaId = new Guid("26c4aeae-4eb9-48eb-834f-6ac1a87639e6");
        /// <summary>
        /// As with fuel consumption, only the second half of each pair carries the colon. For
        /// example, "Mixing" and "chamber:" joined with a space read "Mixing chamber:", and
        /// "Камера" and "смешения:" read "Камера смешения:".
        /// </summary>
        public static readonly Guid MixingChamber1Id = new Guid("c9444d57-4cc1-40d2-9f12-f7e917f6afba");
        public static readonly Guid MixingChamber2Id = new Guid("0109be92-4dc0-4b73-8a60-410d3a6f29cc");
        public static readonly Guid ExhaustPipe1Id = new Guid("cf60aa61-6986-4806-98b7-1b48c001d281");
        public static readonly Guid ExhaustPipe2Id = new Guid("9af8dede-6aad-4ef7-bf17-698b5267230c");
        public static readonly Guid ConcentrationInExhaustId = new Guid("eb5b929a-7292-459c-82f8-6f36671d409f");
        public static readonly Guid InitialO2CId = new Guid("16bd3c93-23df-4bff-83fe-68ed8954d186");
        public static readonly Guid SelectModelId = new Guid("32f44d8f-9c37-49f5-865b-dd6abed4b196");

        /// <summary>
        /// This must list every id that Text answers. An id added to Text but not yielded here is
        /// left out of whatever enumerates this module.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // Because the getter uses yield return, it is a lazy iterator. Each new enumeration
            // starts again and yields the 22 keys in declaration order, each exactly once. Nothing
            // is cached, so every caller sees the same sequence.
            get
            {
                yield return DescriptionId;
                yield return PowerId;
                yield return FuelConsumption1Id;
                yield return FuelConsumption2Id;
                yield return DutyCycleId;
                yield return TotalId;
                yield return InsideSectionId;
                yield return ExhaustFumesDefinitionTypeId;
                yield return ByMeasurementId;
                yield return ByDesignId;
                yield return ExhaustSpecificEmissionId;
                yield return TotalVolumeOfCylindersId;
                yield return CrankshaftRotationSpeedId;
                yield return EjectorScrubberId;
                yield return CrossSectionalAreaId;
                yield return MixingChamber1Id;
                yield return MixingChamber2Id;
                yield return ExhaustPipe1Id;
                yield return ExhaustPipe2Id;
                yield return ConcentrationInExhaustId;
                yield return InitialO2CId;
                yield return SelectModelId;
            }
        }

        /// <summary>
        /// Returns the caption for one key in the chosen language. Guid equality compares values,
        /// so any Guid with the same value as a field matches, not only the field itself. The keys
        /// are all distinct, so at most one branch can match. Every branch returns a string
        /// literal, so the result is never null. For example, Text(PowerId,
        /// EnglishUILanguage.IdValue) returns "Power:", and the same key with any other language id
        /// returns "Мощность:".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English, including an unknown id, falls through to Russian.
            bool isLatinLanguage = (languageId == EnglishUILanguage.IdValue);

            // The branches test keys one after another. A key near the end, such as SelectModelId,
            // is compared against every earlier key before it matches. Reordering the branches
            // changes only that cost, not the result.
            if (textId == DescriptionId)
            {
                return (isLatinLanguage ? "Description:" : "Описание:");
            }
            else if (textId == PowerId)
            {
                return (isLatinLanguage ? "Power:" : "Мощность:");
            }
            else if (textId == FuelConsumption1Id)
            {
                // Neither half of a split caption holds a space at its edge. Whatever joins the
                // two halves must insert the gap, or the form shows "Fuelconsumption:".
                return (isLatinLanguage ? "Fuel" : "Расход");
            }
            else if (textId == FuelConsumption2Id)
            {
                return (isLatinLanguage ? "consumption:" : "топлива:");
            }
            else if (textId == DutyCycleId)
            {
                return (isLatinLanguage ? "Duration of duty cycle" : "Продожительность цикла работы");
            }
            else if (textId == TotalId)
            {
                return (isLatinLanguage ? "Total:" : "Полная:");
            }
            else if (textId == InsideSectionId)
            {
                return (isLatinLanguage ? "Inside section:" : "Внутри участка:");
            }
            else if (textId == ExhaustFumesDefinitionTypeId)
            {
                // This caption ends with a colon and heads the choice between the two captions
                // that follow. Those two have no colon and read as completions of this line.
                return (isLatinLanguage ? "Exhaust fumes are defined:" : "Выхлопные газы заданы на основе:");
            }
            else if (textId == ByMeasurementId)
            {
                return (isLatinLanguage ? "By measurement" : "Замеров");
            }
            else if (textId == ByDesignId)
            {
                return (isLatinLanguage ? "By design" : "Проектных данных");
            }
            else if (textId == ExhaustSpecificEmissionId)
            {
                return (isLatinLanguage ? "Exhaust specific emission" : "Удельное количество выхлопов");
            }
            else if (textId == TotalVolumeOfCylindersId)
            {
                return (isLatinLanguage ? "Total volume of cylinders" : "Суммарный рабочий объем цилиндров");
            }
            else if (textId == CrankshaftRotationSpeedId)
            {
                return (isLatinLanguage ? "Crankshaft rotation speed" : "Скорость вращения коленчатого вала");
            }
            else if (textId == EjectorScrubberId)
            {
                return (isLatinLanguage ? "Ejector scrubber" : "Эжекторный газоочиститель");
            }
            else if (textId == CrossSectionalAreaId)
            {
                return (isLatinLanguage ? "Cross-sectional area" : "Площадь поперечного сечения");
            }
            else if (textId == MixingChamber1Id)
            {
                return (isLatinLanguage ? "Mixing" : "Камера");
            }
            else if (textId == MixingChamber2Id)
            {
                return (isLatinLanguage ? "chamber:" : "смешения:");
            }
            else if (textId == ExhaustPipe1Id)
            {
                return (isLatinLanguage ? "Exhaust" : "Выхлопная");
            }
            else if (textId == ExhaustPipe2Id)
            {
                return (isLatinLanguage ? "pipe:" : "труба:");
            }
            else if (textId == ConcentrationInExhaustId)
            {
                return (isLatinLanguage ? "Concentration in the exhaust" : "Концентрация на выхлопе");
            }
            else if (textId == InitialO2CId)
            {
                return (isLatinLanguage ? "Initial O2:" : "Начальный O2:");
            }
            else if (textId == SelectModelId)
            {
                // The caption reads "Select Equipment" or "Выбрать оборудование" and has no colon.
                // It is also the only English caption here in title case.
                return (isLatinLanguage ? "Select Equipment" : "Выбрать оборудование");
            }
            else
            {
                // A key outside the 22 listed in TextIds gets an empty string in every language.
                // The caller receives a blank caption instead of an exception, so a key missing
                // from this chain shows up only as blank text on the form.
                return "";
            }
        }
    }
}
