/*
 * Supplies the Russian and English labels for the display name and color fields, each keyed by a
 * fixed Guid. TextIds lists the ids the module can answer, and Text maps an id and a language id
 * to the label.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    #region MineSectionGeneralPropsText

    class MineSectionGeneralPropsText : IUITextModule
    {
        #region DisplayName

        public static readonly Guid DisplayNameId = new Guid ("0f8f50d4-3868-434e-b143-2068a3c12ce9");

        #endregion

        #region IUITextModule

        #region TextIds

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DisplayNameId;
                yield return ColorId;
            }
        }

        #endregion

        #region Text

        public string Text (Guid textId, Guid languageId)
        {
            // Any language id other than the English one gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == DisplayNameId)
            {
                return (!isEnglish) ? "Название:" : "Display name:";
            }

            if (textId == ColorId)
            {
                return (!isEnglish) ? "Цвет:" : "Color:";
            }

            // An id this module does not know yields an empty string rather than an exception.
            return "";
        }

        #endregion

        #endregion

        #region Color

        public static readonly Guid ColorId = new Guid ("c17342bb-55bc-4dad-b930-94d408854508");

        #endregion
    }

    #endregion
}
