/*
 * Shows the options dialog: every registered options form is initialised and listed in OrderIndex
 * order, and the list selection decides which form is displayed. The static SelectedFormId is read
 * when the list is filled to preselect a form, falling back to the first. OK saves every form and
 * the options, then refreshes the scene, navigator and indicators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using BRASAREX;

namespace BRASAREX
{
	/// <summary>
	/// Логика взаимодействия для OptionsForm.xaml
	/// </summary>
	internal partial class OptionsForm : Window
	{
		/// <summary>
		/// Kept in the same order as the list box items, so a list index maps straight to a form.
		/// </summary>
		private readonly List<IOptionsForm> _optionFormList = new List<IOptionsForm>();

		public OptionsForm()
		{
			InitializeComponent();

			// Populate left options page list with forms
			PopulateOptionFormList();

			// Listen to changes of selection item of the list box
			_lbOptionForms.SelectionChanged += (o, e) =>
			{
				var index = _lbOptionForms.SelectedIndex;
				// The bounds check covers SelectedIndex -1 when nothing is selected.
				if (index >= 0 && index < _optionFormList.Count)
				{
					_ccForm.Content = _optionFormList[index].UI;
				}
			};
		}

		/// <summary>
		/// Static, so the form chosen in one dialog is preselected the next time the dialog is
		/// built.
		/// </summary>
		public static Guid? SelectedFormId { get; internal set; }

		private void PopulateOptionFormList()
		{
			_optionFormList.Clear();
			_lbOptionForms.Items.Clear();
			var optionForms = IoC.Default.GetAll<IOptionsForm>().OrderBy(f => f.OrderIndex).ToList();
			foreach (var optionForm in optionForms)
			{
				optionForm.InitializeForm();
				var lbItem = new ListBoxItem
				{
					Content = optionForm.DisplayName,
					Padding = new Thickness(5)
				};

				_optionFormList.Add(optionForm);
				_lbOptionForms.Items.Add(lbItem);
				if (SelectedFormId == optionForm.Id)
				{
					_lbOptionForms.SelectedIndex = _lbOptionForms.Items.IndexOf(lbItem);
				}
			}
			// With no matching id, or no id stored, the first form is selected. Index 0 is set
			// even when the list is empty.
			if (_lbOptionForms.SelectedIndex == -1)
			{
				_lbOptionForms.SelectedIndex = 0;
			}
		}

		private void BtnOkClick(object sender, RoutedEventArgs e)
		{
			// All forms are saved, not only the one on screen, before the shared options are
			// written.
			foreach (var optionsFormUI in _optionFormList)
			{
				optionsFormUI.Save();
			}
			Options.Default.Save();
			IoC.Scene.Refresh();
			Navigator.Default.InvalidateVisual();
			MineSectionPanelVM.Default?.RecalculateAllIndicators();
			Close();
		}

		private void LbOptionFormsSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_lbOptionForms.SelectedIndex >= 0)
			{
				var opt = _optionFormList[_lbOptionForms.SelectedIndex];
				_ccForm.Content = opt;
				SelectedFormId = opt.Id;
			}
		}
	}
}
