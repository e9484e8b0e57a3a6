/*
 * Supplies the "Cell width:" label to the UI text system: English when the language id matches
 * English, Russian for any other language, and an empty string for an id it does not know.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Grid
{
    internal class GridHorizontalsPropsText : IUITextModule
    {
        public static readonly Guid CellWidthId = new Guid("d9c4680c-13e3-4249-8c48-ec5adcae1265");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CellWidthId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var languageIsEng = languageId == EnglishUILanguage.IdValue;

            if (textId == CellWidthId)
                return languageIsEng ? "Cell width:" : "Ширина ячейки:";
            else
                return "";
        }
    }
}
