/*
 * Maps two fixed GUIDs to the title of the miner movement time chart and its Excel export label.
 * Text returns English only for the English language id and Russian for every other language.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable once CheckNamespace
namespace BRASAREX.AirflowCalculation
{
    public sealed class MeasureExitTimeChartFormText : BRASAREX.WelmeRen.Common.IUITextModule
    {
        public static readonly Guid TitleId = new Guid("30955277-af0e-4202-be8f-64dc53f4368a");
        public static readonly Guid ExportToExcelId = new Guid("335e0349-4054-47f3-a396-a491f923384c");

        /// <summary>
        /// A new two-element array is built on each read, in the same order that Text checks the
        /// ids.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> TextIds => new[] { TitleId, ExportToExcelId };

        public string Text(Guid textId, Guid languageId)
        {
            var languageIsRussian = languageId != BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            if (textId == TitleId)
            {
                return languageIsRussian? "График времени движения горнорабочего" : "Time chart of miner movement";
            }
            
            if (textId == ExportToExcelId)
            {
                return languageIsRussian? "Экспорт в Excel" : "Export to Excel";
            }

            // Ids other than the two listed yield an empty string instead of an exception.
            return "";
        }
    }
}
