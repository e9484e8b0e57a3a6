/*
 * Supplies the localized label for the inner-node elevation field: English when the language id
 * matches English, otherwise Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class RibInnerNodePropsText : IUITextModule
    {
        public static readonly Guid ElevationId = new Guid("c6192c22-5c06-4c0c-88bf-a52c426ea5b0");
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // This is the only text id the module provides.
                yield return ElevationId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == ElevationId) return isEnglish ? "Elevation Z:" : "Высотная отметка Z:";
            // Any unknown id gives an empty string.
            return "";
        }
    }
}
