/*
 * Supplies the Russian and English captions of the two station survey checkboxes: whether the
 * station takes part in the airflow distribution and whether its airflow measurement is precise.
 * English is used only for the English UI language id, and an id other than the two listed gives
 * an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Russian and English texts for the station's survey properties.
    /// </summary>
    internal class StationAirPropsText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IsUsedInCalculationId;
                yield return QIsPreciseId;
            }
        }

        /// <summary>
        /// Each id is matched in turn and picks one of two literals by the language flag.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var isEnglishUILanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == IsUsedInCalculationId)
            {
                return !isEnglishUILanguage ? "Использовать в расчете распределения расходов" : "Use in the airflow distribution";
            }
            if (textId == QIsPreciseId)
            {
                return !isEnglishUILanguage ? "Точный замер расхода" : "Precise measurement";
            }

            return "";
        }

        /// <summary>
        /// These GUIDs identify the texts, so changing one breaks every lookup made with the old
        /// value.
        /// </summary>
        public static readonly Guid IsUsedInCalculationId = new("98da2eef-82eb-472a-9852-4b30395796c5");
        public static readonly Guid QIsPreciseId = new("6df33802-ced7-49a2-95b1-5e35655b7016");
    }
}
