/*
 * Edits a mine section's incoming-air settings in a properties tab, plus a variation factor that
 * is either user-defined or calculated. Initialize stores the section, restores the checkbox and
 * refreshes the variation box before creating the view model, so Save only works after Initialize.
 * The factor is stored as a multiplier but shown as a percentage above one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal partial class MineSectionAirProps : UserControl, IMineSectionPropertiesSection
	{
		public Guid TadId { get { return new Guid("f4c17d30-8c5e-4095-8d41-21eb60a7589c"); } }
		public double TabOrderIndex { get { return 2; } }
		public string TabDisplayName { get { return IoC.LanguageIsEnglish ? "Incoming Air" : "Входящий воздух"; } }

		public MineSectionAirProps()
		{
			InitializeComponent();
		}

		private MineSectionAirPropsVM ViewModel { get { return DataContext as MineSectionAirPropsVM; } set { DataContext = value; } }

		public double OrderIndex { get { return 1; } }
		public string DisplayName { get { return IoC.LanguageIsEnglish ? "Incoming Air" : "Входящий поток воздуха"; } }
		public FrameworkElement UI { get { return this; } }
		public MineSection MineSection { get; private set; }

		public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
		{
			MineSection = mineSection;
			_cbVariationIsUserDefined.IsChecked = MineSectionProps.VariationFactorIsUserDefined(mineSection);
			// Called directly with null event args so the variation box matches the restored
			// checkbox state; the handler never reads its arguments.
			CbVariationIsUserDefinedChanged(this, null);
			ViewModel = new MineSectionAirPropsVM(MineSection, ownerWindow);
		}

		public void Save()
		{
			ViewModel.Save();
			var userDefinedFactor = _cbVariationIsUserDefined.IsChecked == true;
			MineSectionProps.SetVariationFactorIsUserDefined(MineSection, userDefinedFactor);
			if (userDefinedFactor)
				if (_tbVariation.SelectedValue != null && _tbVariation.SelectedValueIsValid())
				{
					// Converts the percentage back to a multiplier, e.g. 15 becomes 1.15; an empty
					// or invalid entry leaves the stored factor unchanged.
					var userDefinedFactorValue = _tbVariation.SelectedValue.Value / 100 + 1;
					MineSectionProps.SetUserDefinedVariationFactor(MineSection, userDefinedFactorValue);
				}
		}

		void CbVariationIsUserDefinedChanged(object sender, RoutedEventArgs e)
		{
			double vf;
			if (_cbVariationIsUserDefined.IsChecked == true)
			{
				vf = MineSectionProps.UserDefinedVariationFactor(MineSection);
				_tbVariation.IsReadOnly = false;
			}
			else
			{
				// Without the user-defined flag, the calculated factor is shown read-only.
				vf = new MineSectionCalculation().VariationFactor(MineSection);
				_tbVariation.IsReadOnly = true;
			}
			// Shows the multiplier as a percentage, e.g. 1.2 becomes 20.
			_tbVariation.SelectedValue = (vf - 1) * 100;
		}
	}
}
