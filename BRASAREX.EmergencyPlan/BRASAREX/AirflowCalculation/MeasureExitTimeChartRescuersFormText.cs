/*
 * Supplies the localized title, Excel export label and two tab headers (time and oxygen) for the
 * mine rescuers movement time chart, each under a fixed GUID. TextIds lists the four keys, and
 * each call to Text resolves one of them, choosing English only for the English language id.
 */
using System;
using BRASAREX.WelmeRen.Common;

// ReSharper disable once CheckNamespace
namespace BRASAREX.AirflowCalculation
{
    public sealed class MeasureExitTimeChartRescuersFormText : BRASAREX.WelmeRen.Common.IUITextModule
    {
        public static readonly Guid TitleId = new Guid("2954539e-c414-46c5-b3e2-9c851b7c6080");
        public static readonly Guid ExportToExcelId = new Guid("a178e075-bed7-46e1-95b2-6db8c0cdc079");
        public static readonly Guid FirstTabItemId = new Guid("3969dde1-ab20-4362-93c7-c3de17163fe9");
        public static readonly Guid SecondTabItemId = new Guid("e82649a4-43a6-4fa7-b3b9-5259f1d155e1");

        /// <summary>
        /// A fresh four-element array is built on every read, in the same order that Text checks
        /// the ids.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> TextIds => new[]
        {
            TitleId, ExportToExcelId, FirstTabItemId, SecondTabItemId
        };

        public string Text(Guid textId, Guid languageId)
        {
            // Every language id except English selects the Russian strings.
            var languageIsRussian = languageId != BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            if (textId == TitleId)
            {
                return languageIsRussian ? "График времени движения горноспасателей" : "Time chart of mine rescuers movement";
            }
            
            if (textId == ExportToExcelId)
            {
                return languageIsRussian ? "Экспорт в Excel" : "Export to Excel";
            }

            if (textId == FirstTabItemId)
            {
                return languageIsRussian ? "Время" : "Time";
            }

            if (textId == SecondTabItemId)
            {
                return languageIsRussian ? "Кислород" : "Oxygen";
            }
            
            // Ids outside the four listed fall through to an empty string.
            return "";
        }
    }
}
