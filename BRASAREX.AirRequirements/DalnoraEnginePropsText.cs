/*
 * Supplies the fixed English and Russian label strings for a set of engine-property UI texts,
 * keyed by Guid. TextIds lists every key the module can answer, and Text maps a key plus a
 * language id to one string. Nothing is stored between calls, so the two members can be used in
 * any order and from any caller.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Implements IUITextModule by pairing one Guid constant per label with a matching branch in
    /// Text; the enumeration and the lookup must be kept in step by hand.
    /// </summary>
    internal class DalnoraEnginePropsText : IUITextModule
    {
        /// <summary>
        /// Each id is parsed from a fixed literal, so a label's key is identical on every run. The
        /// ids must stay distinct, because Text returns on the first equal id it meets.
        /// </summary>
        public static readonly Guid DescriptionId = new Guid("7aab6e10-72e5-45ee-bdfc-0a07392c1557");
        public static readonly Guid PowerId = new Guid("856b1c0d-eb1e-4961-9c95-e8aea3a6d977");
        /// <summary>
        /// FuelConsumption1Id and FuelConsumption2Id hold the two halves of one phrase, each
        /// returned on its own; MixingChamber and ExhaustPipe ids follow the same pattern.
        /// </summary>
        public static readonly Guid FuelConsumption1Id = new Guid("c7c69ff8-4019-4029-ab62-e899efbe4890");
        public static readonly Guid FuelConsumption2Id = new Guid("9f9ae853-d3c0-49c0-94e5-9c646e83515c");
        public static readonly Guid DutyCycleId = new Guid("871dccff-6fb2-40b1-9fec-bc3bc8e9e4a9");
        public static readonly Guid TotalId = new Guid("4571ad52-b3c1-447b-9f97-620d5af430cf");
        public static readonly Guid InsideSectionId = new Guid("f7510c55-e3fe-40e0-a80a-4a2b56c098c6");
        public static readonly Guid ExhaustFumesDefinitionTypeId = new Guid("dba47d73-c590-4dd2-93ae-11242b2d7513");
        public static readonly Guid ByMeasurementId = new Guid("bf55787a-2efa-4c38-a30d-658d5612d838");
        public static readonly Guid ByDesignId = new Guid("a8ac5739-ef73-4573-97c0-5060d0a924fb");
        public static readonly Guid ExhaustSpecificEmissionId = new Guid("721cab0c-72c0-4189-807a-975511d4836d");
        public static readonly Guid TotalVolumeOfCylindersId = new Guid("9546bab2-1463-4b01-923e-f20a1fdd6479");
        public static readonly Guid CrankshaftRotationSpeedId = new Guid("fcb198b1-8296-4a7f-97eb-a414a529174d");
        public static readonly Guid EjectorScrubberId = new Guid("6e625dc1-c391-4b5d-bfd0-ce966f3aa699");
        public static readonly Guid CrossSectionalAreaId = new Guid("e5926d50-d4a4-46e2-a7d6-a9e72d33ba90");
        public static readonly Guid MixingChamber1Id = new Guid("30293f4d-e195-42cb-8c70-a88b8e2ace4e");
        public static readonly Guid MixingChamber2Id = new Guid("1fd1ea2b-5f02-4817-afea-d2ba2428fd1f");
        public static readonly Guid ExhaustPipe1Id = new Guid("4240ab8d-66a6-4548-974e-421e1aae8583");
        public static readonly Guid ExhaustPipe2Id = new Guid("ee642ee2-bfc0-4698-9037-07f6075fe1ea");
        public static readonly Guid ConcentrationInExhaustId = new Guid("1a24c26d-56f3-4504-b24d-65c184ea7b98");
        public static readonly Guid InitialO2CId = new Guid("87eb8ada-eb33-4f7d-9bc2-8be2d99623da");
        public static readonly Guid SelectModelId = new Guid("05b8a488-37c5-4414-82cf-0a9c2d9c02d6");

        /// <summary>
        /// Lazily yields all 22 ids in declaration order, restarting on each enumeration. A new
        /// label needs its id added here and a branch added in Text, or one side will not know
        /// about it.
        /// </summary>
        public IEnumerable<Guid> TextIds {
            get {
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

        public string Text(Guid textId, Guid languageId)
        {
            // Only an exact match with EnglishUILanguage.IdValue selects English. Any other
            // language id, including Guid.Empty or an unknown language, falls through to the
            // Russian text.
            var en = languageId == EnglishUILanguage.IdValue;

            // Every branch compares against a distinct constant and returns at once, so the order
            // of the tests does not change any result.
            if (textId == DescriptionId)
                return en ? "Description:" : "Описание:";
            if (textId == PowerId)
                return en ? "Power:" : "Мощность:";
            // For the split phrase, asking for FuelConsumption1Id then FuelConsumption2Id with the
            // English id gives "Fuel" and "consumption:". With any other language id the same two
            // calls give "Расход" and "топлива:".
            if (textId == FuelConsumption1Id)
                return en ? "Fuel" : "Расход";
            if (textId == FuelConsumption2Id)
                return en ? "consumption:" : "топлива:";
            if (textId == DutyCycleId)
                return en ? "Duration of duty cycle" : "Продожительность цикла работы";
            if (textId == TotalId)
                return en ? "Total:" : "Полная:";
            if (textId == InsideSectionId)
                return en ? "Inside section:" : "Внутри участка:";
            if (textId == ExhaustFumesDefinitionTypeId)
                return en ? "Exhaust fumes are defined:" : "Выхлопные газы заданы на основе:";
            if (textId == ByMeasurementId)
                return en ? "By measurement" : "Замеров";
            if (textId == ByDesignId)
                return en ? "By design" : "Проектных данных";
            if (textId == ExhaustSpecificEmissionId)
                return en ? "Exhaust specific emission" : "Удельное количество выхлопов";
            if (textId == TotalVolumeOfCylindersId)
                return en ? "Total volume of cylinders" : "Суммарный рабочий объем цилиндров";
            if (textId == CrankshaftRotationSpeedId)
                return en ? "Crankshaft rotation speed" : "Скорость вращения коленчатого вала";
            if (textId == EjectorScrubberId)
                return en ? "Ejector scrubber" : "Эжекторный газоочиститель";
            if (textId == CrossSectionalAreaId)
                return en ? "Cross-sectional area" : "Площадь поперечного сечения";
            // Same split as the fuel label: "Mixing" plus "chamber:" in English, one word per id.
            if (textId == MixingChamber1Id)
                return en ? "Mixing" : "Камера";
            if (textId == MixingChamber2Id)
                return en ? "chamber:" : "смешения:";
            // "Exhaust" and "pipe:" come back as two separate strings, one for each id.
            if (textId == ExhaustPipe1Id)
                return en ? "Exhaust" : "Выхлопная";
            if (textId == ExhaustPipe2Id)
                return en ? "pipe:" : "труба:";
            if (textId == ConcentrationInExhaustId)
                return en ? "Concentration in the exhaust" : "Концентрация на выхлопе";
            // The trailing colon belongs to the label text itself, in both languages.
            if (textId == InitialO2CId)
                return en ? "Initial O2:" : "Начальный O2:";
            if (textId == SelectModelId)
                return en ? "Select Equipment" : "Выбрать оборудование";

            // An id not in the list returns an empty string rather than throwing, whatever the
            // language id is.
            return "";
        }
    }
}
