/*
 * Provides the English and Russian labels for the font properties panel: font name, size, style,
 * bold, italic and color. Each label is keyed by a fixed Guid. TextIds lists the six ids, and Text
 * maps an id and a language id to the matching label.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class FontPropertiesPanelTextModule: IUITextModule
    {
        public static readonly Guid FontNameId = new Guid("c6b655c1-bb88-466a-9107-8d4fdb3b5feb");
        public static readonly Guid FontSizeId = new Guid("cf2356a8-1f9b-4b7a-8079-7a4bc3cd32ef");
        public static readonly Guid FontStyleId = new Guid("f662faf0-5753-478c-8201-bb77aec4bd51");
        public static readonly Guid FontIsBoldId = new Guid("5a2d7b05-f536-4988-b030-8bb37617f321");
        public static readonly Guid FontIsItalicId = new Guid("d68ac846-d2ec-498e-9fe3-f6835fbbbc3c");
        public static readonly Guid FontColorId = new Guid("435b975a-27ed-47b2-abb6-d4662306010a");

        /// <summary>
        /// Yields exactly the six ids that Text handles, in the same order as the fields.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return FontNameId;
                yield return FontSizeId;
                yield return FontStyleId;
                yield return FontIsBoldId;
                yield return FontIsItalicId;
                yield return FontColorId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one gets the Russian label.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == FontNameId)
            {
                if(isEnglish)
                    return "Font name:";
                else
                    return "Шрифт:";
            }
            else if (textId == FontSizeId)
            {
                if(isEnglish)
                    return "Font size:";
                else
                    return "Размер:";
            }
            else if (textId == FontStyleId)
            {
                if(isEnglish)
                    return "Font style:";
                else
                    return "Начертание:";
            }
            else if (textId == FontIsBoldId)
            {
                if(isEnglish)
                    return "Bold";
                else
                    return "Жирный";
            }
            else if (textId == FontIsItalicId)
            {
                if(isEnglish)
                    return "Italic";
                else
                    return "Курсив";
            }
            else if (textId == FontColorId)
            {
                if(isEnglish)
                    return "Font color:";
                else
                    return "Цвет:";
            }

            // An unrecognized textId returns an empty string.
            return "";
        }
    }
}
