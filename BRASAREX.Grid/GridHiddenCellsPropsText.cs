/*
 * Maps three fixed text identifiers to English or Russian label strings. TextIds lists the
 * identifiers this module answers for, and Text resolves one of them for a given language
 * identifier.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.Grid
{
    /// <summary>
    /// Supplies the labels for the hidden-cells settings screen, English or Russian by interface
    /// language.
    /// </summary>
    internal class GridHiddenCellsPropsText : IUITextModule
    {
        public static readonly Guid ColumnId = new Guid("d5acccf4-c1a1-4d50-b76d-78b94505ae26");
        public static readonly Guid RowId = new Guid("dea2c2ae-7b0a-4063-8357-7966ebafdb9d");
        public static readonly Guid DeleteCellId = new Guid("267f6531-b374-4745-9fa6-80374f5d20b2");

        /// <summary>
        /// Yields exactly the identifiers that Text recognizes, so a new label needs its identifier
        /// added both here and in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ColumnId;
                yield return RowId;
                yield return DeleteCellId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            var languageIsEng = languageId == EnglishUILanguage.IdValue;

            // An unknown identifier falls through to an empty string rather than throwing,
            // whatever the language.
            if (textId == ColumnId)
                return languageIsEng ? "Column" : "Столбец";
            else if (textId == RowId)
                return languageIsEng ? "Row" : "Строка";
            else if (textId == DeleteCellId)
                return languageIsEng ? "Delete the hidden cell" : "Удалить скрытую ячейку";
            else
                return "";
        }
    }
}
