/*
 * Supplies one label, for a measured air temperature, in English or Russian. TextIds offers a
 * single key, and Text returns English only for EnglishUILanguage.IdValue, Russian for any other
 * language, and an empty string for any other key.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class UserDefinedTMeasurementPropsText : IUITextModule
    {
        public static readonly Guid AirTId = new Guid("1e535a38-32bf-4788-922b-594a5c75687f");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AirTId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool is_eng = (languageId == EnglishUILanguage.IdValue);

            if (textId == AirTId)
            {
                return is_eng ? "Air temperature:" : "Температура:";
            }

            return "";
        }
    }
}
