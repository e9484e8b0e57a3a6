/*
 * Supplies the two labels of the scale window in English or Russian, keyed by fixed ids. TextIds
 * lists the ids this module answers for, and Text looks up one of them for a language.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    class SchemaScaleWindowText : IUITextModule
    {
        #region Static and state properties
        public static readonly Guid ScaleOneToId = new Guid("ebef8de5-efb4-4574-a501-7425fe8e9ebb");
        public static readonly Guid ScaleAirwaysId = new Guid("888bc336-1a6e-4fc7-9903-791e00038af1");
        #endregion Static and state properties

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ScaleOneToId;
                yield return ScaleAirwaysId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian strings.
            bool isEnglishLanguage = languageId == EnglishUILanguage.IdValue;
            if (textId == ScaleOneToId) return !isEnglishLanguage ? "Масштаб 1 к:" : "Scale 1 to:";
            if (textId == ScaleAirwaysId) return !isEnglishLanguage ? "Масштабировать существующие выработки" : "Scale existing airways";
            // An id this module does not own returns an empty string rather than throwing.
            return "";
        }
    }
}
