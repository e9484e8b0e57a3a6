/*
 * Dialog that edits a PhysicalQuantityUnitFormatting in place: the constructor copies each field
 * into a control, and Save writes the controls back to the same object before closing with
 * DialogResult true. Three checkboxes each gate a paired value box by making it read-only when
 * unchecked. The constructor calls their handlers directly, so read-only states match the loaded
 * values before any click. Escape closes with DialogResult false and writes nothing back.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.SchemaEditor
{
	internal partial class UnitFormattingForm : Window
	{
		public UnitFormattingForm(PhysicalQuantityUnitFormatting formatting)
		{
			if (formatting == null)
			{
				throw new ArgumentNullException(nameof(formatting));
			}
			Formatting = formatting;

			InitializeComponent();

			_tbAfterCommaForDisplay.SelectedValue = formatting.DigitsAfterCommaForDisplay;
			_tbAfterCommaForStorage.SelectedValue = formatting.DigitsAfterCommaForStorage;
			// The checkbox is inverted: checked means trimming, so it shows the negation of
			// ShowTrailingZeros.
			_cbTrimTrailingZeros.IsChecked = !formatting.ShowTrailingZeros;
			// The checkbox is on only when a maximum is set, since null marks the option as off.
			_cbCheckMaxDigitsAfterComma.IsChecked = formatting.MaxNonZeroDigitsAfterComma != null;
			_tbMaxDigitsAfterComma.SelectedValue = formatting.MaxNonZeroDigitsAfterComma;
			CbCheckMaxDigitsAfterCommaChecked(this, null);
			_cbShowPlusSign.IsChecked = formatting.ShowPlusSign;
			_cbGroupDigits.IsChecked = formatting.GroupDigits;
			// Rounding to zero counts as enabled only for a positive threshold, so 0 or a negative
			// value leaves it unchecked.
			_cbRoundSmallValuesToZero.IsChecked = formatting.EqualToZeroValue > 0;
			_tbEqualToZeroValue.SelectedValue = formatting.EqualToZeroValue;
			CbRoundSmallValuesToZeroChecked(this, null);
			_cbRoundLargeValuesToInteger.IsChecked = formatting.RoundLargeValuesToInteger;
			_tbLargeValue.SelectedValue = formatting.LargeValue;
			CbRoundLargeValuesToIntegerChecked(this, null);
		}

		#region Поля и свойства

		public PhysicalQuantityUnitFormatting Formatting { get; private set; }

		#endregion

		#region Обработчики событий

		void WindowKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				DialogResult = false;
			}
		}

		void CbRoundSmallValuesToZeroChecked(object sender, RoutedEventArgs e) => _tbEqualToZeroValue.IsReadOnly = _cbRoundSmallValuesToZero.IsChecked != true;

		void CbRoundLargeValuesToIntegerChecked(object sender, RoutedEventArgs e) => _tbLargeValue.IsReadOnly = _cbRoundLargeValuesToInteger.IsChecked != true;

		void CbCheckMaxDigitsAfterCommaChecked(object sender, RoutedEventArgs e) => _tbMaxDigitsAfterComma.IsReadOnly = _cbCheckMaxDigitsAfterComma.IsChecked != true;

		void BtSaveClick(object sender, RoutedEventArgs e)
		{
			// An empty or invalid entry keeps the previous value instead of overwriting it.
			if (_tbAfterCommaForDisplay.SelectedValue != null && _tbAfterCommaForDisplay.SelectedValueIsValid())
			{
				// The int cast drops any fractional part, so an entry of 2.7 stores 2.
				Formatting.DigitsAfterCommaForDisplay = (int)_tbAfterCommaForDisplay.SelectedValue.Value;
			}

			if (_tbAfterCommaForStorage.SelectedValue != null && _tbAfterCommaForStorage.SelectedValueIsValid())
			{
				Formatting.DigitsAfterCommaForStorage = (int)_tbAfterCommaForStorage.SelectedValue.Value;
			}

			Formatting.ShowTrailingZeros = _cbTrimTrailingZeros.IsChecked != true;

			// An unchecked box or an empty or invalid entry both clear the limit to null.
			if (_cbCheckMaxDigitsAfterComma.IsChecked == true)
			{
				if (_tbMaxDigitsAfterComma.SelectedValue != null && _tbMaxDigitsAfterComma.SelectedValueIsValid())
				{
					Formatting.MaxNonZeroDigitsAfterComma = (int)_tbMaxDigitsAfterComma.SelectedValue.Value;
				}
				else
				{
					Formatting.MaxNonZeroDigitsAfterComma = null;
				}
			}
			else
			{
				Formatting.MaxNonZeroDigitsAfterComma = null;
			}

			Formatting.ShowPlusSign = _cbShowPlusSign.IsChecked == true;

			Formatting.GroupDigits = _cbGroupDigits.IsChecked == true;

			// Zero stands for the option being off, matching the greater-than-zero test in the
			// constructor; unchecking with 0.001 in the box stores 0.
			if (_cbRoundSmallValuesToZero.IsChecked == true)
			{
				if (_tbEqualToZeroValue.SelectedValue != null && _tbEqualToZeroValue.SelectedValueIsValid())
				{
					Formatting.EqualToZeroValue = _tbEqualToZeroValue.SelectedValue.Value;
				}
				else
				{
					Formatting.EqualToZeroValue = 0;
				}
			}
			else
			{
				Formatting.EqualToZeroValue = 0;
			}

			Formatting.RoundLargeValuesToInteger = _cbRoundLargeValuesToInteger.IsChecked == true;
			// LargeValue is stored whenever the entry is valid, even if large-value rounding is
			// unchecked.
			if (_tbLargeValue.SelectedValue != null && _tbLargeValue.SelectedValueIsValid())
			{
				Formatting.LargeValue = _tbLargeValue.SelectedValue.Value;
			}

			DialogResult = true;
		}

		#endregion
	}
}
