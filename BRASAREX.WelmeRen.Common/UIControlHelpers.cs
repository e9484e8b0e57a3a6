/*
 * Extension methods that move values between SmartNumericTextBox controls and stored quantities.
 * Configure shows a value converted from internal to display units, with the quantity's unit and
 * digits. ReadValue converts the typed value back and hands it to a callback. The generic
 * Configure and ConfigureByValue choose between one shared value, an empty box and multi-value
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    public static class UIControlHelpers
    {
        /// <summary>
        /// visualObjects is enumerated several times and getValue is called repeatedly, so both
        /// must give the same results on each pass. An empty sequence leaves the box untouched.
        /// </summary>
        public static void Configure<T>(this SmartNumericTextBox textBox,
                                        Guid quantityId, IEnumerable<T> visualObjects,
                                        Func<T, double?> getValue, double maxError = 0.01)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException(nameof(textBox));
            }

            if (visualObjects == null)
            {
                throw new ArgumentNullException(nameof(visualObjects));
            }

            if (getValue == null)
            {
                throw new ArgumentNullException(nameof(getValue));
            }
            
            if (!visualObjects.Any())
            {
                return;
            }
             
            if (visualObjects.All(o => getValue(o).HasValue))
            {
                var firstObject = visualObjects.First();
                // Each value is compared only with the first object's. With maxError 0.01, a first
                // value of 1.0 and others of 0.992 and 1.008 all pass, so 1.0 is shown although
                // those two differ by 0.016.
                if (visualObjects.All(o => Math.Abs(getValue(o).Value - getValue(firstObject).Value) < maxError))
                {
                    textBox.Configure(quantityId, getValue(firstObject));
                }
                else
                {
                    textBox.Configure(quantityId, default(double?));
                    textBox.MultiValueModeIsOn = true;
                }
            }
            else if (visualObjects.All(o => getValue(o).HasValue == false))
            {
                textBox.Configure(quantityId, default(double?));
            }
            else
            {
                textBox.Configure(quantityId, default(double?));
                textBox.MultiValueModeIsOn = true;
            }
        }

        public static void Configure(this SmartNumericTextBox textBox,
            Guid quantityId, double? currentValue)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException(nameof(textBox));
            }

            var qService = IoC.QuantityService;
            var qUnit = qService?.QuantityUnit(quantityId);
            var qFormatting = qService?.QuantityFormatting(quantityId);
            
            // Without a quantity service, unit or formatting, the raw value is shown with no unit
            // and 5 digits after the comma.
            if (qUnit != null && qFormatting != null)
            {
                if (currentValue.HasValue)
                {
                    double displayValue = qUnit.DisplayValue(currentValue.Value);
                    double convertedToStorage = qFormatting.ValueForStorage(displayValue);
                    textBox.SetSelectedValue(convertedToStorage);
                }
                else
                {
                    textBox.SetSelectedValue(null);
                }
                textBox.Unit = qUnit.UnitStr;
                textBox.DigitsAfterComma = qFormatting.DigitsAfterCommaForDisplay;
            }
            else
            {
                textBox.SetSelectedValue(currentValue);
                textBox.Unit = "";
                textBox.DigitsAfterComma = 5;
            }
        }

        public static void ReadValue(this SmartNumericTextBox textBox,
            Guid quantityId, bool allowNullValues, Action<double?> saveAction)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException(nameof(textBox));
            }

            // The text is parsed into SelectedValue first; in multi-value mode nothing is saved.
            textBox.ReadSelectedValueFromText();
            if (!textBox.MultiValueModeIsOn)
            {
                if (textBox.SelectedValue.HasValue)
                {
                    var displayValue = textBox.SelectedValue.Value;
                    var qService = IoC.QuantityService;
                    var qUnit = qService?.QuantityUnit(quantityId);
                    var qFormatting = qService?.QuantityFormatting(quantityId);
                    if (qUnit != null && qFormatting != null)
                    {
                        // This reverses Configure's DisplayValue-then-ValueForStorage by applying
                        // ValueForStorage, then InternalValue. The value is saved only if
                        // SelectedValueIsValid, a check the branch without unit data skips.
                        double convertedValue = qFormatting.ValueForStorage(displayValue);
                        double internalValue = qUnit.InternalValue(convertedValue);
                        if (textBox.SelectedValueIsValid())
                        {
                            saveAction(internalValue);
                        }
                    }
                    else
                    {
                        saveAction(displayValue);
                    }
                }
                else if (allowNullValues)
                {
                    // An empty box saves null only when allowNullValues is true; otherwise
                    // saveAction is not called.
                    saveAction(null);
                }
            }
        }

        public static void ConfigureByValue(this SmartNumericTextBox textBox, Guid quantityId, double? currentValue)
        {
            if (textBox == null)
                throw new ArgumentNullException(nameof(textBox));
            // Unlike Configure, a null value here also turns multi-value mode on.
            if (!currentValue.HasValue)
            {
                textBox.Configure(quantityId, null);
                textBox.MultiValueModeIsOn = true;
            }
            else
            {
                textBox.Configure(quantityId, currentValue);
            }
        }
    }
}
