/*
 * Provides the single caption of the smoke spread time line in English or Russian, answering only
 * for TimeId.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Texts of the smoke spread time line in the status bar.
    /// </summary>
    internal class SmokeTimeLineText : IUITextModule
    {
        public static readonly Guid TimeId = new Guid("8c4f2a61-3b7d-4e95-a0c2-6d1e9f847b35");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TimeId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Every language id other than English falls back to the Russian caption.
            bool languageIsEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == TimeId) return languageIsEnglish ? "Smoke spreading time, min:" : "Время распространения дыма, мин:";

            return "";
        }
    }
}
