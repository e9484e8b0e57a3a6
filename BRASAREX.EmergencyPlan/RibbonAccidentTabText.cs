/*
 * Supplies bilingual display strings for the accident ribbon tab: each public static Guid names
 * one string, TextIds enumerates all of them, and Text maps an id plus a UI language id to English
 * or Russian wording. A string's identity is its Guid, not its position in either member. Adding a
 * string means declaring a Guid, yielding it from TextIds and adding a matching branch in Text;
 * without the branch Text returns an empty string for it.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Holds no state beyond the static ids, so every instance gives the same answers for the same
    /// arguments.
    /// </summary>
    internal class RibbonAccidentTabText : IUITextModule
    {
        /// <summary>
        /// Captions with no paired tooltip id, like CalculationId, ResultsId, RoutesOfMovementId,
        /// EditParametersId and SaveToSchemeId below.
        /// </summary>
        public static readonly Guid AccidentId = new Guid("9ebfc747-a211-4730-8f65-c6e060b69a27");
        public static readonly Guid EmergencyResponsePlanId = new Guid("c82376f8-7f63-4900-896e-fb79ab48abd3");

        // Calculation
        public static readonly Guid CalculationId = new Guid("c5383de2-5d2b-4eff-9d3f-1552db51a12e");
        public static readonly Guid ResultsId = new Guid("6d3fc634-6628-4ba2-8926-2c1e6babdc60");
        /// <summary>
        /// Each id ending in TooltipId holds the longer hover text for the caption id declared
        /// directly before it, such as this caption and the tooltip on the next line.
        /// </summary>
        public static readonly Guid GasDistributionCalculationId = new Guid("ad5c5bdd-b69d-4e1c-8005-760df763c967");
        public static readonly Guid GasDistributionCalculationTooltipId = new Guid("64e33a67-41bc-45d5-a683-d592a70e8115");
        public static readonly Guid RoutesOfMovementId = new Guid("9d069baf-5382-478e-ae03-99e9837e8607");
        public static readonly Guid ImpactWaveId = new Guid("61b2a2c6-67c2-4ba7-b41a-92544332fdba");
        public static readonly Guid ImpactWaveTooltipId = new Guid("166390fa-f630-46da-98fa-f0a4e3d21481");
        public static readonly Guid PositionRedactorId = new Guid("f32e303d-d8a3-4bd5-8746-661d69c25869");
        public static readonly Guid PositionRedactorTooltipId = new Guid("e90f3b3c-d07c-437c-99d4-1dcf11f3c430");
        public static readonly Guid ExplosionSimulationId = new Guid("76aaef30-2ac8-4496-a891-56fdbe62559a");
        public static readonly Guid ExplosionSimulationTooltipId = new Guid("009b8fb5-508c-41e7-8f96-cf1abdd287a3");
        public static readonly Guid MeasureExitTimeId = new Guid("8462944c-6e5e-437f-acfa-88d8a55fb8ed");
        public static readonly Guid MeasureExitTimeTooltipId = new Guid("2db1ec3f-6d35-4e1b-8e82-b152b0143e81");
        public static readonly Guid EditParametersId = new Guid("b96e1e58-1a6f-4839-bc25-d46ec5d5f48f");
        /// <summary>
        /// Declared after EditParametersId but yielded before it in TextIds; declaration order
        /// carries no meaning for lookup.
        /// </summary>
        public static readonly Guid MeasureRescueGroupExitTimeId = new Guid("4dc48ceb-56c6-46f5-ace8-4c60674030fc");
        public static readonly Guid MeasureRescueGroupExitTimeTooltipId = new Guid("d78c5984-241c-4907-8679-515c568f351b");
        public static readonly Guid StabilityCalculationId = new Guid("62a39e1e-ad98-4b28-92fb-6a903c9f39a8");
        public static readonly Guid StabilityCalculationTooltipId = new Guid("fdeaae7b-fe9d-48b4-96a7-0a2d238c4c7c");
        public static readonly Guid FireResistanceAnalysisId = new Guid("aeb79d82-fe83-49cb-a010-cf7905cbfc6b");
        public static readonly Guid FireResistanceAnalysisTooltipId = new Guid("2af62254-1462-4e11-9363-ec6493319105");
        public static readonly Guid ExportEmergencyResponsePlanId = new Guid("41619510-128e-4439-8c1d-aac9b289cf96");
        public static readonly Guid ExportEmergencyResponsePlanTooltipId = new Guid("1950eaa9-c5cb-468d-b172-9bc7605aa8fb");
        public static readonly Guid DisplaySmokeId = new Guid("623a2912-2272-45b9-80de-4cd33e264f1f");
        public static readonly Guid DisplaySmokeTooltipId = new Guid("715ca477-b278-49c9-9bd7-91388d5808eb");
        /// <summary>
        /// Last declared id; any id added after it needs a matching yield in TextIds and a branch
        /// in Text.
        /// </summary>
        public static readonly Guid SaveToSchemeId = new Guid("dd090e27-b2d0-410a-8168-345263829d44");

        /// <summary>
        /// Iterator that re-yields all 27 ids on each enumeration, in an order that differs from
        /// declaration (the ImpactWave pair comes before CalculationId). Each declared id appears
        /// exactly once and has a branch in Text, so looking up every yielded id gives a non-empty
        /// string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AccidentId;
                yield return EmergencyResponsePlanId;
                yield return ImpactWaveId;
                yield return ImpactWaveTooltipId;
                yield return CalculationId;
                yield return ResultsId;
                yield return GasDistributionCalculationId;
                yield return GasDistributionCalculationTooltipId;
                yield return RoutesOfMovementId;
                yield return PositionRedactorId;
                yield return PositionRedactorTooltipId;
                yield return ExplosionSimulationId;
                yield return ExplosionSimulationTooltipId;
                yield return MeasureExitTimeId;
                yield return MeasureExitTimeTooltipId;
                yield return MeasureRescueGroupExitTimeId;
                yield return MeasureRescueGroupExitTimeTooltipId;
                yield return EditParametersId;
                yield return StabilityCalculationId;
                yield return StabilityCalculationTooltipId;
                yield return FireResistanceAnalysisId;
                yield return FireResistanceAnalysisTooltipId;
                yield return ExportEmergencyResponsePlanId;
                yield return ExportEmergencyResponsePlanTooltipId;
                yield return DisplaySmokeId;
                yield return DisplaySmokeTooltipId;
                yield return SaveToSchemeId;
            }
        }

        /// <summary>
        /// Compares textId against each id in turn and returns at the first match; the ids are
        /// distinct, so branch order does not change the result. An id not declared here falls
        /// through to string.Empty rather than throwing.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other language id yields the
            // Russian text.
            var isEng = languageId == EnglishUILanguage.IdValue;

            // Every branch has the same shape: one id, an English literal and a Russian literal
            // picked by isEng.
            if (textId == AccidentId)
                return isEng ? "Accident" : "Аварии";

            if (textId == EmergencyResponsePlanId)
                return isEng ? "Emergency response plan" : "План ликвидации аварий";

            if (textId == CalculationId)
                return isEng ? "Calculation" : "Расчет";

            if (textId == ResultsId)
                return isEng ? "Results" : "Результаты";

            if (textId == GasDistributionCalculationId)
                return isEng ? "Gas distribution" : "Распределение газа";

            if (textId == GasDistributionCalculationTooltipId)
                return isEng ? "Calculation of the distribution of released gases based on model air quantities." : "Расчет распределения выделяющихся газов на основании модельных расходов воздуха.";

            if (textId == RoutesOfMovementId)
                return isEng ? "Routes of movement" : "Пути движения";

            // For example, Text(ImpactWaveId, EnglishUILanguage.IdValue) returns "Impact wave",
            // while the same id with any other language id returns "Ударная волна".
            if (textId == ImpactWaveId)
                return isEng ? "Impact wave" : "Ударная волна";

            if (textId == ImpactWaveTooltipId)
                return isEng ? "Creates a impact wave chart along a selected schema path." : "Создать график ударной волны вдоль выбранного пути на схеме.";

            if (textId == PositionRedactorId)
                return isEng ? "Position redactor" : "Редактор позиций";

            if (textId == PositionRedactorTooltipId)
                return isEng ? "Editing position settings for an emergency response plan." : "Редактирование настроек позиций для плана ликвидации аварий.";

            if (textId == ExplosionSimulationId)
                return isEng ? "Explosion simulation" : "Моделирование взрыва";

            if (textId == ExplosionSimulationTooltipId)
                return isEng ? "Simulation explosion distribution depending on the set power." : "Моделирование зоны поражения при взрыве в зависимости от заданной энергии.";

            if (textId == MeasureExitTimeId)
                return isEng ? "Calculate the time of the miner" : "Вычислить время хода горнорабочего";

            if (textId == MeasureExitTimeTooltipId)
                return isEng ? "Calculates exit time for workers wearing self-rescuers along a selected schema path." : "Измерение времени хода в самоспасателях вдоль выбранного пути на схеме.";

            if (textId == MeasureRescueGroupExitTimeId)
                return isEng ? "Calculate the time of the rescue group" : "Вычислить время хода горноспасателей";

            if (textId == MeasureRescueGroupExitTimeTooltipId)
                return isEng ? "Calculates exit time for rescue group along a selected schema path." : "Измерение времени хода горноспасателей вдоль выбранного пути на схеме.";

            if (textId == EditParametersId)
                return isEng ? "Edit Parameters" : "Настроить параметры";

            if (textId == StabilityCalculationId)
                return isEng ? "Fire airflow stability" : "Устойчивость при пожаре";

            if (textId == StabilityCalculationTooltipId)
                return isEng ? "Calculate the stability of air flows, based on the fires established in the model, by the factor of thermal eruption." : "Рассчитать устойчивость воздушных потоков, исходя из установленных в модели пожаров, по фактору тепловой депрессии.";

            if (textId == FireResistanceAnalysisId)
                return isEng ? "Fire resistance analysis" : "Анализ устойчивости при пожаре";

            // Longest tooltip; it only describes the angle range, and nothing in this class reads
            // the angle setting it mentions.
            if (textId == FireResistanceAnalysisTooltipId)
                return isEng ? "Functionality for searching for inclined ribs that are dangerous for overturning an air jet in case of fire, as well as calculating the necessary thermal eruption to change the direction of air movement. The calculation takes inclined ribs from the angle specified in the settings to 90 degrees with an descending stream of air." : "Функционал по поиску наклонных выработок, опасных по опрокидыванию воздушной струи при пожаре, а также вычисление необходимой тепловой депрессии для изменения направления движения воздуха. В расчете берутся наклонные выработки от угла, указанного в настройках, до 90 градусов с нисходящей струёй воздуха. ";
            
            if (textId == ExportEmergencyResponsePlanId)
                return isEng ? "Export BRASAREX" : "Экспорт ПЛА";

            if (textId == ExportEmergencyResponsePlanTooltipId)
                return isEng ? "Saving operational information on each item in a common document" : "Сохранение оперативной информации по каждой позиции в общем документе";

            if (textId == DisplaySmokeId)
                return isEng ? "Display Smoke" : "Показать задымление";

            if (textId == DisplaySmokeTooltipId)
                return isEng ? "Calculate the spread of smoke through the ventilation network in dynamics, based on the current quantities in the ribs." : "Рассчитать распространение задымления по вентиляционной сети в динамике, исходя из текущих расходов в выработках.";

            if (textId == SaveToSchemeId)
                return isEng ? "Save results to scheme" : "Сохранить результаты в схему";
            
            // Fallback for any id not matched above, including ids belonging to other text
            // modules, so an empty result means the id is not known here.
            return string.Empty;
        }
    }
}
