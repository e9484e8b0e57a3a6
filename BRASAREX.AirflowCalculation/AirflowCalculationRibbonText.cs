/*
 * Supplies the English and Russian captions and tooltips of the airflow calculation ribbon, keyed
 * by fixed GUIDs. Callers learn which ids the module serves from TextIds, then ask Text for each
 * id in a given language. Most commands have a caption id and a matching tooltip id. The
 * calculation group caption and the parameters button have only a caption.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class AirflowCalculationRibbonText : IUITextModule
    {
        /// <summary>
        /// Identifiers are compared by value in Text. To be served, each one listed here needs a
        /// matching branch there and an entry in TextIds.
        /// </summary>
        public static readonly Guid CalculationId = new Guid("6b5a9dc4-6d39-464b-8df5-26164bc7c75b");
        public static readonly Guid SimulateAirflowId = new Guid("fd12f8d3-dea9-47ff-a594-4871b0352856");
        public static readonly Guid SimulateAirflowTooltipId = new Guid("5cf5dfd4-1dee-48d3-a3e5-ce01f8e3f9bd");
        public static readonly Guid EditParametersId = new Guid("2ccb61f4-2c94-4344-bd7e-65597210392d");
        public static readonly Guid SaveAsMeasuredQuantitiesId = new Guid("7d1e3d28-6223-4757-803d-c98c7d279fa6");
        public static readonly Guid SaveAsMeasuredQuantitiesTooltipId = new Guid("6e84ed1d-cac4-442b-afb9-a4db362d4b2f");
        public static readonly Guid SaveQuantitiesInStationsId = new Guid("d1710b2d-ac8c-45a1-b116-0186b63e64f7");
        public static readonly Guid SaveQuantitiesInStationsTooltipId = new Guid("a1b6ad30-035a-4fc6-9834-87da5e7d285d");
        public static readonly Guid EstimateDeviationsId = new Guid("aeac6080-42b8-4745-b7bf-1bffa24c14a5");
        public static readonly Guid EstimateDeviationsTooltipId = new Guid("14d5d83f-309a-4f0c-ac04-bc0b1664e243");
        public static readonly Guid FindRecirculationId = new Guid("49235975-46a5-4110-a439-799470e43cde");
        public static readonly Guid FindRecirculationTooltipId = new Guid("4af8e018-446d-4ba6-952e-20bb623da638");

        /// <summary>
        /// Lists all twelve ids in declaration order; the iterator runs afresh on each enumeration,
        /// so every caller gets the full list.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CalculationId;
                yield return SimulateAirflowId;
                yield return SimulateAirflowTooltipId;
                yield return EditParametersId;
                yield return SaveAsMeasuredQuantitiesId;
                yield return SaveAsMeasuredQuantitiesTooltipId;
                yield return SaveQuantitiesInStationsId;
                yield return SaveQuantitiesInStationsTooltipId;
                yield return EstimateDeviationsId;
                yield return EstimateDeviationsTooltipId;
                yield return FindRecirculationId;
                yield return FindRecirculationTooltipId;
            }
        }
        /// <summary>
        /// Chooses the language once, then tests the id against each constant in turn and returns
        /// the text of the first match.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other language id, including
            // unknown ones, gets the Russian text.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == CalculationId)
            {
                return isEnglish
                    ? "Calculation"
                    : "Расчет";
            }
            if (textId == SimulateAirflowId)
            {
                return isEnglish
                    ? "Simulate Airflow"
                    : "Моделирование проветривания";
            }
            if (textId == SimulateAirflowTooltipId)
            {
                return isEnglish
                    ? "Calculates the air quantities from the fans' pressures and the airways' resistances."
                    : "Рассчитать модельные расходы во всех выработках, исходя из аэродинамических сопротивлений выработок и указанных напоров вентиляторов.";
            }
            if (textId == EditParametersId)
            {
                return isEnglish
                    ? "Edit Parameters"
                    : "Настроить параметры";
            }
            // There are two different save actions. This one stores the calculated quantities as
            // the measured ones, while SaveQuantitiesInStations adds new measurements to the
            // stations.
            if (textId == SaveAsMeasuredQuantitiesId)
            {
                return isEnglish
                    ? "Save as Measured Quantities"
                    : "Сохранить модельные расходы в качестве фактических";
            }
            if (textId == SaveAsMeasuredQuantitiesTooltipId)
            {
                return isEnglish
                    ? "Saves the calculated air quantities as the measured ones. This action might be undone lately."
                    : "Сохранить текущие значения модельных расходов в выработках в качестве их фактических расходов.";
            }
            if (textId == SaveQuantitiesInStationsId)
            {
                return isEnglish
                    ? "Save quantities in stations"
                    : "Сохранить модельные расходы в замерные станции";
            }
            if (textId == SaveQuantitiesInStationsTooltipId)
            {
                return isEnglish
                    ? "Add new measurements obtained when calculating the air distribution to the stations."
                    : "Добавить новые замеры, полученные при расчете воздухораспределения, в замерные станции.";
            }
            // The Russian caption for this command speaks of stability rather than deviations;
            // both label the same command.
            if (textId == EstimateDeviationsId)
            {
                return isEnglish
                    ? "Estimate Deviations"
                    : "Оценка устойчивости";
            }
            // The English tooltip states the method: calculations are repeated with resistances
            // varied by ±33%, and the deviation is the largest quantity in the series divided by
            // the normal one. The Russian text gives the result in percent.
            if (textId == EstimateDeviationsTooltipId)
            {
                return isEnglish
                    ? "Estimates the deviations of the air quantities by running a series of calculations with slightly different airways' resistances (+/-33%). The deviation of the airway's airflow is calculated as the ratio of the maximum quantity achieved during the series of calculations to the normally computed quantity."
                    : "Оценить устойчивость модельного расхода в каждой выработке к небольшим изменениям аэродинамического сопротивления в разных участках рудника, которые могут закрасться в модель воздухораспределения вследствие разного рода погрешностей измерения. Результат отображается для каждой выработки в виде отклонения расхода, который равен отношению максимального отклонения расхода к самому модельному расходу, выраженному в процентах.";
            }
            if (textId == FindRecirculationId)
            {
                return isEnglish
                    ? "Check For Recirculation"
                    : "Проверка рециркуляции";
            }
            if (textId == FindRecirculationTooltipId)
            {
                return isEnglish
                    ? "Finds and highlights all pathways with recirculation on the schema."
                    : "Найти и подсветить все рециркуляционные контуры на схеме.";
            }

            // An id with no branch above yields an empty string rather than an exception, so it
            // shows up as blank text.
            return "";
        }
    }
}
