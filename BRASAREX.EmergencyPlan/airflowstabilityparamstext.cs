/*
 * Text maps each of the seven ids declared here to one dialog label and picks the language per
 * call, and TextIds yields exactly those seven ids. A caller that walks TextIds can therefore look
 * up every entry through Text without getting the empty-string result.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Localized texts for the airflow stability dialog: English when the English UI language is
    /// active, Russian otherwise.
    /// </summary>
    internal class AirFlowStabilityParamsText : IUITextModule
    {
        /// <summary>
        /// Text compares against these ids in declaration order and returns on the first match, so
        /// two equal ids would make the later label unreachable.
        /// </summary>
        public static readonly Guid TitleId = new Guid("e7243555-9262-46b2-83e1-44ccf1bef585");
        public static readonly Guid AlgorithmId = new Guid("a0b1cb28-2f7f-475e-976d-ad92a0651bf8");
        public static readonly Guid CalculateByPowerId = new Guid("4ece2afb-4e84-4b6c-a1d1-8850dfa0bba4");
        public static readonly Guid CalculateByTemperatureId = new Guid("768ffc80-79f9-4995-b64f-9da72e493771");
        public static readonly Guid ConsiderNotUserRibsId = new Guid("60b31a44-0e8d-4482-9016-7913b07720d6");
        public static readonly Guid MaxErrorId = new Guid("8f97176f-084f-44a9-8742-f2cbf4433b82");
        public static readonly Guid MaxIterationsId = new Guid("c365924d-ae4a-459b-99bd-05ce7a411829");

        /// <summary>
        /// Every id handled in Text must also be listed here.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            // As an iterator, this builds the sequence again on each enumeration; its order
            // follows the order of the checks in Text.
            get
            {
                yield return TitleId;
                yield return AlgorithmId;
                yield return CalculateByPowerId;
                yield return CalculateByTemperatureId;
                yield return ConsiderNotUserRibsId;
                yield return MaxErrorId;
                yield return MaxIterationsId;
                
            }
        }

        /// <summary>
        /// Returns an empty string for an unknown id instead of throwing.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // The comparison is made once per call, and every later branch reuses it, so a
            // language id that is neither English nor Russian still gets the Russian label rather
            // than an error.
            bool en = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return en ? "Parameters" : "Параметры";
            }

            if (textId == AlgorithmId)
            {
                return en ? "Algorithm:" : "Алгоритм:";
            }

            if (textId == CalculateByPowerId)
            {
                return en ? "By power" : "По мощности";
            }

            if (textId == CalculateByTemperatureId)
            {
                return en ? "By temperature" : "По температуре";
            }

            if (textId == ConsiderNotUserRibsId)
            {
                return en ? "Consider unused airways" : "Учитывать неиспользуемые выработки";
            }

            if (textId == MaxErrorId)
            {
                return en ? "Max error:" : "Макс. погрешность:";
            }

            if (textId == MaxIterationsId)
            {
                return en ? "Max iteration count:" : "Макс. число итераций:";
            }

            return string.Empty;
        }
    }
}
