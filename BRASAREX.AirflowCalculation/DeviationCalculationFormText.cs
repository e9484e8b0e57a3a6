/*
 * Provides English and Russian captions for the deviation calculation, served by GUID through
 * TextIds and Text. They cover a pass counter caption and messages for calculating air quantities,
 * aligning airway directions with airflow, and estimating deviations.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class DeviationCalculationFormText : IUITextModule
    {
        /// <summary>
        /// Each id here is also yielded by TextIds and matched in Text.
        /// </summary>
        public static readonly Guid CalculationNumberId = new("d08213fb-1b81-4b48-b443-13b62386b728");
        public static readonly Guid AirflowCalculationId = new("56cba93e-a40a-4f80-b28b-094f5e0dac01");
        public static readonly Guid SetRibDirectionsId = new("269dfaea-f529-46b7-9da1-51f5371bb6af");
        public static readonly Guid DeviationCalculationId = new("2d5b84fd-2d51-445c-92a7-925eb8bb570d");
        
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CalculationNumberId;
                yield return AirflowCalculationId;
                yield return SetRibDirectionsId;
                yield return DeviationCalculationId;
            }
        }
        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one yields the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == CalculationNumberId)
            {
                return isEnglish
                    ? "Calculation No.:"
                    : "Текущий проход:";
            }
            if (textId == AirflowCalculationId)
            {
                return isEnglish
                    ? "Calculate air quantities..."
                    : "Расчет стационарного воздухораспределения...";
            }
            if (textId == SetRibDirectionsId)
            {
                return isEnglish
                    ? "Align airways directions with airflow..."
                    : "Задание направления выработок по направлению расходов...";
            }
            if (textId == DeviationCalculationId)
            {
                return isEnglish
                    ? "Estimate the deviations of the air quantities..."
                    : "Расчет отклонений расходов...";
            }

            // An id with no branch above reaches this line and yields an empty string.
            return "";
        }
    }
}
