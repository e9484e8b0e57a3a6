/*
 * Provides the localized title of the pressure chart window and its Excel export label under two
 * fixed GUIDs. Text returns English only for the English language id and Russian for any other.
 */
using System;

namespace BRASAREX.AirflowCalculation    
{
    internal class PressureChartFormText : BRASAREX.WelmeRen.Common.IUITextModule
    {
        public static readonly Guid TitleId = new Guid("c9e03254-86b8-467d-ad9e-15a9eac619c5");
        public static readonly Guid ExportToExcelId = new Guid("16dd42c2-dd1e-4b5a-bc53-4edc21753ec0");

        /// <summary>
        /// Yields the two ids lazily, in the same order they are declared.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return ExportToExcelId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var languageIsRussian = languageId != BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            if (textId == TitleId)
            {
                return languageIsRussian ? "Депрессиограмма" : "Pressure Chart";
            }

            if (textId == ExportToExcelId)
            {
                return languageIsRussian ? "Экспорт в Excel" : "Export to Excel";
            }
            // Other ids produce an empty string.
            return "";
        }
    }
}
