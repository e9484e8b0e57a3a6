/*
 * Stores and reads indicator settings for visual objects as strings in their CustomFields, with
 * IPropertyBag entries under the same keys used as a typed cache. The getters parse the stored
 * text, usually with the invariant culture, and return an IndicatorOptions.Default value when
 * nothing is stored. Several getters also put the parsed value into the property bag, and later
 * calls read it back when HasAttachedProperty or a non-null bag entry says it is there. Every
 * setter that touches a cached key writes the bag entry as well as the custom field, or sets it to
 * null, so the two stores stay in step. The same pattern covers indicator membership, font,
 * background, placement, reference mark and, for IRib, segment placement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Extension methods only, with no state of their own; all data lives on the passed object in
    /// its CustomFields string store and its IPropertyBag indexer, both keyed by the constants
    /// below.
    /// </summary>
    public static class ObjectWithIndicators
    {
        /// <summary>
        /// Keys for the reference mark and segment values; each key names both the persisted custom
        /// field and the cached property-bag entry, so renaming one breaks reading data saved under
        /// the old name.
        /// </summary>
        public const string IndicatorRefMarkThicknessField = "IndicatorRefMarkThickness";
        public const string IndicatorSegmentIField = "IndicatorSegmentI";
        public const string IndicatorSegmentOffsetField = "IndicatorSegmentOffset";
        public const string IndicatorRefMarkYField = "IndicatorRefMarkY";
        public const string IndicatorRefMarkXField = "IndicatorRefMarkX";

        /// <summary>
        /// Keys for location, font, background and the indicator list. Only the location
        /// coordinates and the indicator list use the property-bag cache; the font, background and
        /// location-enum fields are read straight from CustomFields on each call.
        /// </summary>
        public const string IndicatorLocationYField = "IndicatorLocationY";
        public const string IndicatorLocationXField = "IndicatorLocationX";
        public const string IndicatorLocationField = "IndicatorLocation";
        public const string IndicatorBackgroundField = "IndicatorBackgroundColor";
        public const string IndicatorFontIsItalicField = "IndicatorFontIsItalic";
        public const string IndicatorFontIsBoldField = "IndicatorFontIsBold";
        public const string IndicatorFontColorField = "IndicatorFontColor";
        public const string IndicatorFontSizeField = "IndicatorFontSize";
        public const string IndicatorFontFamilyField = "IndicatorFontFamily";
        public const string IndicatorsField = "Indicators";

        /// <summary>
        /// Answers from the cached HashSet when one is present; otherwise it parses the persisted
        /// list once, caches it and then answers. A null object throws ArgumentNullException.
        /// </summary>
        public static bool HasIndicator(this IVisualObjectWithIndicators visualObject, Guid indicatorId)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            // A non-null bag entry is taken to be the HashSet stored below; SetHasIndicator and
            // ClearIndicators set it to null so that a changed list is parsed again on the next
            // call.
            if (visualObject[IndicatorsField] != null)
            {
                return ((HashSet<Guid>)visualObject[IndicatorsField]).Contains(indicatorId);
            }

            // The persisted form is a ';'-separated list of GUID strings, for example "a;b" for
            // two ids; a null or empty field means the object has no indicators.
            var indicatorsStr = visualObject.CustomFields[IndicatorsField];
            if (string.IsNullOrEmpty(indicatorsStr))
            {
                return false;
            }

            var indicatorsStrs = indicatorsStr.Split(';');
            var hashSet = new HashSet<Guid>();
            // Guid.Parse throws FormatException on any entry that is not a GUID, including an
            // empty piece from a trailing or doubled ';'. Repeated ids collapse into one set
            // entry.
            for (var i = 0; i < indicatorsStrs.Length; i++)
            {
                var guid = Guid.Parse(indicatorsStrs[i]);
                if (!hashSet.Contains(guid))
                {
                    hashSet.Add(guid);
                }
            }

            ((IPropertyBag)visualObject)[IndicatorsField] = hashSet;
            // The set is cached before the lookup, so later calls for any id on the same object
            // skip the parsing.
            return hashSet.Contains(indicatorId);
        }

        /// <summary>
        /// Rebuilds the ';' list without indicatorId, then appends it at the end if hasIndicator is
        /// true. For example "A;B" with A and true gives "B;A", and with false gives "B". Every
        /// copy of the id is dropped, so the list holds at most one copy of it afterwards.
        /// </summary>
        public static void SetHasIndicator(this IVisualObjectWithIndicators visualObject, Guid indicatorId, bool hasIndicator)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            // A missing field is treated as an empty list; each kept GUID is written back through
            // StringBuilder.Append, which uses the GUID's default string form.
            var indicatorsStr = visualObject.CustomFields[IndicatorsField] ?? "";
            var builder = new StringBuilder();
            if (!string.IsNullOrEmpty(indicatorsStr))
            {
                var indicatorsStrs = indicatorsStr.Split(';');
                for (var i = 0; i < indicatorsStrs.Length; i++)
                {
                    var guid = Guid.Parse(indicatorsStrs[i]);
                    if (guid != indicatorId)
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(';');
                        }

                        builder.Append(guid);
                    }
                }
            }

            // The separator is only added when something came before, so no leading ';' is
            // written; an empty list plus a new id gives just that id.
            if (hasIndicator)
            {
                if (builder.Length > 0)
                {
                    builder.Append(';');
                }

                builder.Append(indicatorId);
            }

            ((IPropertyBag)visualObject)[IndicatorsField] = null;
            // The cache is cleared before the text is written, so HasIndicator parses this new
            // string on its next call instead of returning a stale set. Removing the last id
            // stores an empty string, which HasIndicator reads as no indicators.
            visualObject.CustomFields[IndicatorsField] = builder.ToString();
        }

        /// <summary>
        /// Removes every indicator by nulling both the cached set and the persisted list;
        /// HasIndicator then returns false for every id.
        /// </summary>
        public static void ClearIndicators(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            ((IPropertyBag)visualObject)[IndicatorsField] = null;
            visualObject.CustomFields[IndicatorsField] = null;
        }
        
        /// <summary>
        /// Only a null field falls back to the default family; an empty string stored by the setter
        /// is returned as it is.
        /// </summary>
        public static string IndicatorsFontFamily(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            return visualObject.CustomFields[IndicatorFontFamilyField] ?? IndicatorOptions.Default.DefaultFontFamily;
        }

        /// <summary>
        /// Stores the family name without checking it; passing null brings back the default on the
        /// next read.
        /// </summary>
        public static void SetIndicatorsFontFamily(this IVisualObjectWithIndicators visualObject, string fontFamily)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            visualObject.CustomFields[IndicatorFontFamilyField] = fontFamily;
        }

        /// <summary>
        /// Parses the stored size with the invariant culture, so "12.5" reads as 12.5 on any
        /// machine; a null or empty field gives the default size. Text that is not a number throws.
        /// </summary>
        public static double IndicatorsFontSize(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            var fieldValue = visualObject.CustomFields[IndicatorFontSizeField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                return double.Parse(fieldValue, CultureInfo.InvariantCulture);
            }

            return IndicatorOptions.Default.DefaultFontSize;
        }

        /// <summary>
        /// Writes with the invariant culture to match the getter, so a value written on one locale
        /// reads back the same on another.
        /// </summary>
        public static void SetIndicatorsFontSize(this IVisualObjectWithIndicators visualObject, double fontSize)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            visualObject.CustomFields[IndicatorFontSizeField] = fontSize.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The colour is stored as the integer produced by ToArgb and rebuilt with
        /// ColorExtensions.FromArgb; a null or empty field gives the default colour.
        /// </summary>
        public static Color IndicatorsFontColor(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            var fieldValue = visualObject.CustomFields[IndicatorFontColorField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                // int.Parse here uses the current culture while the setter writes with the
                // invariant one; plain integer text reads the same under both in the usual
                // cultures.
                return ColorExtensions.FromArgb(int.Parse(fieldValue));
            }

            return IndicatorOptions.Default.DefaultFontColor;
        }

        public static void SetIndicatorsFontColor(this IVisualObjectWithIndicators visualObject, Color fontColor)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            visualObject.CustomFields[IndicatorFontColorField] = fontColor.ToArgb().ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the exact text "True", as written by bool.ToString, reads as bold; any other
        /// non-empty text reads as false, and null or empty gives the default.
        /// </summary>
        public static bool IndicatorsFontIsBold(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            var fieldValue = visualObject.CustomFields[IndicatorFontIsBoldField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                return fieldValue == "True";
            }

            return IndicatorOptions.Default.DefaultFontIsBold;
        }

        /// <summary>
        /// bool.ToString writes "True" or "False", the forms the getter compares against.
        /// </summary>
        public static void SetIndicatorsFontIsBold(this IVisualObjectWithIndicators visualObject, bool isBold)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            visualObject.CustomFields[IndicatorFontIsBoldField] = isBold.ToString();
        }

        /// <summary>
        /// Same rules as the bold flag: exact "True" is italic, other non-empty text is not, and
        /// null or empty uses the default.
        /// </summary>
        public static bool IndicatorsFontIsItalic(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            var fieldValue = visualObject.CustomFields[IndicatorFontIsItalicField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                return fieldValue == "True";
            }

            return IndicatorOptions.Default.DefaultFontIsItalic;
        }

        /// <summary>
        /// Writes "True" or "False" for the italic getter to compare.
        /// </summary>
        public static void SetIndicatorsFontIsItalic(this IVisualObjectWithIndicators visualObject, bool isItalic)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            visualObject.CustomFields[IndicatorFontIsItalicField] = isItalic.ToString();
        }

        /// <summary>
        /// Three states are kept apart. A stored integer is a colour, an empty string means no
        /// background and returns null, and a missing (null) field means the default background.
        /// </summary>
        public static Color? IndicatorsBackground(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            var fieldValue = visualObject.CustomFields[IndicatorBackgroundField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                return ColorExtensions.FromArgb(int.Parse(fieldValue));
            }

            // Reached only for null or empty; the empty string is the explicit "no background"
            // marker that SetIndicatorsBackground writes for null.
            if (fieldValue == "")
            {
                return null;
            }
            else
            {
                return IndicatorOptions.Default.DefaultBackgroundColor;
            }
        }

        /// <summary>
        /// Writing "" rather than null for a null colour keeps "no background" distinct from "never
        /// set", which the getter would turn into the default.
        /// </summary>
        public static void SetIndicatorsBackground(this IVisualObjectWithIndicators visualObject, Color? backgroundColor)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (backgroundColor.HasValue)
            {
                visualObject.CustomFields[IndicatorBackgroundField] = backgroundColor.Value.ToArgb().ToString();
            }
            else
            {
                visualObject.CustomFields[IndicatorBackgroundField] = "";
            }
        }

        /// <summary>
        /// HasField tells a stored value from a missing one. Only "Top" and "Bottom" map to enum
        /// values; any other text, including the "" the setter can write, gives the default
        /// location.
        /// </summary>
        public static IndicatorLocations IndicatorsLocation(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (visualObject.CustomFields.HasField(IndicatorLocationField))
            {
                switch (visualObject.CustomFields[IndicatorLocationField])
                {
                    case "Top":
                    {
                        return IndicatorLocations.Top;
                    }

                    case "Bottom":
                    {
                        return IndicatorLocations.Bottom;
                    }

                    default:
                    {
                        return IndicatorOptions.Default.DefaultLocation;
                    }
                }
            }
            else
            {
                return IndicatorOptions.Default.DefaultLocation;
            }
        }

        /// <summary>
        /// Enum values other than Top and Bottom are saved as "", which the getter later reads as
        /// the default location rather than the value passed in.
        /// </summary>
        public static void SetIndicatorsLocation(this IVisualObjectWithIndicators visualObject, IndicatorLocations location)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            var value = "";
            switch (location)
            {
                case IndicatorLocations.Top:
                {
                    value = "Top";
                    break;
                }

                case IndicatorLocations.Bottom:
                {
                    value = "Bottom";
                    break;
                }
            }

            visualObject.CustomFields[IndicatorLocationField] = value;
        }

        /// <summary>
        /// Returns the cached value when the property bag has the key, which may be null. Otherwise
        /// it parses the persisted text, caches the result or null, and returns it. Non-numeric
        /// text throws.
        /// </summary>
        public static double? IndicatorsX(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (visualObject.HasAttachedProperty(IndicatorLocationXField))
            {
                // The as-cast gives null both for a cached null, meaning automatic placement, and
                // for any entry that is not a double.
                return visualObject[IndicatorLocationXField] as double?;
            }
            else
            {
                var fieldValue = visualObject.CustomFields[IndicatorLocationXField];
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    var x = double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    ((IPropertyBag)visualObject)[IndicatorLocationXField] = x;
                    return x;
                }
                else
                {
                    ((IPropertyBag)visualObject)[IndicatorLocationXField] = null;
                    return null;
                }
            }
        }

        /// <summary>
        /// Updates the cache and the persisted field together; null clears the custom field and
        /// caches null, which the getter returns as "no explicit X".
        /// </summary>
        public static void SetIndicatorsX(this IVisualObjectWithIndicators visualObject, double? locationX)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            ((IPropertyBag)visualObject)[IndicatorLocationXField] = locationX;
            if (locationX.HasValue)
            {
                visualObject.CustomFields[IndicatorLocationXField] = locationX.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                visualObject.CustomFields[IndicatorLocationXField] = null;
            }
        }

        /// <summary>
        /// Same scheme as IndicatorsX for the Y coordinate: cached value first, else invariant
        /// parse of the field, with the result or null cached.
        /// </summary>
        public static double? IndicatorsY(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (visualObject.HasAttachedProperty(IndicatorLocationYField))
            {
                return visualObject[IndicatorLocationYField] as double?;
            }
            else
            {
                var fieldValue = visualObject.CustomFields[IndicatorLocationYField];
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    var x = double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    ((IPropertyBag)visualObject)[IndicatorLocationYField] = x;
                    return x;
                }
                else
                {
                    ((IPropertyBag)visualObject)[IndicatorLocationYField] = null;
                    return null;
                }
            }
        }

        /// <summary>
        /// Keeps cache and field in step for Y; null marks the coordinate as unset.
        /// </summary>
        public static void SetIndicatorsY(this IVisualObjectWithIndicators visualObject, double? locationY)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            ((IPropertyBag)visualObject)[IndicatorLocationYField] = locationY;
            if (locationY.HasValue)
            {
                visualObject.CustomFields[IndicatorLocationYField] = locationY.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                visualObject.CustomFields[IndicatorLocationYField] = null;
            }
        }

        /// <summary>
        /// Unlike the location getters, this does not return the cached value when the key is
        /// present. It re-reads the text through FieldValue and returns null when the text is
        /// missing or does not parse.
        /// </summary>
        public static double? IndicatorsRefMarkX(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (visualObject.HasAttachedProperty(IndicatorRefMarkXField))
            {
                var fieldValue = visualObject.CustomFields.FieldValue(IndicatorRefMarkXField);
                if (fieldValue == null)
                {
                    return null;
                }
                else
                {
                    // Any parse failure becomes null here, but on the first read, taken through
                    // the else branch below, the same bad text throws from double.Parse.
                    try
                    {
                        return double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            else
            {
                // First read: parse the indexer value, then cache the number or null so that later
                // calls take the branch above.
                var fieldValue = visualObject.CustomFields[IndicatorRefMarkXField];
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    var x = double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    ((IPropertyBag)visualObject)[IndicatorRefMarkXField] = x;
                    return x;
                }
                else
                {
                    ((IPropertyBag)visualObject)[IndicatorRefMarkXField] = null;
                    return null;
                }
            }
        }

        /// <summary>
        /// Writes the reference-mark X to both stores; null clears the persisted text, so the
        /// getter returns null.
        /// </summary>
        public static void SetIndicatorsRefMarkX(this IVisualObjectWithIndicators visualObject, double? locationX)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            ((IPropertyBag)visualObject)[IndicatorRefMarkXField] = locationX;
            if (locationX.HasValue)
            {
                visualObject.CustomFields[IndicatorRefMarkXField] = locationX.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                visualObject.CustomFields[IndicatorRefMarkXField] = null;
            }
        }

        /// <summary>
        /// Same two-path read as IndicatorsRefMarkX. Once the key is cached, the field is re-parsed
        /// each time and bad text gives null. Before that, the first parse throws on bad text.
        /// </summary>
        public static double? IndicatorsRefMarkY(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (visualObject.HasAttachedProperty(IndicatorRefMarkYField))
            {
                var fieldValue = visualObject.CustomFields.FieldValue(IndicatorRefMarkYField);
                if (fieldValue == null)
                {
                    return null;
                }
                else
                {
                    try
                    {
                        return double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
            else
            {
                var fieldValue = visualObject.CustomFields[IndicatorRefMarkYField];
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    var x = double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    ((IPropertyBag)visualObject)[IndicatorRefMarkYField] = x;
                    return x;
                }
                else
                {
                    ((IPropertyBag)visualObject)[IndicatorRefMarkYField] = null;
                    return null;
                }
            }
        }

        /// <summary>
        /// Writes the reference-mark Y to both stores; null clears it.
        /// </summary>
        public static void SetIndicatorsRefMarkY(this IVisualObjectWithIndicators visualObject, double? locationY)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            ((IPropertyBag)visualObject)[IndicatorRefMarkYField] = locationY;
            if (locationY.HasValue)
            {
                visualObject.CustomFields[IndicatorRefMarkYField] = locationY.Value.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                visualObject.CustomFields[IndicatorRefMarkYField] = null;
            }
        }

        /// <summary>
        /// Clears the explicit location and reference-mark coordinates in both stores; after this
        /// all four getters return null.
        /// </summary>
        public static void EnableIndicatorsAutoLocation(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            // Each call goes through the setters so that cache and persisted fields are cleared
            // together rather than one being left stale.
            SetIndicatorsX(visualObject, null);
            SetIndicatorsY(visualObject, null);
            SetIndicatorsRefMarkX(visualObject, null);
            SetIndicatorsRefMarkY(visualObject, null);
        }

        /// <summary>
        /// Returns the cached thickness when present. Otherwise it parses the field, or uses 0.5 *
        /// 0.4 = 0.2 mm converted to pixels by Conversions.FromMmToPixel, and caches the result.
        /// </summary>
        public static double IndicatorsRefMarkThickness(this IVisualObjectWithIndicators visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (visualObject.HasAttachedProperty(IndicatorRefMarkThicknessField))
            {
                // The unboxing cast assumes the bag holds a double; a null or other type stored
                // under this key would throw here.
                return (double)visualObject[IndicatorRefMarkThicknessField];
            }
            else
            {
                var fieldValue = visualObject.CustomFields[IndicatorRefMarkThicknessField];
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    var v = double.Parse(fieldValue, CultureInfo.InvariantCulture);
                    ((IPropertyBag)visualObject)[IndicatorRefMarkThicknessField] = v;
                    return v;
                }
                else
                {
                    ((IPropertyBag)visualObject)[IndicatorRefMarkThicknessField] = Conversions.FromMmToPixel(0.5 * 0.4);
                    return Conversions.FromMmToPixel(0.5 * 0.4);
                }
            }
        }

        /// <summary>
        /// Negative thickness is ignored and both stores keep their old value; zero and positive
        /// values are written to the cache and, with the invariant culture, to the field.
        /// </summary>
        public static void SetIndicatorsRefMarkThickness(this IVisualObjectWithIndicators visualObject, double thickness)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            if (thickness < 0)
            {
                return;
            }

            ((IPropertyBag)visualObject)[IndicatorRefMarkThicknessField] = thickness;
            visualObject.CustomFields[IndicatorRefMarkThicknessField] = thickness.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Segment index for a rib, with -1 when none is stored. A parsed or default value is
        /// cached, so later calls return it from the property bag.
        /// </summary>
        public static int IndicatorsSegmentIndex(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (rib.HasAttachedProperty(IndicatorSegmentIField))
            {
                // Unboxes to int; the setter and the parse path only ever cache int values under
                // this key.
                return (int)rib[IndicatorSegmentIField];
            }

            var fieldValue = rib.CustomFields[IndicatorSegmentIField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                var v = int.Parse(fieldValue, CultureInfo.InvariantCulture);
                ((IPropertyBag)rib)[IndicatorSegmentIField] = v;
                return v;
            }

            ((IPropertyBag)rib)[IndicatorSegmentIField] = -1;
            return -1;
        }

        /// <summary>
        /// Stores any index, including negative values, in both the cache and the persisted field
        /// with the invariant culture.
        /// </summary>
        public static void SetIndicatorsSegmentIndex(this IRib rib, int segmentIndex)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            ((IPropertyBag)rib)[IndicatorSegmentIField] = segmentIndex;
            rib.CustomFields[IndicatorSegmentIField] = segmentIndex.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Segment offset for a rib, defaulting to 0; the parsed or default value is cached as a
        /// double so the unboxing cast above works on later calls.
        /// </summary>
        public static double IndicatorsSegmentOffset(this IRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (rib.HasAttachedProperty(IndicatorSegmentOffsetField))
            {
                return (double)rib[IndicatorSegmentOffsetField];
            }

            var fieldValue = rib.CustomFields[IndicatorSegmentOffsetField];
            if (!string.IsNullOrEmpty(fieldValue))
            {
                var v = double.Parse(fieldValue, CultureInfo.InvariantCulture);
                ((IPropertyBag)rib)[IndicatorSegmentOffsetField] = v;
                return v;
            }

            ((IPropertyBag)rib)[IndicatorSegmentOffsetField] = 0d;
            return 0;
        }

        /// <summary>
        /// Negative offsets are clamped to zero before saving; for example -3 is stored as 0 in the
        /// cache and as "0" in the field.
        /// </summary>
        public static void SetIndicatorsSegmentOffset(this IRib rib, double offset)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            if (offset < 0)
            {
                offset = 0;
            }

            ((IPropertyBag)rib)[IndicatorSegmentOffsetField] = offset;
            rib.CustomFields[IndicatorSegmentOffsetField] = offset.ToString(CultureInfo.InvariantCulture);
        }
    }
}
