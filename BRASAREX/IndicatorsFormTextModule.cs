/*
 * Supplies Russian and English captions for the indicators-and-fills options page, each keyed by a
 * fixed Guid. TextIds lists the keys the module can answer, and Text maps a key plus a language id
 * to a caption. IndicatorsForm looks up its title by IndicatorsAndFillsId.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class IndicatorsFormTextModule : IUITextModule
    {
        #region IUITextModule members

        /// <summary>
        /// Each id yielded here has a matching branch in Text, so adding a caption needs both a new
        /// yield and a new branch.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IndicatorsAndFillsId;
                yield return DisplayUnitsId;
                yield return DisplayNamesId;
                yield return HideZeroValuesId;
                yield return FillsId;
                yield return AutomaticInclusionCalculationsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id gives English text; every other language id gets
            // Russian.
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            if (textId == IndicatorsAndFillsId) return uiTexts ? "Индикаторы и заливки" : "Indicators and fills";
            if (textId == DisplayUnitsId) return uiTexts ? "Отображать единицы измерения" : "Display units of measurement";
            if (textId == DisplayNamesId) return uiTexts ? "Отображать названия индикаторов" : "Display quantity names";
            if (textId == HideZeroValuesId) return uiTexts ? "Скрывать нулевые значения" : "Hide zero values";
            if (textId == FillsId) return uiTexts ? "Заливки" : "Fills";
            // The embedded newline splits this caption over two lines in both languages.
            if (textId == AutomaticInclusionCalculationsId) return uiTexts ? "Автоматическое включение заливок\nпосле расчётов" : "Automatic inclusion of fills\nafter calculations";

            // An id this module does not own gives an empty string instead of an exception.
            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        public static readonly Guid IndicatorsAndFillsId = new Guid("19539f04-aeaa-4ddf-b978-419ffe67a257");
        public static readonly Guid DisplayUnitsId = new Guid("291b5b6f-bee0-4bcb-b477-c6cfa8e2d8aa");
        public static readonly Guid DisplayNamesId = new Guid("ca74314a-a89c-4553-b4b1-333750da0185");
        public static readonly Guid HideZeroValuesId = new Guid("599c6858-ab07-4736-a574-5b47951b117e");
        public static readonly Guid FillsId = new Guid("cf0a4832-08f3-441e-b279-ea7089309a0e");
        public static readonly Guid AutomaticInclusionCalculationsId = new Guid("24f83564-9463-407f-b294-1e11c84907c1");
        #endregion //identifiers
    }
}
