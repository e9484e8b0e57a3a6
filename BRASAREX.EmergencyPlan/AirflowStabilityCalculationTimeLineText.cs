/*
 * Supplies the localized iteration caption. TextIds announces the single id this module serves,
 * and Text turns that id into English or Russian wording.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
    internal class AirflowStabilityCalculationTimeLineText : IUITextModule
    {
        public static readonly Guid IterationId = new Guid("babe9730-a3db-4c58-8de7-63dab3c7825e");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IterationId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian text.
            bool languageIsEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == IterationId) return languageIsEnglish ? "Iteration:" : "Итерация:";

            // Ids this module does not own yield an empty string rather than null.
            return "";
        }
    }
}
