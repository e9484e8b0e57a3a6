/*
 * Supplies the "Thickness:" and "Color:" labels to the UI text system, with TextIds listing both
 * ids and Text choosing English when the language id matches English and Russian for every other
 * language.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Grid
{
    internal class GridLinesPropsText : IUITextModule
    {
        public static readonly Guid ThicknessId = new Guid("f4443abe-f048-4c71-8214-474d5d9a8fac");
        public static readonly Guid ColorId = new Guid("b1b09ed4-2221-484d-a3f1-e390969a09a1");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ThicknessId;
                yield return ColorId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var languageIsEng = languageId == EnglishUILanguage.IdValue;

            // Any id other than these two yields an empty string rather than an exception.
            if (textId == ThicknessId)
                return languageIsEng ? "Thickness:" : "Толщина:";
            else if (textId == ColorId)
                return languageIsEng ? "Color:" : "Цвет:";
            else
                return "";
        }
    }
}
