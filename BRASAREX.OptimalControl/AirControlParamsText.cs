/*
 * Supplies the Russian and English labels and tooltips for the optimal-control settings dialog,
 * keyed by fixed GUIDs. They cover the iteration limit, the maximum regulator resistance and the
 * choice of where minimum flows are set. TextIds lists the seven keys, and Text returns the string
 * for a key, passing whether the requested language is English. Unknown keys resolve to an empty
 * string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace
// ReSharper disable CSharpWarnings::CS1591
namespace BRASAREX.OptimalControl
{
    internal class AirControlParamsText : IUITextModule
    {
        /// <summary>
        /// Must stay in step with the branches in Text; an id listed here without a branch resolves
        /// to an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IterationsCountId;
                yield return IterationsCountTooltipId;
                yield return MaxResistanceId;
                yield return MaxResistanceTooltipId;
                yield return MinQsId;
                yield return BulkheadsId;
                yield return MineSectionsId;
            }
        }

        /// <summary>
        /// Checks run top to bottom and the first matching id returns.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == IterationsCountId) return "Число итераций:".English("Iterations count:", isEnglish);
            // The Russian tooltip speaks of bulkheads and the English one of regulators, both
            // under the same key.
            if (textId == IterationsCountTooltipId) return "Максимальное число итераций при регулировке перемычек"
                .English("Max iteration count when adjusting the regulators", isEnglish);

            if (textId == MaxResistanceId) return "Макс. сопротивление:".English("Max resistance:", isEnglish);
            // The English tooltip is a shorter rendering than the Russian one, which also says the
            // limit applies during the search for optimal control.
            if (textId == MaxResistanceTooltipId) return "Данное значение задает максимальный предел установки аэродинамического сопротивления перемычки в процессе поиска оптимального управления."
                .English("Maximum resistance that can assigned to a regulator.", isEnglish);

            // Heading for the choice between the two minimum-flow sources that follow.
            if (textId == MinQsId) return "Минимальные расходы задаются на:".English("Min quantities are set on:", isEnglish);
            if (textId == BulkheadsId) return "Перемычках".English("Bulkheads", isEnglish);
            if (textId == MineSectionsId) return "Участках рудника".English("Mine sections", isEnglish);
            // Unknown ids resolve to an empty string.
            return "";
        }

        /// <summary>
        /// Callers look texts up by these values, so each must stay fixed and distinct from the
        /// others.
        /// </summary>
        public static readonly Guid IterationsCountId = new Guid("05EB6CA8-55A0-491A-AD3F-B2557F27DCEF");
        public static readonly Guid IterationsCountTooltipId = new Guid("46DD1A48-5066-4906-AEE1-A1C49230A8CB");
        public static readonly Guid MaxResistanceId = new Guid("D3C2A677-292C-4B87-9AC5-9B25498E605D");
        public static readonly Guid MaxResistanceTooltipId = new Guid("971B0451-9F81-4D11-AB1D-C420D03B9029");
        public static readonly Guid MinQsId = new Guid("D970BE34-7A04-49C3-A03A-398BC254EA92");
        public static readonly Guid BulkheadsId = new Guid("2CD3CBC4-75C3-48D7-9143-3B067D2F190A");
        public static readonly Guid MineSectionsId = new Guid("DBD88CFF-8C8F-4E7D-8310-C731DEA00B54");
    }
}
