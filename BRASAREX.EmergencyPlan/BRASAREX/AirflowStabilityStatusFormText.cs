/*
 * Holds the localized messages of the airflow stability status window: a general calculation
 * failure, a stability failure, and captions for elapsed time, iteration count and the current
 * operation. Each message has a fixed GUID that TextIds enumerates and Text resolves, with English
 * returned only for the English language id.
 */
using System;

// ReSharper disable once CheckNamespace
namespace BRASAREX
{
    internal class AirflowStabilityStatusFormText : BRASAREX.WelmeRen.Common.IUITextModule
    {
        public static readonly Guid CalculationFailedId = new Guid("8973f918-76db-4d53-957f-bf80286efec7");
        public static readonly Guid CalculationStabilityFailedId = new Guid("9a6de277-d9d2-405d-b771-5417b6ca353d");
        public static readonly Guid ElapsedTimeId = new Guid("35d9c95e-6567-4355-9a5a-5b1abc372268");
        public static readonly Guid IterationCountId = new Guid("b7bf7e13-b837-4afc-bff4-35f3f59421ce");
        public static readonly Guid OperationId = new Guid("b66c9c89-8277-4fbd-8f6d-5d104669bf39");

        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                // Enumeration starts with the stability failure id, unlike the field order and the
                // check order in Text. Text matches ids by value, so that order does not affect
                // the results.
                yield return CalculationStabilityFailedId;
                yield return CalculationFailedId;
                yield return ElapsedTimeId;
                yield return IterationCountId;
                yield return OperationId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var languageIsRussian = languageId != BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            if (textId == CalculationFailedId)
            {
                return languageIsRussian ? "Не удалось выполнить расчет" : "Calculation failed";
            }

            if (textId == ElapsedTimeId)
            {
                return languageIsRussian ? "Затрачено:" : "Elapsed time:";
            }

            if (textId == IterationCountId)
            {
                return languageIsRussian ? "Итераций:" : "Iterations:";
            }

            if (textId == OperationId)
            {
                return languageIsRussian ? "Операция:" : "Operation:";
            }

            // The Russian message splits its two sentences with a newline, while the English one
            // keeps them on a single line.
            if (textId == CalculationStabilityFailedId)
            {
                if (languageIsRussian)
                {
                    return "Воздушная струя опрокидывается.\nПроветривание неустойчивое.";
                }

                return "The airflow is overturned. Airing is unstable.";
            }

            // Unrecognized ids return string.Empty.
            return string.Empty;
        }
    }
}
