/*
 * Supplies English and Russian labels for the width and height fields of the background image
 * properties panel, looked up by text id and language id.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    // Тексты панели свойств фоновых картинок.
    class BackgroundImagePropsSectionText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return WidthId;
                yield return HeightId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one yields the Russian text.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == WidthId)
            {
                return isEnglish ? "Width:" : "Ширина:";
            }

            if (textId == HeightId)
            {
                return isEnglish ? "Height:" : "Высота:";
            }

            // An id not listed in TextIds gets an empty string.
            return "";
        }

        public static readonly Guid WidthId = new Guid("9e8cd247-2ad1-459b-b807-4d8cb884972e");
        public static readonly Guid HeightId = new Guid("6a48cde3-a500-40ae-b3c6-47864e452074");
    }
}
