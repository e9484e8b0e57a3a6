/*
 * Supplies English and Russian captions for the worker exit-time panel, each keyed by its own
 * Guid. TextIds lists the nine keys, and Text maps each one to a string. English is chosen only
 * for the English language Guid, and Russian for any other. Captions that match the group panel's,
 * such as the minutes unit or the button captions, still have separate Guids here, so neither
 * module resolves the other's keys.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common ;

namespace BRASAREX.EmergencyPlan
{
    internal class MeasureWorkerExitTimePanelText : IUITextModule
    {
        public static readonly Guid CalculatingId = new Guid("3547725a-1d17-4613-a5a0-d329e23c084c") ;
        public static readonly Guid MinutesUnitId = new Guid("cba74165-444f-4d1d-a498-b3f507e8d4e8") ;
        public static readonly Guid UseInterpolationInCalculationId = new Guid("9031cc4b-f233-46a7-97c7-332dc7969520") ;
        public static readonly Guid UseSelfRescuerDurationId = new Guid("97859ea3-d4b2-462f-b988-73390418f286") ;
        public static readonly Guid UseSelfRescuerDurationTimeId = new Guid("0c07348e-0ffe-43e3-89e7-d3696fb37a0e") ;
        public static readonly Guid ExitTimeId = new Guid("eba30dec-4c02-47c9-9db2-f9b2299b612f") ;
        public static readonly Guid SelfRescuerDurationId = new Guid("1546f0a3-098f-407d-8a92-0ea38ae1e329") ;

        public static readonly Guid ShowGraphId = new Guid("a9a2d431-64d0-4ac3-982b-24d4341e415f");
        public static readonly Guid ExportToExcelId = new Guid("7dd971b8-a4cc-4a2b-9984-040b314d0bcc");

        /// <summary>
        /// Should list the same keys that Text handles. A key missing here would still resolve
        /// through Text, but the module would not report it.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CalculatingId;
                yield return MinutesUnitId;
                yield return UseInterpolationInCalculationId;
                yield return UseSelfRescuerDurationId;
                yield return UseSelfRescuerDurationTimeId;
                yield return ExitTimeId;
                yield return SelfRescuerDurationId;
                yield return ShowGraphId;
                yield return ExportToExcelId;
            }
        }

        /// <summary>
        /// Compares textId with each key in turn and returns at the first match. Example:
        /// SelfRescuerDurationId with a non-English language Guid gives the Russian label.
        /// </summary>
        public string Text ( Guid textId, Guid languageId )
        {
            bool isEn = languageId == EnglishUILanguage.IdValue ;

            if ( textId == CalculatingId ) return isEn ? "Calculating:" : "Расчет:";
            if ( textId == MinutesUnitId ) return isEn ? "min." : "мин.";
            if ( textId == UseInterpolationInCalculationId ) return isEn ? "Use interpolation in calculation" : "Использовать интерполяцию в расчете";
            if ( textId == UseSelfRescuerDurationId ) return isEn ? "Use self-rescuer duration" : "Учитывать время действия самоспасателя";
            if ( textId == UseSelfRescuerDurationTimeId ) return isEn ? "Time:" : "Время:";
            if ( textId == ExitTimeId ) return isEn ? "Exit time:" : "Время хода:";
            if ( textId == SelfRescuerDurationId ) return isEn ? "Self-rescuer duration:" : "Действие самоспасателя:";
            if ( textId == ShowGraphId ) return isEn ? "Show graph" : "Показать график";
            if ( textId == ExportToExcelId ) return isEn ? "Export to Excel" : "Экспорт в Excel";

            // Unknown keys yield an empty string, not null.
            return "" ;
        }
    }
}
