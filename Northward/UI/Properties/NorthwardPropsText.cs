/*
 * Supplies the panels' captions for scale, font, font size and colour, keyed by the four ids. Text
 * returns English only when the language id equals the English UI language and Russian for any
 * other language. An id it does not know yields an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace Northward.UI.Properties
{
    internal class NorthwardPropsText : IUITextModule
    {
        public static readonly Guid ScaleId = new Guid("9468e24b-0d78-4bcc-bff0-c98a287b5761");
        public static readonly Guid FontFamilyId = new Guid("30d7b747-3085-41f5-a05e-a690c0567ac1");
        public static readonly Guid FontSizeId = new Guid("46e151db-e593-48fa-b437-79c9a61947b3");
        public static readonly Guid ColorId = new Guid("a885eccf-c86f-46af-bc3d-156b4c0ce44f");

        /// <summary>
        /// Yields the ids lazily in a fixed order; each id listed here needs a matching branch in
        /// Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ScaleId;
                yield return FontFamilyId;
                yield return FontSizeId;
                yield return ColorId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == ScaleId)
            {
                return isEnglish ? "Scale:" : "Масштаб:";
            }
            if (textId == FontFamilyId)
            {
                return isEnglish ? "Font:" : "Шрифт:";
            }
            if (textId == FontSizeId)
            {
                return isEnglish ? "Font size:" : "Размер шрифта:";
            }
            if (textId == ColorId)
            {
                return isEnglish ? "Color:" : "Цвет:";
            }
            return "";
        }
    }
}
