/*
 * Acts as a text module keyed by fixed Guids. TextIds lists the six ids in a fixed order, and Text
 * maps one id to its English or Russian wording, chosen by the language id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Supplies the cost window texts; any language other than English gets Russian.
    /// </summary>
    internal class EconomicCostsFormText : IUITextModule
    {
        #region Text Ids

        /// <summary>
        /// These Guids are the keys passed to Text; for example, EconomicCostsForm reads TitleId
        /// and the three cost column headers. Changing a value breaks any lookup that still uses
        /// the old one.
        /// </summary>
        public static readonly Guid TitleId = new Guid("2cd2eff5-9f70-4749-a05f-92c3f02f70cc");
        public static readonly Guid MilestonesId = new Guid("d50e4e58-e6f1-471d-b5ad-99e5c6469650");
        public static readonly Guid CapitalCostsId = new Guid("6f01ac02-ec20-4153-8018-9cac24ece48e");
        public static readonly Guid OperatingCostsId = new Guid("57f1b796-b805-4cb5-8673-bb2fcd59ee0c");
        public static readonly Guid TotalCostsId = new Guid("fd5e972a-6185-47d0-ba26-283c2e2cfffe");
        public static readonly Guid TotalId = new Guid("c76b0588-2f23-4f08-b163-7b16db28d9eb");

        #endregion

        #region Methods

        public IEnumerable<Guid> TextIds
        {
            // This is an iterator, so the sequence is rebuilt on each enumeration. A new id must
            // be added both here and in Text.
            get
            {
                yield return TitleId;
                yield return MilestonesId;
                yield return CapitalCostsId;
                yield return OperatingCostsId;
                yield return TotalCostsId;
                yield return TotalId;
            }
        }

        /// <summary>
        /// Compares the id against each known id in declaration order and returns on the first
        /// match.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = (languageId == EnglishUILanguage.IdValue);

            if (textId == TitleId)
                return isEnglish == false ? "Затраты" : "Economic Costs";

            if (textId == MilestonesId)
                return isEnglish == false ? "Этапы развития" : "Milestones";

            if (textId == CapitalCostsId)
                return isEnglish == false ? "Капитальные затраты" : "Capital costs";

            if (textId == OperatingCostsId)
                return isEnglish == false ? "Эксплуатационные затраты" : "Operating costs";

            if (textId == TotalCostsId)
                return isEnglish == false ? "Общие затраты" : "Total costs";

            if (textId == TotalId)
                return isEnglish == false ? "Итого:" : "Total:";

            // Unknown text ids yield an empty string.
            return "";
        }

        #endregion
    }
}
