/*
 * Keeps every legend setting as text in a node's CustomFields under fixed "Legend." keys, exposed
 * as typed getter and setter extension pairs on INode. When a field reads null, or for most
 * non-boolean settings empty, the getter returns a built-in default; otherwise it parses the
 * stored text. Each setter writes the value back as text. Numbers use the invariant culture, so a
 * value saved under one regional setting reads back unchanged under another. The size, scale and
 * column-count setters silently ignore out-of-range input, leaving any earlier value in place.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal static class LegendProperties
    {
        #region constants

        /// <summary>
        /// These key strings are what gets persisted. Renaming one leaves values already saved
        /// under the old key unread, so the getter falls back to its default.
        /// </summary>
        public const string TitleField = "Legend.Title";
        public const string TitleFontFamilyField = "Legend.TitleFontFamily";
        public const string TitleFontSizeField = "Legend.TitleFontSize";
        public const string TitleFontIsItalicField = "Legend.TitleFontIsItalic";
        public const string TitleFontIsBoldField = "Legend.TitleFontIsBold";
        public const string TitleFontColorField = "Legend.TitleFontColor";
        public const string ItemFontFamilyField = "Legend.ItemFontFamily";
        public const string ItemFontSizeField = "Legend.ItemFontSize";
        public const string ItemFontColorField = "Legend.ItemFontColor";
        public const string ItemFontIsItalicField = "Legend.ItemFontIsItalic";
        public const string ItemFontIsBoldField = "Legend.ItemFontIsBold";
        public const string TargetViewFrameIdField = "Legend.TargetViewFrameId";
        /// <summary>
        /// The key text, not the constant's name, is what is stored: this one is
        /// "Legend.DisplaysRibItems", and DisplayLayersField below stores under
        /// "Legend.DisplayRibLayers".
        /// </summary>
        public const string DisplayRibItemsField = "Legend.DisplaysRibItems";
        public const string DisplayNodesField = "Legend.DisplayNodes";
        public const string DisplayLayersField = "Legend.DisplayRibLayers";
        public const string ColumnCountField = "Legend.ColumnCount";
        public const string ItemsScaleField = "Legend.ItemsScale";
        /// <summary>
        /// ItemsScale passes this value through Conversions.FromScreenScale when no scale is
        /// stored.
        /// </summary>
        public const double DefaultItemsScale = 200.0;
        public const double MinItemsScale = 10;
        public const double MaxItemsScale = 500;

        #endregion

        public static string Title(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var title = legend.CustomFields[TitleField];

            // Only null falls back to the language-dependent default title; a stored empty string
            // is returned as is.
            return title ?? (IoC.LanguageIsEnglish ? "List of Symbols" : "Условные обозначения");
        }

        public static void SetTitle(this INode legend, string title)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));
            if (title == null)
                throw new ArgumentNullException(nameof(title));

            // The title is trimmed before storing, so " Pumps " is saved as "Pumps". A null title
            // throws rather than clearing the field.
            legend.CustomFields[TitleField] = title.Trim();
        }

        public static string TitleFontFamily(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            // When the field is null, a fixed font family name is used; the item font below uses
            // the same default.
            return legend.CustomFields[TitleFontFamilyField] ?? "GOST type A";
        }

        public static void SetTitleFontFamily(this INode legend, string titleFontFamily)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[TitleFontFamilyField] = titleFontFamily;
        }

        public static double TitleFontSize(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var titleFontSize = legend.CustomFields[TitleFontSizeField];
            // If nothing is stored, the default is 5 mm converted to pixels by Conversions.
            // Otherwise the text is parsed with the invariant culture, so "12.5" written by the
            // setter still reads as 12.5 where the comma is the decimal separator.
            return string.IsNullOrEmpty(titleFontSize)
                ? Conversions.FromMmToPixel(5)
                : double.Parse(titleFontSize, CultureInfo.InvariantCulture);
        }

        public static void SetTitleFontSize(this INode legend, double titleFontSize)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            // Zero or negative sizes are ignored, so SetTitleFontSize(0) keeps whatever size was
            // stored before, or the default if none was.
            if (titleFontSize <= 0)
                return;

            legend.CustomFields[TitleFontSizeField] = titleFontSize.ToString(CultureInfo.InvariantCulture);
        }

        public static bool TitleFontIsItalic(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            // bool.Parse accepts the "True" or "False" written by the setter in any letter case.
            // Null gives false, and any other text throws FormatException.
            return bool.Parse(legend.CustomFields[TitleFontIsItalicField] ?? "False");
        }

        public static void SetTitleFontIsItalic(this INode legend, bool isItalic)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[TitleFontIsItalicField] = isItalic.ToString();
        }

        public static bool TitleFontIsBold(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            return bool.Parse(legend.CustomFields[TitleFontIsBoldField]?? "False");
        }

        public static void SetTitleFontIsBold(this INode legend, bool isBold)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[TitleFontIsBoldField] = isBold.ToString();
        }

        public static System.Windows.Media.Color TitleFontColor(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var color = legend.CustomFields[TitleFontColorField];
            // Null or empty gives black. Otherwise the decimal integer written by
            // SetTitleFontColor through ToArgb is turned back into a color by
            // ColorExtensions.FromArgb.
            return string.IsNullOrEmpty(color) ? System.Windows.Media.Colors.Black : ColorExtensions.FromArgb(int.Parse(color));
        }

        public static void SetTitleFontColor(this INode legend, System.Windows.Media.Color color)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[TitleFontColorField] = color.ToArgb().ToString();
        }

        public static string ItemFontFamily(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            return legend.CustomFields[ItemFontFamilyField] ?? "GOST type A";
        }

        public static void SetItemFontFamily(this INode legend, string fontFamily)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[ItemFontFamilyField] = fontFamily;
        }

        public static double ItemFontSize(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var itemFontSize = legend.CustomFields[ItemFontSizeField];
            // The default item text is 3.5 mm converted to pixels, smaller than the title's 5 mm
            // default. Stored text is parsed with the invariant culture, as for the title.
            return string.IsNullOrEmpty(itemFontSize) ? Conversions.FromMmToPixel(3.5) : double.Parse(itemFontSize, CultureInfo.InvariantCulture);
        }

        public static void SetItemFontSize(this INode legend, double fontSize)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));
            // Non-positive sizes are dropped, and the previous value stays in effect.
            if (fontSize <= 0)
                return;

            legend.CustomFields[ItemFontSizeField] = fontSize.ToString(CultureInfo.InvariantCulture);
        }

        public static System.Windows.Media.Color ItemFontColor(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var fontColor = legend.CustomFields[ItemFontColorField];
            // This pairs with SetItemFontColor in the same way as the title color pair: an absent
            // value means black.
            return string.IsNullOrEmpty(fontColor) ? System.Windows.Media.Colors.Black : ColorExtensions.FromArgb(int.Parse(fontColor));
        }

        public static void SetItemFontColor(this INode legend, System.Windows.Media.Color fontColor)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[ItemFontColorField] = fontColor.ToArgb().ToString();
        }

        public static bool ItemFontIsItalic(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            return bool.Parse(legend.CustomFields[ItemFontIsItalicField] ?? "False");
        }

        public static void SetItemFontIsItalic(this INode legend, bool isItalic)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[ItemFontIsItalicField] = isItalic.ToString();
        }

        public static bool ItemFontIsBold(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            // The item style flags follow the title flags: null means false, and stored text must
            // parse as a boolean.
            return bool.Parse(legend.CustomFields[ItemFontIsBoldField] ?? "False");
        }

        public static void SetItemFontIsBold(this INode legend, bool isBold)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[ItemFontIsBoldField] = isBold.ToString();
        }

        public static Guid? TargetViewFrameId(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var targetViewFrameId = legend.CustomFields[TargetViewFrameIdField];
            // Null or empty means the legend has no target view frame, so the getter returns null.
            // Any other text must be a valid GUID, or Guid.Parse throws.
            return string.IsNullOrEmpty(targetViewFrameId) ? (Guid?) null : Guid.Parse(targetViewFrameId);
        }

        public static void SetTargetViewFrameId(this INode legend, Guid? targetViewFrameId)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            if (targetViewFrameId != null)
            {
                // Guid.ToString() writes the default hyphenated format, which Guid.Parse in the
                // getter reads back.
                legend.CustomFields[TargetViewFrameIdField] = targetViewFrameId.Value.ToString();
                return;
            }

            // Passing null writes null into the field, so the getter reports no target again.
            legend.CustomFields[TargetViewFrameIdField] = null;
        }

        public static bool DisplaysRibItems(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var value = legend.CustomFields[DisplayRibItemsField];
            // A missing value counts as true, so rib items are shown until explicitly switched
            // off.
            return string.IsNullOrEmpty(value) || bool.Parse(value);
        }

        public static void SetDisplayRibItems(this INode legend, bool value)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[DisplayRibItemsField] = value.ToString();
        }

        public static bool DisplayNodes(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var value = legend.CustomFields[DisplayNodesField];
            // Nodes default to shown, the same as rib items.
            return string.IsNullOrEmpty(value) || bool.Parse(value);
        }

        public static void SetDisplayNodes(this INode legend, bool value)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[DisplayNodesField] = value.ToString();
        }

        public static bool DisplayRibLayers(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var value = legend.CustomFields[DisplayLayersField];
            // Unlike rib items and nodes, rib layers default to hidden: only a stored value
            // parsing as true turns them on.
            return !string.IsNullOrEmpty(value) && bool.Parse(value);
        }

        public static void SetDisplayRibLayers(this INode legend, bool value)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            legend.CustomFields[DisplayLayersField] = value.ToString();
        }

        public static int ColumnCount(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            // With nothing stored the legend has one column. The getter does not clamp stored
            // text, so it returns whatever integer the field holds.
            var result = 1;
            var value = legend.CustomFields[ColumnCountField];
            if (!string.IsNullOrEmpty(value))
                result = int.Parse(value, CultureInfo.InvariantCulture);
            return result;
        }

        public static void SetColumnCount(this INode legend, int columnCount)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            // Counts below 1 are ignored, so SetColumnCount(0) leaves the previous count, or the
            // default of 1, in effect.
            if (columnCount < 1)
                return;

            legend.CustomFields[ColumnCountField] = columnCount.ToString(CultureInfo.InvariantCulture);
        }


        public static double ItemsScale(this INode legend)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));

            var itemFontSize = legend.CustomFields[ItemsScaleField];
            // The default goes through Conversions.FromScreenScale, but a stored value is returned
            // exactly as parsed, without that conversion.
            return string.IsNullOrEmpty(itemFontSize)
                ? Conversions.FromScreenScale(DefaultItemsScale)
                : double.Parse(itemFontSize, CultureInfo.InvariantCulture);
        }

        public static void SetItemsScale(this INode legend, double scale)
        {
            if (legend == null)
                throw new ArgumentNullException(nameof(legend));
            // A zero or negative scale is ignored and the previous value is kept.
            if (scale <= 0)
                return;

            legend.CustomFields[ItemsScaleField] = scale.ToString(CultureInfo.InvariantCulture);
        }

    }
}
