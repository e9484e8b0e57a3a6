/*
 * Supplies the single caption of the user-defined pressure measurement properties.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class UserDefinedPMeasurementPropsText : IUITextModule
    {
        public static readonly Guid PressureId = new Guid("a99b2aa3-9f7c-4c14-99ee-1168e49c6a5c");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PressureId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // English is chosen only for the English UI language. Every other language id gets the
            // Russian text.
            bool is_eng = (languageId == EnglishUILanguage.IdValue);

            if (textId == PressureId)
            {
                return is_eng ? "Air pressure:" : "Давление:";
            }

            // Ids not listed in TextIds fall through to an empty string.
            return "";
        }
    }
}
