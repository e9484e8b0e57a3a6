/*
 * Supplies the English or Russian label for the air overturning pressure-difference box in the
 * accident calculations section.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class RibAccidentCalculationsPropsText : IUITextModule
    {
        public static readonly Guid AirOverturningDeltaPId = new Guid("D435657F-7966-403B-B627-4CFC717E7D6B");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AirOverturningDeltaPId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other id gets the Russian text.
            bool lang = languageId == EnglishUILanguage.IdValue;
            if( textId == AirOverturningDeltaPId )
            {
                return lang ? "ΔP overt.:" : "ΔP опр.:";
            }
            // Any id not listed in TextIds returns an empty string.
            return "";
        }
    }
}
