/*
 * Supplies the single orifice-area label. Text returns the English label for the English UI
 * language id, the other-language label for any other id, and an empty string for unknown text
 * ids.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class VentWindowBulkheadPropsText : IUITextModule
    {
        public static readonly Guid OrificeAreaId = new("2f575f59-9337-4291-8d14-5cde992f33f3");


        public IEnumerable<Guid> TextIds
        {
            get { yield return OrificeAreaId; }
        }


        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == OrificeAreaId) return !isEnglish ? "S вентокна:" : "Orifice area:";

            return "";
        }
    }
}
