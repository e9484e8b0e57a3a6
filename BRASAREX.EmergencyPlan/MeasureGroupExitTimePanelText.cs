/*
 * Supplies the English and Russian captions for the group exit-time panel, each keyed by a fixed
 * Guid. TextIds lists every key this module answers for, and Text resolves one key for one
 * language. The English language Guid selects the English string, and any other language Guid
 * selects the Russian one. The Guid fields are public, so other code can ask for a caption by the
 * same key that TextIds reports. A key that Text does not handle yields an empty string, not an
 * error.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common ;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Implements IUITextModule with a fixed table of 26 keys. Adding a caption takes three steps:
    /// a new Guid field, a yield in TextIds and a branch in Text. If TextIds lacks the key, the
    /// module does not list it; if Text lacks the branch, the key resolves to an empty string.
    /// </summary>
    internal class MeasureGroupExitTimePanelText : IUITextModule
    {
        /// <summary>
        /// The heading text ends with a colon, unlike the four operation names that follow it,
        /// which are bare option labels.
        /// </summary>
        public static readonly Guid OperationTypeId = new Guid("9d9b02e6-56c5-4d19-9fec-28bc8d850574") ;
        public static readonly Guid OperTypeIntelligenceId = new Guid("fb331a29-5786-445f-8b01-add147ddeb6e") ;
        public static readonly Guid OperTypeTransportationId = new Guid("d495ad39-c165-457b-9e27-5a187cdc56bc") ;

        public static readonly Guid EliminationOfAnAccidentId = new Guid("3183b401-f920-4a64-b486-c009797b6737") ;
        public static readonly Guid FromExploringToTransportationId = new Guid("e8a43ba6-874b-40ae-a216-a90c57209712") ;

        /// <summary>
        /// Heading for the three visibility ranges below it, given in metres: under 5, 5 to 10, and
        /// over 10.
        /// </summary>
        public static readonly Guid SightDistanceId = new Guid("ff6878af-edd9-4358-8a67-3a0a5be5104d") ;
        public static readonly Guid VisibilityLowId = new Guid("7711ef01-6c4c-4693-aaaf-cddf2a03e509") ;
        public static readonly Guid VisibilityMiddleId = new Guid("57191a4d-6a4f-444a-ae19-ec1b9d797751") ;
        public static readonly Guid VisibilityHighId = new Guid("b019b862-95b5-4d62-9084-bfb4f7521ea2") ;

        public static readonly Guid CalculatingId = new Guid("f91f7c58-b829-4356-a33d-b92a637dac50") ;
        public static readonly Guid AssistanceToVictimsId = new Guid("4773911d-eb9e-4a9b-989c-c0c172f1784d") ;
        /// <summary>
        /// Has its own key even though its text matches UseRespiratorDurationTimeId, so each of the
        /// two "Time:" labels is looked up on its own.
        /// </summary>
        public static readonly Guid AssistanceToVictimsTimeId = new Guid("2cdf8a56-1f09-4bdb-9b30-9172e28b12ce") ;
        /// <summary>
        /// These unit captions carry a trailing dot. UpdateCalculationResult in
        /// MeasureGroupExitTimePanelVM builds result strings with its own unit words, which have no
        /// dot, and does not read these keys.
        /// </summary>
        public static readonly Guid MinutesUnitId = new Guid("996c69b3-da96-41a6-b6e3-c01f3d51bde7") ;
        public static readonly Guid LiterUnitId = new Guid("d1c9a261-008d-45f5-a128-fcfacfc529e1") ;
        public static readonly Guid UseInterpolationInCalculationId = new Guid("9a4a62bd-f985-4968-b84e-61698af54c16") ;
        public static readonly Guid CalculateOxygenFlowId = new Guid("ef1b7fce-7291-47d2-9a5b-f96bce8cd490") ;
        public static readonly Guid CalculateOxygenFlowVolumeId = new Guid("1049107f-9a0d-4da7-a3cd-cec9da727b0e") ;
        public static readonly Guid UseAirTemperatureId = new Guid("e60bae23-7d26-4b18-b7dd-da26d5821613") ;

        public static readonly Guid UseRespiratorDurationId = new Guid("333d2d29-8c46-4854-9ff2-760f3c891eec") ;
        public static readonly Guid UseRespiratorDurationTimeId = new Guid("bfab056c-cb13-4ebb-82b7-e96c07c63510") ;

        public static readonly Guid TemperatureInfluenceZoneId = new Guid("af983e1b-c1bc-48fa-a312-ad580c5ab65f") ;
        public static readonly Guid RespiratorDurationId = new Guid("75f41fe7-b5a6-47f8-8252-52dc8eece7ec") ;
        public static readonly Guid OxygenFlowId = new Guid("ea41c605-bf87-488d-91a4-0d9efd4740af") ;
        public static readonly Guid ExitTimeId = new Guid("a816202a-b063-4950-9c25-047f9b74a07c") ;

        /// <summary>
        /// Captions for the graph and Excel export actions, which MeasureGroupExitTimePanelVM
        /// raises as shell events.
        /// </summary>
        public static readonly Guid ShowGraphId = new Guid("8fb4a467-de11-470d-a8a7-564fc693d1a2");
        public static readonly Guid ExportToExcelId = new Guid("a91c863c-98e7-4eb2-8883-9b33d0918a3e");

        /// <summary>
        /// Yields the keys in declaration order. The iterator is lazy, so each enumeration starts
        /// again from the first key with a fresh enumerator.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return OperationTypeId;
                yield return OperTypeIntelligenceId;
                yield return OperTypeTransportationId;
                yield return EliminationOfAnAccidentId;
                yield return FromExploringToTransportationId;
                yield return SightDistanceId;
                yield return VisibilityLowId;
                yield return VisibilityMiddleId;
                yield return VisibilityHighId;
                yield return CalculatingId;
                yield return AssistanceToVictimsId;
                yield return AssistanceToVictimsTimeId;
                yield return MinutesUnitId;
                yield return LiterUnitId;
                yield return UseInterpolationInCalculationId;
                yield return CalculateOxygenFlowId;
                yield return CalculateOxygenFlowVolumeId;
                yield return UseAirTemperatureId;
                yield return UseRespiratorDurationId;
                yield return UseRespiratorDurationTimeId;
                yield return TemperatureInfluenceZoneId;
                yield return RespiratorDurationId;
                yield return OxygenFlowId;
                yield return ExitTimeId;
                yield return ShowGraphId;
                yield return ExportToExcelId;
            }
        }

        /// <summary>
        /// Compares textId with each key in turn and returns at the first match, so lookup cost
        /// grows with the key's position. Example: Text(ExitTimeId, EnglishUILanguage.IdValue)
        /// gives "Exit time:", and the same key with any other language Guid gives the Russian
        /// text.
        /// </summary>
        public string Text ( Guid textId, Guid languageId )
        {
            // Only the English language Guid is tested, so every other language Guid, including an
            // unknown one, falls back to Russian.
            bool isEn = languageId == EnglishUILanguage.IdValue ;

            if ( textId == OperationTypeId ) return isEn ? "Operation type:" : "Тип операции:";

            if ( textId == OperTypeIntelligenceId ) return isEn ? "Intelligence" : "Разведка";
            if ( textId == OperTypeTransportationId ) return isEn ? "Transportation of the victim" : "Транспортировка пострадавшего";
            if ( textId == EliminationOfAnAccidentId ) return isEn ? "Elimination of an accident" : "Ликвидация аварии";
            if ( textId == FromExploringToTransportationId ) return isEn ? "From exploring to transportation" : "Разведка туда, транспортировка обратно";

            if ( textId == SightDistanceId ) return isEn ? "Visibility, m.:" : "Видимость, м.:" ;
            if ( textId == VisibilityLowId ) return isEn ? "Less than 5" : "Менее 5";
            if ( textId == VisibilityMiddleId ) return isEn ? "From 5 to 10" : "От 5 до 10";
            if ( textId == VisibilityHighId ) return isEn ? "More than 10" : "Более 10";

            if ( textId == CalculatingId ) return isEn ? "Calculating:" : "Расчет:";
            if ( textId == AssistanceToVictimsId ) return isEn ? "Assistance to victims" : "Оказание помощи пострадавшим";
            if ( textId == AssistanceToVictimsTimeId ) return isEn ? "Time:" : "Время:";
            if ( textId == MinutesUnitId ) return isEn ? "min." : "мин.";
            if ( textId == LiterUnitId ) return isEn ? "l." : "л.";
            if ( textId == UseInterpolationInCalculationId ) return isEn ? "Use interpolation in calculation" : "Использовать интерполяцию в расчете";
            if ( textId == CalculateOxygenFlowId ) return isEn ? "Calculate oxygen flow" : "Учитывать затраты кислорода";
            if ( textId == CalculateOxygenFlowVolumeId ) return isEn ? "Volume:" : "Объем:";
            if ( textId == UseAirTemperatureId ) return isEn ? "Use air temperature" : "Учитывать температуру воздуха";

            if ( textId == UseRespiratorDurationId ) return isEn ? "Use respirator duration" : "Учитывать время действия изолирующего дыхательного аппарата";
            if ( textId == UseRespiratorDurationTimeId ) return isEn ? "Time:" : "Время:";

            if ( textId == TemperatureInfluenceZoneId ) return isEn ? "Temperature influence zone:" : "Зона влияния температуры:" ;
            if ( textId == RespiratorDurationId ) return isEn ? "Respirator duration:" : "Действие изолирующего дыхательного аппарата:" ;
            if ( textId == OxygenFlowId ) return isEn ? "Oxygen flow:" : "Затраты кислорода:";
            if ( textId == ExitTimeId ) return isEn ? "Exit time:" : "Время хода:" ;

            if ( textId == ShowGraphId ) return isEn ? "Show graph" : "Показать график";
            if ( textId == ExportToExcelId ) return isEn ? "Export to Excel" : "Экспорт в Excel";

            // Unknown keys return an empty string, never null, so callers can show the result
            // without a null check.
            return "" ;
        }
    }
}
