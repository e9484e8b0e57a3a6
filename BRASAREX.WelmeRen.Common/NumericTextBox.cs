using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Represents a specialized textbox control for editing floating point numbers
	/// </summary>
	/// <remarks>Handles full numeric culture settings</remarks>
	public class NumericTextBox : TextBox
	{
		/// <summary>
		/// Text equal to this marks multi-value mode, and such text is never parsed into
		/// SelectedValue.
		/// </summary>
		public const string MultiValueStr = "...";

		public static readonly DependencyProperty UnitProperty =
			DependencyProperty.Register("Unit", typeof(string), typeof(NumericTextBox), new PropertyMetadata("", OnUnitChanged));

		public static readonly DependencyProperty SelectedValueProperty =
			DependencyProperty.Register("SelectedValue", typeof(double?), typeof(NumericTextBox), new PropertyMetadata(null, OnSelectedValueChanged));

		public static readonly DependencyProperty DigitsAfterCommaProperty =
			DependencyProperty.Register("DigitsAfterComma", typeof(int), typeof(NumericTextBox), new PropertyMetadata(2, OnDigitsAfterCommaChanged));

		public static readonly DependencyProperty MoveFocusOnEnterProperty =
			DependencyProperty.Register("MoveFocusOnEnter", typeof(bool), typeof(NumericTextBox), new PropertyMetadata(true));

		private bool _errorModeIsOn;
		private bool _selectedValueIsOutdated;

		public bool TextIsEdited { get; set; }

		/// <summary>
		/// This is derived from Text alone. Setting false has no effect; the mode ends only when
		/// Text changes.
		/// </summary>
		public bool MultiValueModeIsOn
		{
			get { return Text == MultiValueStr; }
			set
			{
				if (value)
				{
					// SelectedValue is set first because its change handler rewrites Text. Writing
					// the marker afterwards keeps it visible.
					SelectedValue = null;
					Text = MultiValueStr;
				}
			}
		}

		public event EventHandler SelectedValueChanged;

		#region Properties
		private static void OnSelectedValueChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var nud = (NumericTextBox)o;
			var oldValue = e.OldValue as double?;
			var newValue = e.NewValue as double?;
			// A null old value always counts as changed. A null new value against a number also
			// differs, since CompareTo(object) ranks any double above null.
			var valueChanged = oldValue.HasValue ? oldValue.Value.CompareTo(newValue) != 0 : true;

			// if not previously edited selected value and we've had a selected text
			var stayEditing = nud.Text != "" && nud.SelectedText == nud.Text && !valueChanged;

			// Text is cleared first so DisplaySelectedValue does not mistake an old "..." for
			// multi-value mode.
			nud.Text = "";
			nud.DisplaySelectedValue();

			if (stayEditing)
				nud.SelectAll();

			// if a new value was set by user, detach the focus from the control, unless Enter will move it onward
			if (valueChanged && !(nud.TextIsEdited && nud.MoveFocusOnEnter))
				Keyboard.Focus(null);

			// While the user is editing, Enter and LostFocus raise the event themselves after
			// parsing.
			if (!nud.TextIsEdited)
				nud.RaiseSelectedValueChanged();
		}

		private static void OnUnitChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var nud = (NumericTextBox)o;

			if (!nud.TextIsEdited)
				nud.DisplaySelectedValue();
		}

		private static void OnDigitsAfterCommaChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
		{
			var nud = (NumericTextBox)o;

			if (!nud.TextIsEdited)
				nud.DisplaySelectedValue();
		}

		/// <summary>
		/// Raises a SelectedValueChanged event
		/// </summary>
		private void RaiseSelectedValueChanged()
		{
			if (SelectedValueChanged != null)
				SelectedValueChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Provides a mechanism to set selected value manually
		/// </summary>
		/// <param name="selectedValue"></param>
		/// <remarks>Raises SelectedValueChanged</remarks>
		public void SetSelectedValue(double? selectedValue)
		{
			SelectedValue = selectedValue;
			// Reruns the handler with empty args, where both values read null. This counts as a
			// change, so it clears keyboard focus and raises SelectedValueChanged when not
			// editing, even if the value was already equal.
			OnSelectedValueChanged(this, new DependencyPropertyChangedEventArgs());
		}
		#endregion


		#region Helpers
		/// <summary>
		/// Builds a version of the specified number that doesn't use scientific E+_ notation
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		private static string ToLongString(double input)
		{
			// Formats with the current culture. For example, 1.5E-05 gives digits "15" and four
			// zeros, producing "0.000015". 1.5E+20 gives "15" followed by 19 zeros.
			string str = input.ToString().ToUpper();

			if (!str.Contains("E"))
				return str;

			bool negativeNumber = false;
			if (str[0] == '-')
			{
				str = str.Remove(0, 1);
				negativeNumber = true;
			}

			// Only the first character of the culture's decimal separator is used to split the
			// mantissa.
			char sep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0];
			string[] values = str.Split('E');

			string[] leftSide = values[0].Split(sep);
			// A mantissa without a fraction, such as "1E+16", is treated as "1" with fraction "0",
			// giving digits "10".
			if (leftSide.Length == 1)
				leftSide = new string[] { values[0], "0" };

			int rightSide = int.Parse(values[1]);
			string digits = leftSide[0] + leftSide[1];
			string result;

			if (rightSide > 0)
			{
				result = digits + Zeros(rightSide - leftSide[1].Length);
			}
			else
			{
				result = "0" + sep + Zeros(rightSide + leftSide[0].Length) + digits;
				// Removes the padding that adds; for example, 1E-05 builds "0.000010" and becomes
				// "0.00001".
				result = result.TrimEnd('0');
			}

			if (negativeNumber)
				result = "-" + result;

			return result;
		}

		/// <summary>
		/// Creates a string of zeros
		/// </summary>
		/// <param name="zeroCount"></param>
		/// <returns></returns>
		private static string Zeros(int zeroCount)
		{
			// A negative count is taken as its magnitude, which the negative-exponent path relies
			// on.
			if (zeroCount < 0)
				zeroCount = Math.Abs(zeroCount);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			for (int i = 0; i < zeroCount; i++)
			{
				sb.Append("0");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Displays the newly selected value in the text representation
		/// </summary>
		private void DisplaySelectedValue()
		{
			this.ToolTip = null;

			if (MultiValueModeIsOn)
			{
				Text = MultiValueStr;
				return;
			}

			// While editing, the full unrounded value is shown without a unit so it parses back
			// unchanged. Otherwise the value is rounded; for example, 3.14159 with 2 digits and
			// unit "mm" shows "3.14 mm".
			if (TextIsEdited)
			{
				Text = SelectedValue.HasValue ? ToLongString(SelectedValue.Value) : string.Empty;
			}
			else
			{
				// round the selected value before displaying "Without E+ note"
				Text = SelectedValue.HasValue ? ToLongString(Math.Round(SelectedValue.Value, DigitsAfterComma, MidpointRounding.ToEven)) : string.Empty;
				if (!string.IsNullOrEmpty(Unit) && !string.IsNullOrEmpty(Text))
					Text = $"{Text} {Unit}";
			}
			// The tooltip always shows the unrounded value in invariant culture.
			if (SelectedValue.HasValue)
				this.ToolTip = string.Format("{0} {1}", SelectedValue.Value.ToString(System.Globalization.CultureInfo.InvariantCulture), !string.IsNullOrEmpty(Unit) ? Unit : "");
		}
		#endregion
		#region DependencyValues

		public string Unit
		{
			get { return (string)GetValue(UnitProperty); }
			set { SetValue(UnitProperty, value); }
		}

		public double? SelectedValue
		{
			get { return (double?)GetValue(SelectedValueProperty); }
			set { SetValue(SelectedValueProperty, value); }
		}

		public int DigitsAfterComma
		{
			get { return (int)GetValue(DigitsAfterCommaProperty); }
			set { SetValue(DigitsAfterCommaProperty, value); }
		}

		public bool MoveFocusOnEnter
		{
			get { return (bool)GetValue(MoveFocusOnEnterProperty); }
			set { SetValue(MoveFocusOnEnterProperty, value); }
		}

		/// <summary>
		/// Initializes a new instance of the NumericTextBox class
		/// </summary>
		public NumericTextBox()
		{
			// textbox event handlers
			GotKeyboardFocus += new KeyboardFocusChangedEventHandler(OnNumericTextBoxGotFocus);
			// A mouse click captures the mouse, so clicking also rewrites the text and selects all
			// of it.
			GotMouseCapture += new MouseEventHandler(OnNumericTextBoxGotFocus);
			LostFocus += new RoutedEventHandler(OnNumericTextBoxLostFocus);
			PreviewTextInput += new TextCompositionEventHandler(OnTextBoxPreviewTextInput);
			TextChanged += new TextChangedEventHandler(OnTextBoxTextChanged);
			KeyDown += NumericTextBoxKeyDown;

			VerticalContentAlignment = VerticalAlignment.Center;
			TextAlignment = TextAlignment.Right;
			// This limits typed input only; Text assigned from code is not cut.
			MaxLength = 15;

			// Lets the value tooltip appear even when the box is disabled.
			ToolTipService.SetShowOnDisabled(this, true);
		}

		/// <summary>
		/// Gets or sets whether there is an error with the input
		/// </summary>
		public bool ErrorModeIsOn
		{
			get { return _errorModeIsOn; }
			set
			{
				if (_errorModeIsOn == value)
					return;

				_errorModeIsOn = value;
				if (_errorModeIsOn)
				{
					this.Background = Brushes.Pink;
				}
				else
				{
					this.Background = Brushes.White;
					ErrorMessage = string.Empty;
				}

				if (ErrorModeIsOnChanged != null)
					ErrorModeIsOnChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raised when the ErrorModeIsOn value changes
		/// </summary>
		public event EventHandler ErrorModeIsOnChanged;

		/// <summary>
		/// The error message which describes the nature of the input error
		/// </summary>
		public string ErrorMessage { get; set; }
		#endregion


		#region EventHandlers

		private void OnTextBoxTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!TextIsEdited)
				return;

			// Any edit marks the value for re-reading by ReadSelectedValueFromText.
			_selectedValueIsOutdated = true;

			string val = Text.Trim();
			val = CommonUtils.ReplaceSeparatorToDouble(val);
			if (string.IsNullOrEmpty(val))
			{
				ErrorModeIsOn = false; // empty value is allowed
				return;
			}

			if (val == MultiValueStr)
			{
				ErrorModeIsOn = false; // multi value is allowed
				return;
			}

			double temp;
			// This only validates the text. SelectedValue is updated on Enter or focus loss, and
			// NumberStyles.Any also accepts signs, thousands separators and exponents.
			if (double.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out temp))
			{
				ErrorModeIsOn = false;
				return;
			}

			// The fixed Russian text is used when no language service is registered.
			ErrorMessage = IoC.Language != null ? IoC.Language.Text(NumericTextBoxTextModule.BadNumberFormatId) : "Неверный формат числа";
			ErrorModeIsOn = true;
		}

		private void OnTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// IsMatch succeeds if any part of the input matches, so only chunks with no digit,
			// '.', ',' or '-' are blocked. TextChanged flags the rest.
			if (!System.Text.RegularExpressions.Regex.IsMatch(e.Text, @"[0-9.,-]+")) // only valid characters are numerals, minus sign, and comma
				e.Handled = true;
		}

		public void OnNumericTextBoxGotFocus(object sender, RoutedEventArgs e)
		{
			if (!IsReadOnly)
				TextIsEdited = true;

			// Editing starts from the full unrounded value without the unit.
			if (!MultiValueModeIsOn)
				Text = SelectedValue.HasValue ? ToLongString(SelectedValue.Value) : "";
			else
				Text = MultiValueStr;

			SelectAll();
		}


		/// <summary>
		/// Reads the selected value from text
		/// </summary>
		public void ReadSelectedValueFromText()
		{
			// If the selected value is not being forced to update from the text, dont do it
			if (!_selectedValueIsOutdated)
				return;

			// Outside an edit the text is the rounded display form with a unit, so it is not read
			// back.
			if (!TextIsEdited)
				return;

			if (Text == MultiValueStr)
				return; // do not read multi value

			string txtTemp = Text.Replace(MultiValueStr, "");
			if (!string.IsNullOrEmpty(Unit))
				txtTemp = Text.Replace(Unit, "");
			txtTemp = CommonUtils.ReplaceSeparatorToDouble(txtTemp);
			// Text flagged as bad keeps the previous SelectedValue, and the outdated flag stays
			// set so a later read retries.
			if (!ErrorModeIsOn)
			{
				try
				{
					SelectedValue = string.IsNullOrEmpty(txtTemp) ? (double?)null : double.Parse(txtTemp, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture);
					_selectedValueIsOutdated = false;
				}
				catch (FormatException)
				{
				}
			}
		}

		public void Unfocus()
		{
			// Walks up to the nearest focusable ancestor and gives it logical focus in this scope;
			// focus becomes null if there is none.
			FrameworkElement fe = (FrameworkElement)this.Parent;
			while (fe != null && fe != null && !fe.Focusable)
				fe = (FrameworkElement)fe.Parent;
			FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this), fe);
		}

		/// <summary>
		/// Forces Windows.Input system to move input focus to the next input in sequence
		/// </summary>
		public void MoveFocusToNextControl()
		{
			TraversalRequest tRequest = new TraversalRequest(FocusNavigationDirection.Next);
			// Does nothing when keyboard focus is not on a UIElement.
			if (Keyboard.FocusedElement is UIElement keyboardFocus)
				keyboardFocus.MoveFocus(tRequest);
		}

		private void NumericTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = OnKeyDown(e.Key);
		}

		internal bool OnKeyDown(Key key)
		{
			// For a user pressing Enter, we do the following:
			// - Update the selected value
			// - If MoveFocusOnEnter, attempt to move focus to the next control in priority
			if (key == Key.Return)
			{
				// The text is parsed before the event is raised so handlers see the new value.
				ReadSelectedValueFromText();
				RaiseSelectedValueChanged();

				if (MoveFocusOnEnter)
					MoveFocusToNextControl();

				// Enter stays unhandled when focus does not move, so it reaches other handlers.
				return MoveFocusOnEnter;
			}

			return false;
		}

		public void OnNumericTextBoxLostFocus(object sender, RoutedEventArgs e)
		{
			// These run while TextIsEdited is still true, because ReadSelectedValueFromText
			// returns early otherwise and the change handler does not raise the event during
			// editing.
			ReadSelectedValueFromText();
			RaiseSelectedValueChanged();

			// Leaving the box drops any error; invalid text is replaced below by the last valid
			// value.
			ErrorModeIsOn = false;
			ErrorMessage = null;
			TextIsEdited = false;

			// Now that editing has ended, the value is redisplayed in rounded form with its unit.
			DisplaySelectedValue();
		}


		#endregion
	}
}
