/*
 * Supplies the search panel's labels in English or Russian, keyed by twelve static Guid
 * identifiers. TextIds lists those identifiers, and Text resolves each one through a chain of
 * equality checks. Text chooses Russian for every language id that is not
 * EnglishUILanguage.IdValue. The two members share only the static identifier fields, so no call
 * order is needed and instances hold no state.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Texts for the search panel: field labels, comparison operators and the empty-result message.
    /// </summary>
    internal class TextSearchPanelTextModule : IUITextModule
    {
        #region IUITextModule members

        /// <summary>
        /// Yields the twelve ids lazily. Each one also has a branch in Text, so every listed id
        /// resolves to a non-empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ObjectsId;
                yield return IndicatorId;
                yield return OperatorId;
                yield return ValueId;
                yield return LessThanId;
                yield return LessThanOrEqualToId;
                yield return GreaterThanId;
                yield return GreaterThanOrEqualToId;
                yield return EqualToId;
                yield return NothingWasFoundId;
                yield return AccuracyId;
                yield return TypeId;
            }
        }

        /// <summary>
        /// Any language other than English gets Russian; unknown identifiers give an empty string.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // For example, EnglishUILanguage.IdValue gives false, and ObjectsId then returns
            // "Objects:". Any other language id, Guid.Empty included, gives true and returns the
            // Russian label.
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            // Field labels for the search inputs; each one ends with a colon in both languages.
            if (textId == ObjectsId) return uiTexts ? "Объекты:" : "Objects:";
            if (textId == IndicatorId) return uiTexts ? "Индикатор:" : "Indicator:";
            if (textId == OperatorId) return uiTexts ? "Оператор:" : "Operator:";
            if (textId == ValueId) return uiTexts ? "Значение:" : "Value:";
            // These five texts are the comparison operators offered when searching by indicator
            // value.
            if (textId == LessThanId) return uiTexts ? "Меньше" : "Less than";
            if (textId == LessThanOrEqualToId) return uiTexts ? "Меньше или равно" : "Less than or equal to";
            if (textId == GreaterThanId) return uiTexts ? "Больше" : "Greater than";
            if (textId == GreaterThanOrEqualToId) return uiTexts ? "Больше или равно" : "Greater than or equal to";
            if (textId == EqualToId) return uiTexts ? "Равно" : "Equal to";
            // The message shown when a search returns no objects.
            if (textId == NothingWasFoundId) return uiTexts ? "Ничего не было найдено" : "Nothing was found";
            // The Russian label means error or tolerance, while the English label says "Accuracy".
            if (textId == AccuracyId) return uiTexts ? "Погрешность:" : "Accuracy:";
            if (textId == TypeId) return uiTexts ? "Тип:" : "Type:";

            // Reached only when textId matches none of the twelve identifiers.
            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        /// <summary>
        /// Field labels come first, then the operators and the remaining texts. This grouping has
        /// no effect on lookup, which compares values only.
        /// </summary>
        public static readonly Guid ObjectsId = new Guid("3c8a54e1-3758-4118-ae0e-8bcb1e7a09bb");
        public static readonly Guid IndicatorId = new Guid("de66e047-2250-4463-a03b-b0b87b75768d");
        public static readonly Guid OperatorId = new Guid("df0189f7-3909-4974-9c45-8ed5826b9723");
        public static readonly Guid ValueId = new Guid("34edd997-d531-4735-ae13-2440918340c8");

        /// <summary>
        /// These values must stay distinct: if two ids were equal, Text would return the earlier
        /// branch's string for both.
        /// </summary>
        public static readonly Guid LessThanId = new Guid("02596340-b2ea-4691-832d-dfbb1b638120");
        public static readonly Guid LessThanOrEqualToId = new Guid("7cff288f-43d7-4bcc-b153-a939619df3b5");
        public static readonly Guid GreaterThanId = new Guid("2f205cbf-d0cb-43cd-b2c6-efe7b3c64793");
        public static readonly Guid GreaterThanOrEqualToId = new Guid("d1a5b617-fd19-47bb-baf5-9d3b73a89e45");
        public static readonly Guid EqualToId = new Guid("1c867752-01dc-4f2c-a2fd-998b174e3f6d");
        public static readonly Guid NothingWasFoundId = new Guid("dea8cfa3-7a31-47b9-a584-979a283aa7f2");
        public static readonly Guid AccuracyId = new Guid("c16d8c2f-8754-4e9f-9401-7856869a0531");
        public static readonly Guid TypeId = new Guid("d9114f5e-a44b-4901-88f0-b7ad13e6ccde");
        #endregion //identifiers
    }
}
