/*
 * Edits the stock coefficients of a mine section: the safety factor, the leakage and main-fan
 * leakage coefficients, and the unevenness coefficient. Each is chosen by an integer type in the
 * range 0 to 2, and that type decides whether the value is a fixed constant, typed in by the user,
 * or calculated from the model. Initialize loads the types from MineSectionProps and Save writes
 * the types and their resulting values back. The view hands over its grids and numeric boxes
 * through properties. Setting each one immediately applies section visibility or read-only state,
 * so the order in which controls are bound does not matter.
 */
namespace BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
	using BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels.Messages;
	using BRASAREX.AirRequirements.ViewModels;
	using BRASAREX.WelmeRen.Common;
	using BRASAREX.WelmeRen.Common.MessageService;

	internal sealed class MineSectionStockPropsViewModel : MineSectionGeneralPropsBaseViewModel
	{
		private int _safetyFactorType;
		private int _coefficientLakeType;
		private int _coefficientLakeMainFanType;
		private int _coefficientUnevennessType;
		private bool _refreshSchema;
		/// <summary>
		/// View sections whose visibility depends on the mine section type and the calculation
		/// method; each stays null until the view assigns it.
		/// </summary>
		private Grid _safetyFactorSectionElement;
		private Grid _coefficientMainFanSectionElement;
		private Grid _siteCoefficientsSectionElement;
		private Grid _coefficientUnevennessSectionElement;
		/// <summary>
		/// Numeric boxes showing the leakage values; they are editable only when the matching type
		/// is 1.
		/// </summary>
		private SmartNumericTextBox _coefficientsLakeValueElement;
		private SmartNumericTextBox _coefficientsLakeMainFanValueElement;

		public Grid SafetyFactorSectionElement
		{
			get
			{
				return _safetyFactorSectionElement;
			}
			set
			{
				_safetyFactorSectionElement = value;
				// Re-applying visibility here means a grid bound after the section type is known
				// still gets the right state.
				this.ChangeSectionsVisible();
			}
		}

		public Grid CoefficientMainFanSectionElement
		{
			get
			{
				return this._coefficientMainFanSectionElement;
			}
			set
			{
				this._coefficientMainFanSectionElement = value;
				this.ChangeSectionsVisible();
			}
		}

		public Grid CoefficientUnevennessSectionElement
		{
			get
			{
				return this._coefficientUnevennessSectionElement;
			}
			set
			{
				this._coefficientUnevennessSectionElement = value;
				this.ChangeSectionsVisible();
			}
		}

		public Grid SiteCoefficientsSectionElement
		{
			get
			{
				return this._siteCoefficientsSectionElement;
			}
			set
			{
				this._siteCoefficientsSectionElement = value;
				this.ChangeSectionsVisible();
			}
		}

		public SmartNumericTextBox CoefficientsLakeValueElement
		{
			get
			{
				return _coefficientsLakeValueElement;
			}
			set
			{
				_coefficientsLakeValueElement = value;
				// Binding the box applies read-only state and displays the current leakage value
				// straight away.
				this.ChangeEditCoefficientsLakeValue();
			}
		}

		public SmartNumericTextBox CoefficientsLakeMainFanValueElement
		{
			get
			{
				return this._coefficientsLakeMainFanValueElement;
			}
			set
			{
				this._coefficientsLakeMainFanValueElement = value;
				this.ChangeEditCoefficientsLakeMainFanValue();
			}
		}

		public MineSectionStockPropsViewModel(BRASAREX.WelmeRen.Common.MineSection section, Window ownerWindow) : base(section, ownerWindow)
		{ }

		protected override void RaisePropertyChanged(string propertyName)
		{
			base.RaisePropertyChanged(propertyName);
			// A change of section type can switch which coefficient sections are shown.
			if (propertyName == "MineSectionType")
			{
				this.ChangeSectionsVisible();
				return;
			}
		}

		public override void Save()
		{
			// The leakage values are persisted as they currently stand. The unevenness and safety
			// factor values are recomputed from their types, so a type change is enough to change
			// them.
			MineSectionProps.SetLeakageValue(Section, (double)CoefficientLakeValue);
			MineSectionProps.SetLeakageMainFanValue(Section, this._coefficientLakeMainFanValue);
			MineSectionProps.SetSafetyFactorType(Section, (SafetyFactorTypes)this._safetyFactorType);
			MineSectionProps.SetLeakageType(Section, (CoefficientLakeTypes)(byte)this._coefficientLakeType);
			MineSectionProps.SetLeakageMainFanType(Section, (CoefficientLakeTypes)(byte)this._coefficientLakeMainFanType);
			MineSectionProps.SetCoefficientUnevennessType(Section, (CoefficientUnevennessTypes)this._coefficientUnevennessType);
			MineSectionProps.SetCoefficientUnevennessValue(Section, this.GetCoefficientUnevennessValue());
			MineSectionProps.SetSafetyFactorValue(Section, this.GetSafetyFactorValue());
			if (this._refreshSchema)
				IoC.Scene.Refresh();
		}

		protected override void Initialize()
		{
			base.Initialize();
			// The ventilation-mode block is hidden when the current calculation method is one of
			// the available methods, which is the case where the coefficient sections can be
			// shown.
			this.VentModeVisible = this._availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir) ? Visibility.Collapsed : Visibility.Visible;

			// Assigning through the properties normalises stored types outside 0 to 2 to 0 and
			// raises their change notifications.
			this.SafetyFactorType = MineSectionProps.GetSafetyFactorType(Section);
			this.CoefficientLakeType = MineSectionProps.GetLeakageType(Section);
			this.CoefficientLakeMainFanType = MineSectionProps.GetLeakageMainFanType(Section);
			this.CoefficientUnevennessType = MineSectionProps.GetCoefficientUnevennessType(Section);
			this.CoefficientUnevennessValue = MineSectionProps.GetCoefficientUnevennessValue(Section);
			RaisePropertyChanged("SimpleAirFlow");

		}

		protected override double GetCoefficientUnevennessValue()
		{
			// The setter keeps the type in 0 to 2, so one of the three constants applies; for
			// example, type 1 gives and caches 1.1.
			switch (CoefficientUnevennessType)
			{
				case 0:
					_coefficientUnevennessValue = 1.05;
					return _coefficientUnevennessValue;
				case 1:
					_coefficientUnevennessValue = 1.1;
					return _coefficientUnevennessValue;
				case 2:
					_coefficientUnevennessValue = 1.2;
					return _coefficientUnevennessValue;
				default:
					return 0.0;
			}
		}

		public double SafetyFactorValue
		{
			get
			{
				return this.GetSafetyFactorValue();
			}
		}

		private double GetSafetyFactorValue()
		{
			// Type 0 gives 1.2, type 1 gives 1.3 and type 2 gives 1.4; Save stores this derived
			// value alongside the type.
			switch (this.SafetyFactorType)
			{
				case 0:
					return 1.2;
				case 1:
					return 1.3;
				case 2:
					return 1.4;
				default:
					return 0.0;
			}
		}

		private double GetCoefficientLakeValue()
		{
			// Type 0 is a fixed value: 1.4 under the two type-two methods and 1.1 otherwise. Type
			// 1 keeps whatever the user entered through SetCoefficientsLakeValue. Type 2
			// recomputes from the model. The result is written back to CoefficientLakeValue, so
			// Save persists what was displayed.
			switch (this.CoefficientLakeType)
			{
				case 0:
					CoefficientLakeValue = this.CurrentMethodCalculatingIsTypeTwo() ? 1.4 : 1.1;
					return (double)CoefficientLakeValue;
				case 1:
					return (double)CoefficientLakeValue;
				case 2:
					CoefficientLakeValue = CalculateModalLeakageRate();
					return (double)CoefficientLakeValue;
				default:
					return 0.0;
			}
		}

		/// <summary>
		/// Same scheme as the leakage value, but the result is read from and written to
		/// the main-fan leakage field.
		/// </summary>
		private double GetCoefficientLakeMainFanValue()
		{
			switch (CoefficientLakeMainFanType)
			{
				case 0:
					// Unlike the section leakage, the fixed main-fan value is 1.1 regardless of
					// the calculation method.
					this._coefficientLakeMainFanValue = 1.1;
					return this._coefficientLakeMainFanValue;
				case 1:
					return this._coefficientLakeMainFanValue;
				case 2:
					this._coefficientLakeMainFanValue = CalculateModalLeakageRate();
					return this._coefficientLakeMainFanValue;
				default:
					return 0.0;
			}
		}

		public IEnumerable<CoefficientLakeTypeVM> CoefficientLakeTypeList
		{
			get
			{
				// The iterator creates new item objects on every enumeration.
				yield return new CoefficientLakeTypeVM(CoefficientLakeTypes.OnProjectData);
				yield return new CoefficientLakeTypeVM(CoefficientLakeTypes.AerialShooting);
				yield return new CoefficientLakeTypeVM(CoefficientLakeTypes.OnModel);
			}
		}

		public IEnumerable<CoefficientUnevennessTypeVM> CoefficientUnevennessTypeList
		{
			get
			{
				yield return new CoefficientUnevennessTypeVM(CoefficientUnevennessTypes.ForOne);
				yield return new CoefficientUnevennessTypeVM(CoefficientUnevennessTypes.ForTwo);
				yield return new CoefficientUnevennessTypeVM(CoefficientUnevennessTypes.ThreeOrMore);
			}
		}

		public IEnumerable<SafetyFactorTypeVM> SafetyFactorTypeList
		{
			get
			{
				yield return new SafetyFactorTypeVM(SafetyFactorTypes.Laying);
				yield return new SafetyFactorTypeVM(SafetyFactorTypes.Open);
				yield return new SafetyFactorTypeVM(SafetyFactorTypes.ExitSurface);
			}
		}

		public int GetNearestParentSectionType(BRASAREX.WelmeRen.Common.MineSection section)
		{
			// Ancestors with an empty section type are skipped recursively. For example, if the
			// parent is empty and the grandparent has type 10, the result is 10. If the root is
			// reached first, or there is no parent, the result is -1.
			if (section.Parent() != null && MineSectionProps.MineSectionTypeIsEmpty(section.Parent()))
			{
				return GetNearestParentSectionType(section.Parent());
			}

			return section.Parent() == null || MineSectionProps.MineSectionTypeIsEmpty(section.Parent()) ? -1 : (int)MineSectionProps.MineSectionType(section.Parent());
		}

		/// <summary>
		/// Действия.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		protected override void Action(Message message)
		{
			base.Action(message);

			// A MinQ message is handled on its own and returns early, so only other messages go on
			// to the section-type check.
			var minQMessage = message as MinQIsUserDefinedChangedMessage;
			if (minQMessage != null)
			{
				MinQIsUserDefined = minQMessage.MinQIsUserDefined;
				return;
			}

			var sectionTypeChangedMessage = message as MineSectionTypeChangedMessage;
			if (sectionTypeChangedMessage == null)
				return;
			MineSectionType = sectionTypeChangedMessage.MineSectionType;
		}

		private void ChangeSectionsVisible()
		{
			// Each section is shown for exactly one section type (1 for the safety factor, 11 for
			// the main fan, 10 for site coefficients), and only while the current method is
			// available. For example, type 10 shows only the site coefficients among these three.
			if (SafetyFactorSectionElement != null)
				SafetyFactorSectionElement.Visibility = MineSectionType == 1 && _availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir) ? Visibility.Visible : Visibility.Collapsed;
			if (CoefficientMainFanSectionElement != null)
				CoefficientMainFanSectionElement.Visibility = MineSectionType == 11 && _availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir) ? Visibility.Visible : Visibility.Collapsed;
			if (SiteCoefficientsSectionElement != null)
				SiteCoefficientsSectionElement.Visibility = MineSectionType == 10 && _availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir) ? Visibility.Visible : Visibility.Collapsed;
			if (CoefficientUnevennessSectionElement == null)
				return;
			// The unevenness section ignores the section type and is hidden only under the two
			// type-two calculation methods.
			CoefficientUnevennessSectionElement.Visibility = !CurrentMethodCalculatingIsTypeTwo() ? Visibility.Visible : Visibility.Collapsed;
		}

		public int SafetyFactorType
		{
			get
			{
				return this._safetyFactorType;
			}
			set
			{
				// Any value outside 0 to 2, for example 5, falls back to 0.
				if (value != 0 && value != 1 && value != 2)
				{
					this._safetyFactorType = 0;
				}
				else
				{
					this._safetyFactorType = value;
				}
				RaisePropertyChanged("SafetyFactorType");
				// SafetyFactorValue is derived from the type, so bindings to it must be told as
				// well.
				RaisePropertyChanged("SafetyFactorValue");
			}
		}

		public int CoefficientLakeType
		{
			get
			{
				return _coefficientLakeType;
			}
			set
			{
				if (value != 1 && value != 0 && value != 2)
				{
					_coefficientLakeType = 0;
				}
				else
				{
					_coefficientLakeType = value;
				}

				// The box is updated before the notification, which also recomputes and stores the
				// leakage value for the new type.
				this.ChangeEditCoefficientsLakeValue();
				RaisePropertyChanged("CoefficientLakeType");
			}
		}

		public int CoefficientLakeMainFanType
		{
			get
			{
				return this._coefficientLakeMainFanType;
			}
			set
			{
				if (value != 1 && value != 0 && value != 2)
				{
					this._coefficientLakeMainFanType = 0;
				}
				else
				{
					this._coefficientLakeMainFanType = value;
				}
				// Switching the main-fan type also recalculates the section leakage value from the
				// model when that value is model-based.
				if (this.CoefficientLakeType == 2)
					this.CoefficientLakeValue = this.CalculateModalLeakageRate();
				// Applies read-only state and displays the main-fan value that matches the new
				// type.
				this.ChangeEditCoefficientsLakeMainFanValue();
				RaisePropertyChanged("CoefficientLakeMainFanType");
			}
		}

		public int CoefficientUnevennessType
		{
			get
			{
				return this._coefficientUnevennessType;
			}
			set
			{
				if (value != 0 && value != 1 && value != 2)
				{
					this._coefficientUnevennessType = 0;
				}
				else
				{
					this._coefficientUnevennessType = value;
				}
				RaisePropertyChanged("CoefficientUnevennessType");
				// The unevenness value is derived from the type, so its binding is refreshed too.
				RaisePropertyChanged("CoefficientUnevennessValue");
			}
		}

		private void ChangeEditCoefficientsLakeMainFanValue()
		{
			if (CoefficientsLakeMainFanValueElement == null)
				return;
			// Only type 1, the user-entered value, leaves the box editable; the fixed and
			// model-based types are read-only.
			switch (this.CoefficientLakeMainFanType)
			{
				case 0:
					this.CoefficientsLakeMainFanValueElement.IsReadOnly = true;
					break;
				case 1:
					this.CoefficientsLakeMainFanValueElement.IsReadOnly = false;
					break;
				case 2:
					this.CoefficientsLakeMainFanValueElement.IsReadOnly = true;
					break;
			}
			// Calling GetCoefficientLakeMainFanValue also stores the computed value in the field
			// that Save reads.
			this.CoefficientsLakeMainFanValueElement.SetSelectedValue(this.GetCoefficientLakeMainFanValue());
		}

		private void ChangeEditCoefficientsLakeValue()
		{
			if (CoefficientsLakeValueElement == null)
				return;
			switch (this.CoefficientLakeType)
			{
				case 0:
					this.CoefficientsLakeValueElement.IsReadOnly = true;
					break;
				case 1:
					this.CoefficientsLakeValueElement.IsReadOnly = false;
					break;
				case 2:
					this.CoefficientsLakeValueElement.IsReadOnly = true;
					break;
			}
			this.CoefficientsLakeValueElement.SetSelectedValue(this.GetCoefficientLakeValue());
		}

		public void SetCoefficientsLakeValue(double value)
		{
			// This stores the user's entry, which survives only while the type is 1; types 0 and 2
			// overwrite it the next time the value is computed.
			CoefficientLakeValue = value;
		}

		public void SetCoefficientsLakeMainFanValue(double value)
		{
			this._coefficientLakeMainFanValue = value;
		}

		private bool CurrentMethodCalculatingIsTypeTwo()
		{
			// True when the current calculation method is either of the two methods compared here;
			// this affects the fixed leakage value and the unevenness section visibility.
			return BRASAREX.WelmeRen.Common.IoC.MethodCalculatingAmountAir == TalnovexMethod.IdValue || BRASAREX.WelmeRen.Common.IoC.MethodCalculatingAmountAir == CydetecMethod.IdValue;
		}
	}
}
