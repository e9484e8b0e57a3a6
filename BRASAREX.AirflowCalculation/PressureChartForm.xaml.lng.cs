/*
 * Supplies the English and Russian captions for the pressure chart window: its title and the
 * export button. Each caption is keyed by a fixed GUID, and TextIds lists both of them.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class PressureChartFormText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return ExportToExcelId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian string.
            var english = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId)
                return english ? "Pressure Chart" : "Депрессиограмма";
            if (textId == ExportToExcelId)
                return english ? "Export to Excel" : "Экспорт в Excel";
            // An unknown id gives an empty string.
            return string.Empty;
        }

        public static readonly Guid TitleId = new Guid("c9e03254-86b8-467d-ad9e-15a9eac619c5");
        public static readonly Guid ExportToExcelId = new Guid("16dd42c2-dd1e-4b5a-bc53-4edc21753ec0");
    }
}
