/*
 * Wraps a NumericTextBox in a DockPanel next to a "..." button and forwards the inner box's value,
 * unit, digit count and modes. SelectedValue is a dependency property kept in step with the inner
 * box by a two-way binding, so a change on either side reaches the other. SelectedValueIsValid
 * runs a list of validation rules in order. The Minimum/Maximum range rule always comes first, and
 * AddValidationRule appends further rules.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// NumericTextBox with validation rules and an optional "..." button on its right, shown once
    /// something handles ExtraButtonClick (for example picking the value from a handbook).
    /// </summary>
    public class SmartNumericTextBox : DockPanel
    {
        private readonly List<Func<double?, CheckResult>> _validationRules = new List<Func<double?, CheckResult>>();
        private readonly Button _extraButton = new Button { Content = "...", MinWidth = 22, Margin = new Thickness(2, 0, 0, 0), Visibility = Visibility.Collapsed };
        private EventHandler _extraButtonClick;

        public SmartNumericTextBox()
        {
            // The button is docked right and added before the text box. The text box is the last
            // child, so the DockPanel lets it fill the remaining width.
            SetDock(_extraButton, Dock.Right);
            Children.Add(_extraButton);
            Children.Add(NumericTextBox);
            // Clicks are re-raised with this control as the sender rather than the inner Button.
            _extraButton.Click += (o, e) => _extraButtonClick?.Invoke(this, EventArgs.Empty);
            // Value changes of the inner box are re-raised with this control as the sender,
            // keeping the inner event args.
            NumericTextBox.SelectedValueChanged += (o, e) => SelectedValueChanged?.Invoke(this, e);
            // Added in the constructor, so the range check always runs before any rule added
            // later.
            _validationRules.Add(CheckRange);
            // The inner box follows SelectedValue both ways, so a view may bind SelectedValue.
            NumericTextBox.SetBinding(NumericTextBox.SelectedValueProperty, new System.Windows.Data.Binding(nameof(SelectedValue)) { Source = this, Mode = System.Windows.Data.BindingMode.TwoWay });
        }

        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(nameof(SelectedValue), typeof(double?), typeof(SmartNumericTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public NumericTextBox NumericTextBox { get; } = new NumericTextBox();

        public event EventHandler SelectedValueChanged;

        public event EventHandler ExtraButtonClick
        {
            add
            {
                _extraButtonClick += value;
                // Any subscription shows the button. All subscribed handlers run on a single
                // click.
                _extraButton.Visibility = Visibility.Visible;
            }
            remove
            {
                _extraButtonClick -= value;
                // The delegate becomes null only when the last handler is removed, and only then
                // does the button collapse again.
                if (_extraButtonClick == null)
                    _extraButton.Visibility = Visibility.Collapsed;
            }
        }

        public double? SelectedValue
        {
            get => (double?)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        public string Unit
        {
            get => NumericTextBox.Unit;
            set => NumericTextBox.Unit = value;
        }

        public int DigitsAfterComma
        {
            get => NumericTextBox.DigitsAfterComma;
            set => NumericTextBox.DigitsAfterComma = value;
        }

        public bool MultiValueModeIsOn
        {
            get => NumericTextBox.MultiValueModeIsOn;
            set => NumericTextBox.MultiValueModeIsOn = value;
        }

        public bool IsReadOnly
        {
            get => NumericTextBox.IsReadOnly;
            set => NumericTextBox.IsReadOnly = value;
        }

        public void SetSelectedValue(double? selectedValue) => NumericTextBox.SetSelectedValue(selectedValue);

        public void ReadSelectedValueFromText() => NumericTextBox.ReadSelectedValueFromText();

        /// <summary>
        /// The rule gets the value in display units and reports an error through its CheckResult.
        /// </summary>
        public void AddValidationRule(Func<double?, CheckResult> rule)
        {
            _validationRules.Add(rule ?? throw new ArgumentNullException(nameof(rule)));
        }

        /// <summary>
        /// The first rule that finds an error marks the box and shows its message.
        /// </summary>
        public bool SelectedValueIsValid()
        {
            foreach (var rule in _validationRules)
            {
                // Each rule receives the current SelectedValue, which may be null.
                var result = rule(SelectedValue);
                if (result.ErrorWasFound)
                {
                    // Stops at the first failing rule, so only that rule's message is shown and
                    // later rules do not run.
                    NumericTextBox.ErrorModeIsOn = true;
                    NumericTextBox.ErrorMessage = result.ErrorMessage;
                    // The message box is optional. When none is registered, the error only marks
                    // the box.
                    IoC.MessageBox?.ShowError(result.ErrorMessage);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Bounds that SelectedValueIsValid checks (in display units); null means no bound.
        /// </summary>
        public double? Minimum { get; set; }

        public double? Maximum { get; set; }

        private CheckResult CheckRange(double? value)
        {
            // In C#, comparisons involving a null value or a null bound are false, so an empty box
            // or an unset bound passes. Example: Minimum 0 with value -1 gives the too-small
            // message with 0 formatted into it.
            if (value < Minimum)
                return new CheckResult(true, string.Format(IoC.Language.Text(NumericTextBoxTextModule.TooSmallNumberId), Minimum));
            if (value > Maximum)
                return new CheckResult(true, string.Format(IoC.Language.Text(NumericTextBoxTextModule.TooBigNumberId), Maximum));
            return new CheckResult();
        }
    }
}
