/*
 * Supplies the economic-costs ribbon tab's strings in English and Russian: a title, a calculation
 * caption, the cost-calculation command text and its tooltip. TextIds yields the four ids in a
 * fixed order, and Text compares the requested id with each one and returns the matching wording
 * for the language. Any id it does not know gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class RibbonEconomicCostsTabText:IUITextModule
    {
        /// <summary>
        /// Each id here is a stable key: it must appear both in TextIds and in a branch of Text, or
        /// lookups for it come back empty.
        /// </summary>
        public static readonly Guid TitleId = new Guid("f96cd3c5-294e-4000-8766-4ad168692e16");
        public static readonly Guid CalculationsId = new Guid("ce36e253-2d1f-4e8f-b107-346c5aba2349");
        public static readonly Guid CostCalculationId = new Guid("fb8f1a20-80d7-4668-9432-c7aa3ee2a737");
        public static readonly Guid CostCalculationTooltipId = new Guid("1e7ce216-4835-4994-872a-80d663d7870e");

        #region Implementation of IUITextProvider

        /// <summary>
        /// Every id listed must be handled in Text; any other id returns an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return CalculationsId;
                yield return CostCalculationId;
                yield return CostCalculationTooltipId;
            }
        }

        /// <summary>
        /// Example: CostCalculationId with the English language id returns "Cost calculation"; the
        /// same id with any other language id returns "Расчет затрат".
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only English gets English text; any other language falls back to Russian.
            var isEnglishLanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
                return isEnglishLanguage ? "Economic costs" : "Затраты";
            if (textId == CalculationsId)
                return isEnglishLanguage ? "Calculation" : "Расчет";
            if (textId == CostCalculationId)
                return isEnglishLanguage ? "Cost calculation" : "Расчет затрат";
            // The tooltip text is much longer than the other strings because it explains what the
            // cost-calculation command does.
            if (textId == CostCalculationTooltipId)
                return isEnglishLanguage
                    ? "Calculate the capital and operating costs of workings and objects based on the specified data in the handbooks."
                    : "Рассчитать капитальные и эксплуатационные затраты выработок и объектов на основе заданных данных в справочниках.";

            // Reached for every id not listed in TextIds.
            return "";
        }
        #endregion
    }
}
