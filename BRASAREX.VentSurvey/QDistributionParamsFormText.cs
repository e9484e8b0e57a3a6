/*
 * Supplies the Russian and English labels and tooltips for the airflow distribution parameters
 * form. TextIds yields nine Guid keys, grouped as distribution settings, the visible-airways
 * option, measured-quantity correction and the save option. Text maps each key plus a language id
 * to a string. It falls back to Russian for any language other than English and to an empty string
 * for any key it does not know.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class QDistributionParamsFormText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // The first group covers the distribution heading, the error limit and the
                // iteration count with its tooltip. Yield order only sets the order in which ids
                // are listed, not their lookup.
                yield return QDistributingId;
                yield return MaxErrorId;
                yield return IterationCountId;
                yield return IterationCountTooltip1Id;

                // This one label stands apart from the distribution and correction groups.
                yield return UseVisibleRibsOnlyId;
                
                // These three keys cover the correction heading, the precise-measurements option
                // and that option's tooltip.
                yield return CorrectingMeasuredQuantitiesId;
                yield return SkipPreciseMeasurementsId;
                yield return SkipPreciseMeasurementsTooltipId;
                
                // The last key labels the option that saves results as measured air quantities.
                yield return SaveAsMeasuredAirQuantitiesId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // The comparison is evaluated once, so every branch below picks its language from the
            // same flag.
            var isEnglishUILanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == QDistributingId)
            {
                return !isEnglishUILanguage ? "Распределение неизвестных расходов" : "Airflow Distribution";
            }

            if (textId == MaxErrorId)
            {
                return !isEnglishUILanguage ? "Макс. погрешность:" : "Max error:";
            }

            if (textId == IterationCountId)
            {
                return !isEnglishUILanguage ? "Число итераций:" : "Iteration count:";
            }

            // The two language versions of this tooltip are not word-for-word translations. The
            // Russian text refers to balancing by Kirchhoff's first law, so an edit to one text
            // needs checking against the other.
            if (textId == IterationCountTooltip1Id)
            {
                return !isEnglishUILanguage ? "Это число определяет количество итераций, выполняемых при увязке расходов по первому закону Кирхгофа." : "The airflow balances for airways' end nodes are coordinated iteratively. So, the larger the iteration count is, the better the airflow is balanced.";
            }
            if (textId == UseVisibleRibsOnlyId)
            {
                return !isEnglishUILanguage ? "Использовать только видимые выработки" : "Use visible airways only";
            }
            
            if (textId == CorrectingMeasuredQuantitiesId)
            {
                return !isEnglishUILanguage ? "Корректировка известных расходов" : "Correction of Measured Quantities";
            }
            if (textId == SkipPreciseMeasurementsId)
            {
                return !isEnglishUILanguage ? "Не усреднять точные замеры" : "Skip the precise measurements";
            }
            // Like the iteration tooltip, the English and Russian wordings here differ in detail.
            // The Russian text says precisely marked station measurements are excluded from
            // averaging.
            if (textId == SkipPreciseMeasurementsTooltipId)
            {
                return !isEnglishUILanguage ? "При включении данной опции расходы на замерных станциях, помеченные как сделанные с высокой точностью, не будут участвовать в увязке в ходе усреднения расходов." : "Turning this option on means skipping the measurements that are marked as precise ones when correcting the measured quantities.";
            }
            
            if (textId == SaveAsMeasuredAirQuantitiesId)
            {
                return !isEnglishUILanguage ? "Сохранить в качестве измеренных расходов" : "Save as measured air quantities";
            }
            
            // Any key not matched above, including ids owned by other text modules, returns an
            // empty string.
            return "";
        }

        /// <summary>
        /// Text compares against these static values, so a key added here must also be yielded by
        /// TextIds and matched in Text.
        /// </summary>
        public static readonly Guid QDistributingId = new("1727c8e9-4845-4dee-af97-28ce7a859a1f");
        public static readonly Guid MaxErrorId = new("3eba939f-70eb-401a-ba80-86cf9802201b");
        public static readonly Guid IterationCountId = new("bfb1aaf2-e760-4679-ba07-965da8eb6882");
        public static readonly Guid IterationCountTooltip1Id = new("e85e5ffa-73ee-4269-a0f7-cc126dc41e20");
        public static readonly Guid UseVisibleRibsOnlyId = new("f5d04ff8-d7b5-4c21-b789-8984d22cff79");
        
        public static readonly Guid CorrectingMeasuredQuantitiesId = new("80f0c66a-4778-425e-9919-799c9e8d67f1");
        public static readonly Guid SkipPreciseMeasurementsId = new("bb75560e-5dd6-4eff-8c68-d267a5502ad6");
        public static readonly Guid SkipPreciseMeasurementsTooltipId = new("77ea7e9a-5b2b-4123-bccc-7f7a3e890642");
       
        public static readonly Guid SaveAsMeasuredAirQuantitiesId = new("63ce246a-0d99-49fb-9d54-2d285449efdb");
    }
}
