using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Grid
{
    /// <summary>
    /// Extenstions to modify grid properties.
    /// </summary>
    internal static class GridProps
    {
        /// <summary>
        /// Grid element splitter.
        /// </summary>
        public const char ElementSplitter = '#';

        /// <summary>
        /// Value splitter.
        /// </summary>
        public const char ValueSplitter = ';';

        /// <summary>
        /// Name of cell height field.
        /// </summary>
        public const string CellHeightField = @"Grid.CellHeight";

        /// <summary>
        /// Name of cell width field.
        /// </summary>
        public const string CellWidthField = @"Grid.CellWidth";

        /// <summary>
        /// Name of scale factor field.
        /// </summary>
        public const string ScaleFactorField = @"Grid.ScaleFactor";

        /// <summary>
        /// Name of vertical text location field.
        /// </summary>
        public const string VerticalTextLocationField = @"Grid.VerticalTextLocation";

        /// <summary>
        /// Name of horizontal text location field.
        /// </summary>
        public const string HorizontalTextLocationField = @"Grid.HorizontalTextLocation";

        /// <summary>
        /// Name of lines thickness field.
        /// </summary>
        public const string LineThicknessField = @"Grid.LineThickness";

        /// <summary>
        /// Name of lines color field.
        /// </summary>
        public const string LineColorField = @"Grid.LineColor";

        /// <summary>
        /// Name of text font field.
        /// </summary>
        public const string TextFontField = @"Grid.TextFont";

        /// <summary>
        /// Name of text size field.
        /// </summary>
        public const string TextSizeField = @"Grid.TextSize";

        /// <summary>
        /// Name of text is bold field.
        /// </summary>
        public const string TextIsBoldField = @"Grid.TextIsBold";

        /// <summary>
        /// Name of text is italic field.
        /// </summary>
        public const string TextIsItalicField = @"Grid.TextIsItalic";

        /// <summary>
        /// Name of text color field.
        /// </summary>
        public const string TextColorField = @"Grid.TextColor";

        /// <summary>
        /// Name of vertical azimuth field.
        /// </summary>
        public const string VerticalAzimuthField = @"Grid.VerticalAzimuth";

        /// <summary>
        /// Name of horizontal azimuth field.
        /// </summary>
        public const string HorizontalAzimuthField = @"Grid.HorizontalAzimuth";

        /// <summary>
        /// Name of the vertical titles field.
        /// </summary>
        public const string VerticalTitlesField = @"Grid.VerticalTitles";

        /// <summary>
        /// Name of the horizontal titles field.
        /// </summary>
        public const string HorizontalTitlesField = @"Grid.HorizontalTitles";

        /// <summary>
        /// Name of the hidden cells field.
        /// </summary>
        public const string HiddenCellsField = @"Grid.HiddenCells";

        /// <summary>
        /// Gets collection of hidden cells.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Hidden cells.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static HashSet<Tuple<int, int>> HiddenCells(this INode node)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));

            if (node[HiddenCellsField] != null)
            {
                // The cached object is assumed to be the set stored here or by SetHiddenCells; a
                // value of another type under this key throws on the cast.
                return (HashSet<Tuple<int, int>>)node[HiddenCellsField];
            }

            // Parsed once from the persisted text, then cached on the node so later reads skip
            // parsing.
            var result = new HashSet<Tuple<int, int>>();
            var text = node.CustomFields[HiddenCellsField];
            if (!string.IsNullOrEmpty(text))
            {
                // Text has the form "h;v#h;v", for example "2;3#4;1" gives the cells (2,3) and
                // (4,1).
                foreach (var element in text.Split(ElementSplitter))
                {
                    var values = element.Split(ValueSplitter);
                    // Elements with fewer than two values, such as an empty piece from "##", are
                    // skipped; any extra values after the second are ignored.
                    if (values.Length >= 2)
                    {
                        // Invariant culture keeps the stored text readable regardless of the
                        // user's locale; a non-numeric value throws FormatException.
                        var horizontal = int.Parse(values[0], CultureInfo.InvariantCulture);
                        var vertical = int.Parse(values[1], CultureInfo.InvariantCulture);
                        var tuple = Tuple.Create(horizontal, vertical);
                        // Duplicates in the stored text collapse into one cell.
                        if (!result.Contains(tuple))
                        {
                            result.Add(tuple);
                        }
                    }
                }
            }

            // An empty or missing field still caches an empty set, so the next call returns it
            // without reparsing.
            node[HiddenCellsField] = result;
            return result;
        }

        /// <summary>
        /// Sets hidden cells.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="hiddenCells">New values.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetHiddenCells(this INode node, params Tuple<int, int>[] hiddenCells)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            if (hiddenCells == null) throw new ArgumentNullException(nameof(hiddenCells));

            var hiddenCellsSet = new HashSet<Tuple<int, int>>();

            for (int i = 0; i < hiddenCells.Length; i++)
            {
                var tuple = hiddenCells[i];
                // Only cells with both indexes at least 1 are kept, so zero or negative indexes
                // are dropped silently; a null entry throws here.
                if (tuple.Item1 >= 1 && tuple.Item2 >= 1 && !hiddenCellsSet.Contains(tuple))
                {
                    hiddenCellsSet.Add(tuple);
                }
            }

            // Set order is not guaranteed, so the persisted text may list cells in a different
            // order than given.
            var hiddenCellsList = hiddenCellsSet.ToList();
            var builder = new StringBuilder();
            for (int i = 0; i < hiddenCellsList.Count; i++)
            {
                var tuple = hiddenCellsList[i];
                // Separator goes only between elements, so an empty set persists as an empty
                // string.
                if (i > 0)
                {
                    builder.Append(ElementSplitter);
                }

                builder.Append(tuple.Item1.ToString(CultureInfo.InvariantCulture));
                builder.Append(ValueSplitter);
                builder.Append(tuple.Item2.ToString(CultureInfo.InvariantCulture));
            }

            // Persisted text and cached set are written together so that reads through HiddenCells
            // stay consistent with the stored field.
            node.CustomFields[HiddenCellsField] = builder.ToString();
            node[HiddenCellsField] = hiddenCellsSet;
        }

        /// <summary>
        /// Gets horizontal titles of the grid.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Texts.</returns>
        /// <exception cref="ArgumentNullException">One of data parameters is null.</exception>
        public static IList<string> HorizontalTitles(this INode node)
        {
            return node.ReadTitles(HorizontalTitlesField);
        }

        /// <summary>
        /// Sets horizontal titles of the grid.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="titles">New values.</param>
        /// <exception cref="ArgumentNullException">One of data parameters is null.</exception>
        public static void SetHorizontalTitles(this INode node, params string[] titles)
        {
            node.SetTitles(HorizontalTitlesField, titles);
        }

        /// <summary>
        /// Gets vertical titles of the grid.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Texts.</returns>
        /// <exception cref="ArgumentNullException">One of data parameters is null.</exception>
        public static IList<string> VerticalTitles(this INode node)
        {
            return node.ReadTitles(VerticalTitlesField);
        }

        /// <summary>
        /// Sets vertical titles of the grid.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="titles">New values.</param>
        /// <exception cref="ArgumentNullException">One of data parameters is null.</exception>
        public static void SetVerticalTitles(this INode node, params string[] titles)
        {
            node.SetTitles(VerticalTitlesField, titles);
        }

        /// <summary>
        /// Sets properties for titles.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="titles">New values.</param>
        /// <exception cref="ArgumentNullException">One of data parameters is null.</exception>
        private static void SetTitles(this INode node, string fieldName, params string[] titles)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            if (titles == null) throw new ArgumentNullException(nameof(titles));

            var builder = new StringBuilder();
            for (int i = 0; i < titles.Length; i++)
            {
                // The element splitter is replaced by a space so a title cannot split into two on
                // reload, for example "A#1" is stored as "A 1"; a null title throws here.
                var title = titles[i].Replace(ElementSplitter, ' ');
                // The caller's array is modified in place so the cached list matches the persisted
                // text.
                titles[i] = title;

                if (i > 0) builder.Append(ElementSplitter);
                builder.Append(title);
            }

            node.CustomFields[fieldName] = builder.ToString();
            // A copy of the array is cached, so later changes to the caller's array do not reach
            // the cache.
            node[fieldName] = titles.ToList();
        }

        /// <summary>
        /// Reads titles.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>Titles list.</returns>
        /// <exception cref="ArgumentNullException">One of data parameters is null.</exception>
        private static IList<string> ReadTitles(this INode node, string fieldName)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));

            // Callers get the cached list itself, so changing it alters the cached titles without
            // updating the persisted field.
            if (node[fieldName] != null)
            {
                return (List<string>)node[fieldName];
            }

            var result = new List<string>();
            var field = node.CustomFields[fieldName];
            // An empty field yields no titles, so a single empty title saved by SetTitles reads
            // back as an empty list.
            if (!string.IsNullOrEmpty(field))
            {
                result.Clear();
                var strings = field.Split(ElementSplitter);
                foreach (var s in strings)
                {
                    result.Add(s);
                }
            }

            node[fieldName] = result;
            return result;
        }

        /// <summary>
        /// Gets horizontal azimuth.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Azimuth in degrees.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double HorizontalAzimuth(this INode node)
        {
            // Horizontal lines default to 90 degrees and vertical ones to 0, so an unset grid is
            // axis-aligned.
            const double defaultValue = 90.0;
            return node.DoubleValue(HorizontalAzimuthField, defaultValue);
        }

        /// <summary>
        /// Sets horizontal azimuth.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="azimuth">New value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetHorizontalAzimuth(this INode node, double azimuth)
        {
            // Values outside [0, 360) are ignored without error and the previous azimuth stays,
            // for example 360 is not normalized to 0.
            if (azimuth < 0.0 || azimuth >= 360.0) return;
            node.SetDoubleValue(HorizontalAzimuthField, azimuth);
        }

        /// <summary>
        /// Gets vertical azimuth.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Azimuth in degrees.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double VerticalAzimuth(this INode node)
        {
            const double defaultValue = 0.0;
            return node.DoubleValue(VerticalAzimuthField, defaultValue);
        }

        /// <summary>
        /// Sets vertical azimuth.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="azimuth">New value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetVerticalAzimuth(this INode node, double azimuth)
        {
            if (azimuth < 0.0 || azimuth >= 360.0) return;
            node.SetDoubleValue(VerticalAzimuthField, azimuth);
        }

        /// <summary>
        /// Gets text color.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Text color.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static Color TextColor(this INode node)
        {
            // Colors are stored as a packed ARGB integer; opaque black is used when the field is
            // missing.
            var argb = node.IntegerValue(TextColorField, Colors.Black.ToArgb());
            return ColorExtensions.FromArgb(argb);
        }

        /// <summary>
        /// Sets text color.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="color">New value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetTextColor(this INode node, Color color)
        {
            node.SetIntegerValue(TextColorField, color.ToArgb());
        }

        /// <summary>
        /// If text is italic.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>True if is italic.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static bool TextIsItalic(this INode node)
        {
            const bool defaultValue = false;
            return node.BooleanValue(TextIsItalicField, defaultValue);
        }

        /// <summary>
        /// Sets text is italic.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="isItalic">True if text is italic.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetTextIsItalic(this INode node, bool isItalic)
        {
            node.SetBooleanValue(TextIsItalicField, isItalic);
        }

        /// <summary>
        /// If text is bold.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>True if is bold.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static bool TextIsBold(this INode node)
        {
            const bool defaultValue = false;
            return node.BooleanValue(TextIsBoldField, defaultValue);
        }

        /// <summary>
        /// Sets text is bold.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="isBold">True if text is bold.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetTextIsBold(this INode node, bool isBold)
        {
            node.SetBooleanValue(TextIsBoldField, isBold);
        }

        /// <summary>
        /// Gets text size.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Text size.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double TextSize(this INode node)
        {
            // Default sizes are given in millimetres and converted to pixels when read.
            var defaultValue = Conversions.FromMmToPixel(5.0);
            return node.DoubleValue(TextSizeField, defaultValue);
        }

        /// <summary>
        /// Sets text size.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="textSize">Text size.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetTextSize(this INode node, double textSize)
        {
            // Zero or negative sizes are ignored and the previous value is kept.
            if (textSize <= 0.0) return;
            node.SetDoubleValue(TextSizeField, textSize);
        }

        /// <summary>
        /// Gets text font.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Text font.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static string TextFont(this INode node)
        {
            // Used as the font key when no font field has been stored.
            const string defaultKey = "GOST type A";
            return node.StringValue(TextFontField, defaultKey);
        }

        /// <summary>
        /// Sets text font.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="textFont">Text font.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetTextFont(this INode node, string textFont)
        {
            if (textFont == null) throw new ArgumentNullException(nameof(textFont));

            node.SetStringValue(TextFontField, textFont);
        }

        /// <summary>
        /// Gets line color.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Line color.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static Color LineColor(this INode node)
        {
            var argb = node.IntegerValue(LineColorField, Colors.Black.ToArgb());
            return ColorExtensions.FromArgb(argb);
        }

        /// <summary>
        /// Sets line color.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="color">New value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetLineColor(this INode node, Color color)
        {
            node.SetIntegerValue(LineColorField, color.ToArgb());
        }

        /// <summary>
        /// Gets lines thickness.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Thickness.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double LineThickness(this INode node)
        {
            var defaultValue = Conversions.FromMmToPixel(0.2);
            return node.DoubleValue(LineThicknessField, defaultValue);
        }

        /// <summary>
        /// Sets line thickness.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="thickness">Line thickness.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetLineThickness(this INode node, double thickness)
        {
            // Non-positive thickness is ignored and the previous value is kept.
            if (thickness <= 0.0) return;
            node.SetDoubleValue(LineThicknessField, thickness);
        }

        /// <summary>
        /// Gets cell height.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Height.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double CellHeight(this INode node)
        {
            return node.DoubleValue(CellHeightField, 50.0);
        }

        /// <summary>
        /// Sets cell height.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="height">Cell height.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetCellHeight(this INode node, double height)
        {
            // Non-positive dimensions are ignored so a cell never becomes empty or inverted.
            if (height <= 0.0) return;
            node.SetDoubleValue(CellHeightField, height);
        }

        /// <summary>
        /// Gets cell width.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Width.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double CellWidth(this INode node)
        {
            return node.DoubleValue(CellWidthField, 200.0);
        }

        /// <summary>
        /// Sets cell width.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="width">Cell width.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetCellWidth(this INode node, double width)
        {
            if (width <= 0.0) return;
            node.SetDoubleValue(CellWidthField, width);
        }

        /// <summary>
        /// Sets scale factor.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="scaleFactor">Scale factor.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetScaleFactor(this INode node, double scaleFactor)
        {
            // Non-positive factors are ignored and the previous factor is kept.
            if (scaleFactor <= 0.0) return;
            node.SetDoubleValue(ScaleFactorField, scaleFactor);
        }

        /// <summary>
        /// Gets scale factor.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Factor.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static double GetScaleFactor(this INode node)
        {
            return node.DoubleValue(ScaleFactorField, 1.0);
        }

        /// <summary>
        /// Gets vertical text location.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Location.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static GridTextLocations VerticalTextLocation(this INode node)
        {
            const int defaultValue = 0;
            // Stored integers are cast to the enum without range checking, so an unknown stored
            // number passes through unchanged.
            return (GridTextLocations)node.IntegerValue(VerticalTextLocationField, defaultValue);
        }

        /// <summary>
        /// Sets vertical text location.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="location">Location of text.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetVerticalTextLocation(this INode node, GridTextLocations location)
        {
            node.SetIntegerValue(VerticalTextLocationField, (int)location);
        }

        /// <summary>
        /// Gets horizontal text location.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <returns>Location.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static GridTextLocations HorizontalTextLocation(this INode node)
        {
            const int defaultValue = 0;
            return (GridTextLocations)node.IntegerValue(HorizontalTextLocationField, defaultValue);
        }

        /// <summary>
        /// Sets horizontal text location.
        /// </summary>
        /// <param name="node">Node to setup.</param>
        /// <param name="location">Location of text.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        public static void SetHorizontalTextLocation(this INode node, GridTextLocations location)
        {
            node.SetIntegerValue(HorizontalTextLocationField, (int)location);
        }

        /// <summary>
        /// Gets value of a double field from custom fields.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <returns>Value.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static double DoubleValue(this INode node, string fieldName, double defaultValue)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            // A cached value wins over the persisted text; the cast requires it to have been
            // stored as a double.
            if (node[fieldName] != null) return (double)node[fieldName];

            var result = defaultValue;
            var field = node.CustomFields[fieldName];
            if (!string.IsNullOrEmpty(field))
            {
                // Invariant parsing matches the invariant formatting in SetDoubleValue; malformed
                // text throws FormatException.
                result = double.Parse(field, CultureInfo.InvariantCulture);
            }

            // The default is cached but not written to the custom fields, so it is only persisted
            // once set.
            node[fieldName] = result;
            return result;
        }

        /// <summary>
        /// Sets value to a double custom field.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">Value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static void SetDoubleValue(this INode node, string fieldName, double value)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            // Persisted text and cache are always written together to keep them in step.
            node.CustomFields[fieldName] = value.ToString(CultureInfo.InvariantCulture);
            node[fieldName] = value;
        }

        /// <summary>
        /// Gets value of an integer field from custom fields.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <returns>Value.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static int IntegerValue(this INode node, string fieldName, int defaultValue)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            // The cast requires a boxed int in the cache; a value of another type throws.
            if (node[fieldName] != null) return (int)node[fieldName];

            var result = defaultValue;
            var field = node.CustomFields[fieldName];
            if (!string.IsNullOrEmpty(field))
            {
                result = int.Parse(field, CultureInfo.InvariantCulture);
            }

            node[fieldName] = result;
            return result;
        }

        /// <summary>
        /// Sets value to an integer custom field.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">Value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static void SetIntegerValue(this INode node, string fieldName, int value)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            node.CustomFields[fieldName] = value.ToString(CultureInfo.InvariantCulture);
            node[fieldName] = value;
        }

        /// <summary>
        /// Gets value of a string.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <returns>Value.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static string StringValue(this INode node, string fieldName, string defaultValue)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            // An empty stored string falls back to the default, because empty fields are treated
            // as unset.
            if (node[fieldName] != null) return (string)node[fieldName];

            var result = defaultValue;
            var field = node.CustomFields[fieldName];
            if (!string.IsNullOrEmpty(field))
            {
                result = field;
            }

            node[fieldName] = result;
            return result;
        }

        /// <summary>
        /// Sets value to a string custom field.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">Value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static void SetStringValue(this INode node, string fieldName, string value)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            node.CustomFields[fieldName] = value;
            node[fieldName] = value;
        }

        /// <summary>
        /// Gets value of a boolean field from custom fields.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="defaultValue">Default value.</param>
        /// <returns>Value.</returns>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static bool BooleanValue(this INode node, string fieldName, bool defaultValue)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            if (node[fieldName] != null) return (bool)node[fieldName];

            var result = defaultValue;
            var field = node.CustomFields[fieldName];
            if (!string.IsNullOrEmpty(field))
            {
                // Accepts the "True" or "False" text written by SetBooleanValue,
                // case-insensitively; other text throws FormatException.
                result = bool.Parse(field);
            }

            node[fieldName] = result;
            return result;
        }

        /// <summary>
        /// Sets value to an boolean custom field.
        /// </summary>
        /// <param name="node">Node to handle.</param>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">Value.</param>
        /// <exception cref="ArgumentNullException">Property is null.</exception>
        private static void SetBooleanValue(this INode node, string fieldName, bool value)
        {
            if (node == null) throw new ArgumentNullException(nameof(node));
            // Boolean text does not depend on culture, so no format provider is needed.
            node.CustomFields[fieldName] = value.ToString();
            node[fieldName] = value;
        }
    }
}
