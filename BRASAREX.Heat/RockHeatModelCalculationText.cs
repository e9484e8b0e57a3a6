/*
 * Supplies the failure, elapsed-time and model-time captions in English or Russian. TextIds yields
 * the three IDs, and Text picks the string by language ID. Non-English IDs fall back to Russian
 * and unknown text IDs to an empty string. HeatModule.Load registers it as an IUITextModule.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class RockHeatModelCalculationText : IUITextModule
    {
        public static readonly Guid CalculationFailedId =
            new Guid("8323304b-1d16-4d75-9707-55aac067022c");

        public static readonly Guid ElapsedTimeId =
            new Guid("0b29bd63-f775-4a17-9a41-86b21a09010d");

        public static readonly Guid ModelTimeId =
            new Guid("6b0b4c50-2b44-4a78-8463-d30a84dad948");
        
        /// <summary>
        /// Lists exactly the IDs that Text has branches for, in declaration order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CalculationFailedId;
                yield return ElapsedTimeId;
                yield return ModelTimeId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CalculationFailedId)
            {
                return isEnglish
                    ? "Calculation failed"
                    : "Не удалось выполнить расчет";
            }
            
            if (textId == ElapsedTimeId)
            {
                return isEnglish
                    ? "Elapsed time:"
                    : "Затрачено:";
            }
            
            if (textId == ModelTimeId)
            {
                return isEnglish
                    ? "Model time:"
                    : "Модельное время:";
            }

            return "";
        }
    }
}
