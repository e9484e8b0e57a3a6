/*
 * Provides the safety-factor tab of a mine section's property pages as a UserControl. Initialize
 * picks a Dalnora-specific or a general view model depending on the current air calculation
 * method. It then drives the visibility of the enclosing GroupBox from the view model's
 * MinQIsUserDefined and MineSectionType. Named grids and numeric boxes are captured in their
 * Loaded handlers and handed to the view model, whether it is created before or after they load.
 * Edits in the lake coefficient boxes are forwarded to the view model. The PropertyChanged
 * subscription made in Initialize is removed on Unloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels;
using BRASAREX.AirRequirements.ViewModels;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	using Grid = System.Windows.Controls.Grid;

	/// <summary>
	/// Логика взаимодействия для MineSectionStockProps.xaml
	/// </summary>
	internal partial class MineSectionStockProps : UserControl,
		IMineSectionPropertiesSection
	{
		/// <summary>
		/// Taken from Parent in Initialize, so the control must already sit directly inside a
		/// GroupBox by then or the cast throws.
		/// </summary>
		private GroupBox _parentGroupBox;

		/// <summary>
		/// Filled by the Loaded handlers. They are kept so that a view model created later in
		/// Initialize still receives them, and they stay null if Initialize runs before loading.
		/// </summary>
		private Grid _safetyFactorSectionElement;
		private Grid _siteCoefficientsSectionElement;
		private Grid _coefficientUnevennessSectionElement;
		private Grid _coefficientMainFanSectionElement;
		private SmartNumericTextBox _coefficientsLakeValueElement;
		private SmartNumericTextBox _coefficientsLakeMainFanValueElement;

		public Guid TadId { get; } = new Guid("86bf0fe8-bbbe-4591-a433-df9e031cfee2");

		public double TabOrderIndex { get; } = 1;

		public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

		/// <summary>
		/// Calculation methods, besides Dalnora, under which the tab can be shown; any other method
		/// hides it.
		/// </summary>
		private readonly List<Guid> _availableCalculationMethods = new List<Guid>
		{
			RenvitroMethod.IdValue,
			BranotixMethod.IdValue,
			Galravex1Method.IdValue,
			TalnovexMethod.IdValue,
			CydetecMethod.IdValue
		};

		#region Constructor

		public MineSectionStockProps()
		{
			InitializeComponent();
		}

		#endregion

		#region Implementation of IMineSectionPropertiesSection

		public double OrderIndex { get; } = 4;

		public string DisplayName =>
			IoC.LanguageIsEnglish
				? "Safety factors"
                : "Коэффициенты запаса";

		public FrameworkElement UI { get { return this; } }

		private MineSectionGeneralPropsBaseViewModel ViewModel
		{
			get { return DataContext as MineSectionGeneralPropsBaseViewModel; }
			set { DataContext = value; }
		}

		public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
		{
			if (IoC.MethodCalculatingAmountAir == DalnoraMethod.IdValue)
			{
				ViewModel = new MineSectionStocksPropsDalnoraViewModel(mineSection, ownerWindow);
			}
			else
			{
				ViewModel = new MineSectionStockPropsViewModel(mineSection, ownerWindow)
				{
					SafetyFactorSectionElement = _safetyFactorSectionElement,
					SiteCoefficientsSectionElement = _siteCoefficientsSectionElement,
					CoefficientUnevennessSectionElement = _coefficientUnevennessSectionElement,
					CoefficientMainFanSectionElement = _coefficientMainFanSectionElement
				};
				// The text boxes report their new values to the DataContext, so they are passed on
				// once the new view model is in place.
				((MineSectionStockPropsViewModel)ViewModel).CoefficientsLakeValueElement = _coefficientsLakeValueElement;
				((MineSectionStockPropsViewModel)ViewModel).CoefficientsLakeMainFanValueElement = _coefficientsLakeMainFanValueElement;
			}

			_parentGroupBox = (GroupBox)Parent;

			// The visibility is computed once before subscribing, so the box starts in the right
			// state without waiting for a property change.
			SetupVisibility(ViewModel.MinQIsUserDefined, ViewModel.MineSectionType);

			ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

			// Unsubscribing on Unloaded drops the view model's reference to this control's
			// handler.
			Unloaded += OnUnloaded;
		}

		void OnUnloaded(object sender, RoutedEventArgs e)
		{
			ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
		}

		/// <summary>
		/// Only these two properties affect the visibility; all others are ignored.
		/// </summary>
		private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(MineSectionGeneralPropsBaseViewModel.MinQIsUserDefined) ||
				e.PropertyName == nameof(MineSectionGeneralPropsBaseViewModel.MineSectionType))
			{
				var viewModel = (MineSectionGeneralPropsBaseViewModel)sender;
				SetupVisibility(viewModel.MinQIsUserDefined, viewModel.MineSectionType);
			}
		}

		private void SetupVisibility(bool viewModelMinQIsUserDefined, int viewModelMineSectionType)
		{
			// Only this first step can make the box visible; every later step can only collapse
			// it. For example, with a non-user-defined minimum Q under Dalnora and a Mine section
			// whose parents have no leakage type, it stays visible, while the same section under a
			// listed method is collapsed.
			_parentGroupBox.Visibility = viewModelMinQIsUserDefined ? Visibility.Collapsed : Visibility.Visible;
			// A type of -1 collapses the box but does not return, so the method checks still run
			// on the cast value.
			if (ViewModel.MineSectionType == -1)
			{
				_parentGroupBox.Visibility = Visibility.Collapsed;
			}

			var t = (MineSectionTypes)viewModelMineSectionType;
			// Which section types hide the tab depends on the calculation method: the Dalnora
			// method hides virtual airways and wings, the listed methods hide Mine and Supported
			// sections, and any other method always hides it.
			if (IoC.MethodCalculatingAmountAir == DalnoraMethod.IdValue)
			{
				if (t == MineSectionTypes.Unknown ||
					t == MineSectionTypes.Camera ||
					t == MineSectionTypes.VirtualMainAirway ||
					t == MineSectionTypes.VirtualWing)
				{
					_parentGroupBox.Visibility = Visibility.Collapsed;
					return;
				}

				// Under the Dalnora method the box is also hidden when any parent section has a
				// leakage type in its project data.
				var hasParentWithLeakageType = DalnoraMineSectionCalculation.AnyParentHasOnProjectDataLeakageType(ViewModel.Section);
				if (hasParentWithLeakageType)
				{
					_parentGroupBox.Visibility = Visibility.Collapsed;
					return;
				}
			}
			else if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
			{
				if (t == MineSectionTypes.Unknown ||
					t == MineSectionTypes.Camera ||
					t == MineSectionTypes.Mine ||
					t == MineSectionTypes.Supported)
				{
					_parentGroupBox.Visibility = Visibility.Collapsed;
					return;
				}
			}
			else
			{
				_parentGroupBox.Visibility = Visibility.Collapsed;
				return;
			}
		}

		/// <summary>
		/// Saving is left entirely to whichever view model Initialize created.
		/// </summary>
		public void Save()
		{
			ViewModel.Save();
		}
		#endregion

		#region EventHandlers
		/// <summary>
		/// The grid is collapsed as soon as it loads and is passed to the view model if one already
		/// exists, or picked up by Initialize later.
		/// </summary>
		private void SafetyFactorSection_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is Grid g)
			{
				_safetyFactorSectionElement = g;
				_safetyFactorSectionElement.Visibility = Visibility.Collapsed;
				if (ViewModel != null)
				{
					((MineSectionStockPropsViewModel)ViewModel).SafetyFactorSectionElement = _safetyFactorSectionElement;
				}
			}
		}

		private void SiteCoefficientsSection_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is Grid g)
			{
				_siteCoefficientsSectionElement = g;
				_siteCoefficientsSectionElement.Visibility = Visibility.Collapsed;
				if (ViewModel != null)
				{
					((MineSectionStockPropsViewModel)ViewModel).SiteCoefficientsSectionElement = _siteCoefficientsSectionElement;
				}
			}
		}

		/// <summary>
		/// The lake coefficient box is made read-only on load; its value still reaches the view
		/// model through the SelectedValueChanged handler.
		/// </summary>
		private void CoefficientsLakeValueElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is SmartNumericTextBox s)
			{
				_coefficientsLakeValueElement = s;
				_coefficientsLakeValueElement.IsReadOnly = true;
				if (ViewModel != null)
				{
					((MineSectionStockPropsViewModel)ViewModel).CoefficientsLakeValueElement = _coefficientsLakeValueElement;
				}
			}
		}

		private void CoefficientsLakeMainFanValueElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is SmartNumericTextBox s)
			{
				_coefficientsLakeMainFanValueElement = s;
				_coefficientsLakeMainFanValueElement.IsReadOnly = true;
				if (ViewModel != null)
				{
					((MineSectionStockPropsViewModel)ViewModel).CoefficientsLakeMainFanValueElement = _coefficientsLakeMainFanValueElement;
				}
			}
		}

		/// <summary>
		/// An empty selection is passed on as 0, and nothing happens while there is no view model.
		/// </summary>
		private void CoefficientsLakeValueElement_OnSelectedValueChanged(object sender, EventArgs e)
		{
			if (sender is SmartNumericTextBox s)
			{
				((MineSectionStockPropsViewModel)ViewModel)?.SetCoefficientsLakeValue(s.SelectedValue ?? 0d);
			}
		}

		private void CoefficientsLakeMainFanValueElement_OnSelectedValueChanged(object sender, EventArgs e)
		{
			if (sender is SmartNumericTextBox s)
			{
				((MineSectionStockPropsViewModel)ViewModel)?.SetCoefficientsLakeMainFanValue(s.SelectedValue ?? 0d);
			}
		}

		/// <summary>
		/// Unlike the safety and site grids, this grid keeps its loaded visibility, and it is only
		/// handed over when the view model is the general one and not the Dalnora one.
		/// </summary>
		private void SectionCoefficientUnevennessElement_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is Grid g)
			{
				_coefficientUnevennessSectionElement = g;
				if (ViewModel != null)
				{
					if (ViewModel is MineSectionStockPropsViewModel v)
					{
						v.CoefficientUnevennessSectionElement = _coefficientUnevennessSectionElement;
					}
				}
			}
		}

		private void SectionMainFanUnit_OnLoaded(object sender, RoutedEventArgs e)
		{
			if (sender is Grid g)
			{
				_coefficientMainFanSectionElement = g;
				if (ViewModel is MineSectionStockPropsViewModel v)
				{
					v.CoefficientMainFanSectionElement = _coefficientMainFanSectionElement;
				}
			}
		}
        #endregion
    }
}
