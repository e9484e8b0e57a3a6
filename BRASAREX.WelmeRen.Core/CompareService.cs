/*
 * Compares two ribs or two rib items field by field and reports the differences as a readable
 * list. CompareService.Compare picks a comparer for the pair's type. CompareBase walks the
 * requested fields and asks the subclass for raw values, display values, labels, units and
 * defaults. FieldsCompare decides equality on the raw strings and formats one bullet line per
 * difference, and these lines are joined with newlines into a single CompareResult.
 */
namespace BRASAREX.WelmeRen.Core
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.AirflowProperties;

    /// <summary>
    /// Outcome of a comparison: Message is empty when the objects match and otherwise holds one
    /// line per differing field.
    /// </summary>
    public class CompareResult
    {
        public bool IsEqual { get; set; }
        public string Message { get; set; } = string.Empty;
    }

    public class CompareService
    {
        #region Singleton initialization
        private static CompareService _default;

        public static CompareService Default
        {
            get { return _default ?? (_default = new CompareService()); }
        }
        #endregion

        /// <summary>
        /// Both objects must be ribs or both must be rib items; any other pairing, including a null
        /// on either side, throws. A rib paired with a non-rib falls through to the rib-item check
        /// before throwing.
        /// </summary>
        public static CompareResult Compare(IVisualObject firstObject, IVisualObject secondObject, ComparedFields[] fields)
        {
            IRib firstObjectAsRib = firstObject as IRib;
            if (firstObjectAsRib != null)
            {
                IRib secondObjectAsRib = secondObject as IRib;
                if (secondObjectAsRib != null)
                {
                    var ribsCompare = new RibsCompare();
                    return ribsCompare.Compare(firstObjectAsRib, secondObjectAsRib, fields);
                }
            }

            IRibItem firstObjectAsRibItem = firstObject as IRibItem;
            if (firstObjectAsRibItem != null)
            {
                IRibItem secondObjectAsRibItem = secondObject as IRibItem;
                if (secondObjectAsRibItem != null)
                {
                    var ribItemsCompare = new RibItemsCompare();
                    return ribItemsCompare.Compare(firstObjectAsRibItem, secondObjectAsRibItem, fields);
                }
            }

            throw new Exception("Incorrect objects types");
        }
    }

    /// <summary>
    /// Base for per-type comparers: subclasses describe each field through the abstract members,
    /// and Compare does the rest. Fields missing from FieldLabels or FieldUnits get an empty label
    /// or no unit.
    /// </summary>
    abstract class CompareBase
    {
        protected abstract Dictionary<ComparedFields, string> FieldLabels { get; }
        protected abstract Dictionary<ComparedFields, Guid> FieldUnits { get; }

        protected abstract string GetFieldValue(IVisualObject visualObject, ComparedFields field);

        protected abstract string GetFieldDisplayValue(IVisualObject visualObject, ComparedFields field);

        protected abstract string GetFieldDefaultValue(ComparedFields field);

        /// <summary>
        /// True when a difference should be reported by its label alone, without the two values.
        /// </summary>
        protected abstract bool GetFieldOnlyLabel(ComparedFields field);

        public CompareResult Compare(IVisualObject firstObject, IVisualObject secondObject, ComparedFields[] fields)
        {
            if (firstObject == null)
            {
                throw new ArgumentNullException(nameof(firstObject));
            }

            if (secondObject == null)
            {
                throw new ArgumentNullException(nameof(secondObject));
            }

            // An empty fields array yields IsEqual true with an empty message.
            var messages = new List<string>();
            foreach (ComparedFields field in fields)
            {
                // Equality is judged on these raw values; the display values only shape the
                // message.
                string firstValue = GetFieldValue(firstObject, field);
                string secondValue = GetFieldValue(secondObject, field);

                var fieldsCompare = new FieldsCompare
                {
                    Label = GetFieldLabel(field),
                    Unit = GetFieldUnit(field),
                    OnlyLabel = GetFieldOnlyLabel(field),
                    DefaultValue = GetFieldDefaultValue(field),
                    FirstDisplayValue = GetFieldDisplayValue(firstObject, field),
                    SecondDisplayValue = GetFieldDisplayValue(secondObject, field),
                };

                var fieldsCompareResult = fieldsCompare.Compare(firstValue, secondValue);
                
                // A differing field is counted only if it produced a message, so the final IsEqual
                // comes from the collected messages rather than directly from the per-field
                // results.
                if (!fieldsCompareResult.IsEqual && !string.IsNullOrEmpty(fieldsCompareResult.Message))
                {
                    messages.Add(fieldsCompareResult.Message);
                }
            }

            if (messages.Count > 0)
            {
                return new CompareResult
                {
                    IsEqual = false,
                    Message = string.Join("\n", messages)
                };
            }

            return new CompareResult
            {
                IsEqual = true,
            };
        }

        /// <summary>
        /// Formats a numeric field for display. With a configured unit it goes through
        /// IoC.UnitDisplayValueStr; otherwise it is printed with the invariant culture, so 2.5
        /// becomes "2.5" whatever the locale.
        /// </summary>
        protected string GetFieldValueWithUnit(double value, ComparedFields field)
        {
            if (!FieldUnits.ContainsKey(field))
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }

            return IoC.UnitDisplayValueStr(FieldUnits[field], value, true, false);
        }

        private string GetFieldLabel(ComparedFields field)
        {
            if (FieldLabels.ContainsKey(field))
            {
                return FieldLabels[field];
            }

            return string.Empty;
        }
        
        private string GetFieldUnit(ComparedFields field)
        {
            if (FieldUnits.ContainsKey(field))
            {
                return IoC.UnitStr(FieldUnits[field]);
            }
        
            return string.Empty;
        }

        /// <summary>
        /// BySurvey and UserDefined get their own captions, and every other value is shown with the
        /// design caption. The text is English or Russian according to IoC.LanguageIsEnglish.
        /// </summary>
        protected static string GetAerodynamicResistanceCalculation(AirRCalculationTypes type)
        {
            string surveyValue = IoC.LanguageIsEnglish ? "By survey" : "Воздушной съемкой";
            string designValue = IoC.LanguageIsEnglish ? "By design" : "Проектными данными";
            string userDefinedValue = IoC.LanguageIsEnglish ? "User defined" : "Вручную";

            var result = type == AirRCalculationTypes.BySurvey ? surveyValue : designValue;

            if (type == AirRCalculationTypes.UserDefined)
            {
                result = userDefinedValue;
            }

            return result;
        }
    }

    /// <summary>
    /// Compares one field's two raw values and, when they differ, fills a message template with the
    /// label and the two formatted values.
    /// </summary>
    class FieldsCompare
    {
        private const string LabelTemplate = "{LABEL}";
        private const string FirstTemplate = "{FIRST}";
        private const string SecondTemplate = "{SECOND}";
        /// <summary>
        /// Placeholders are replaced in the order label, first, second.
        /// </summary>
        private static string MessageTemplate => "∘ {LABEL}: «{FIRST}» → «{SECOND}»";
        private static string ShortMessageTemplate => "∘ {LABEL}";

        public string Label { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string Unit { get; set; } = string.Empty;
        public string FirstDisplayValue { get; set; } = string.Empty;
        public string SecondDisplayValue { get; set; } = string.Empty;
        public bool OnlyLabel { get; set; }

        public CompareResult Compare(string firstValue, string secondValue)
        {
            bool isEqual = IsEqual(firstValue, secondValue);
            return new CompareResult
            {
                IsEqual = isEqual,
                Message = !isEqual ? GetResultMessage(firstValue, secondValue) : string.Empty,
            };
        }

        private static bool IsEqual(string firstValue, string secondValue)
        {
            // Ordinal string equality: two nulls count as equal, and null differs from an empty
            // string.
            return firstValue == secondValue;
        }

        private string GetResultMessage(string firstValue, string secondValue)
        {
            // With OnlyLabel set, the message is just the bullet and the label, for example "∘
            // Length".
            string message = OnlyLabel ? ShortMessageTemplate : MessageTemplate;

            string first = GetValue(firstValue, FirstDisplayValue);
            string second = GetValue(secondValue, SecondDisplayValue);

            // Example: Label "Length", values "10" and "12" and Unit "m" give "∘ Length: «10 m» →
            // «12 m»".
            return message
                .Replace(LabelTemplate, Label)
                .Replace(FirstTemplate, first)
                .Replace(SecondTemplate, second);
        }

        private string GetValue(string value, string displayValue)
        {
            // Preference order is display value, then raw value, then DefaultValue. The unit is
            // appended after a space even to the default, so an empty value with default "-" and
            // unit "m" shows "- m".
            string result = !string.IsNullOrEmpty(displayValue) ? displayValue : value;

            result = string.IsNullOrEmpty(result) ? DefaultValue : result;

            if (string.IsNullOrEmpty(Unit))
            {
                return result;
            }

            return result + " " + Unit;
        }
    }
}
