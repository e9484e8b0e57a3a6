/*
 * Edits the engine properties of one or more air components in a WPF property panel. Two public
 * entry points fill _editedItems: Initialize(IVisualObject) takes every applicable item in the
 * current scene selection, and Initialize(IAirComponent, Window) takes a single component. Both
 * then run the private Initialize, which copies the items' values into the controls and shows an
 * empty or placeholder value where the items disagree. Save writes the fields back to every edited
 * item and calls SaveProperties on each one. Which rows are visible depends on the current air
 * calculation method, the definition type and the scrubber check box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Логика взаимодействия для PrineRiaEngineProps.xaml
	/// </summary>
	internal partial class PrineRiaEngineProps : UserControl, IAirComponentPropsSection, IVisualObjectPropertiesSection
	{
        /// <summary>
        /// Section id that the Id property returns; IsApplicable also checks it against the
        /// method's suppressed-section list.
        /// </summary>
        public static readonly Guid IdValue = new Guid("dae6fa21-8352-4d72-a949-e96a84ceacf8");
		/// <summary>
		/// Dictionary ids that the extra-button handlers pass to ElementDictionaryForm, one for
		/// each field that has a lookup.
		/// </summary>
		public readonly Guid EnginePowerDictionaryId = new Guid("a996e44c-acd7-4c83-863f-4d981321b680");
		public readonly Guid FuelConsumptionDictionaryId = new Guid("b6e6f34d-55f5-49a7-8e80-17ae4411cd57");

		public readonly Guid SpecificCODictionaryId = new Guid("02e667ab-f4cf-4703-b745-c0203ab29261");
		public readonly Guid SpecificNOxDictionaryId = new Guid("b8ca4e75-576d-4edf-b7b8-b5af8fede56e");

		public readonly Guid VolumeOfCylindersDictionaryId = new Guid("507e2baa-0a9a-4fde-9897-cf74c01fc22b");
		public readonly Guid EngineSpeedDictionaryId = new Guid("59010a11-15c7-4d0d-a219-3cb510aa342d");

		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
		/// <summary>
		/// Under any calculation method in this list, CheckVisibleCdScrubber hides and unchecks the
		/// scrubber box, so Save then stores false for every edited component.
		/// </summary>
		private readonly List<Guid> _availableCalculationMethods = new List<Guid>
		{
			TalnahskoeMethod.IdValue,
			OctyabrskoeMethod.IdValue,
			Galravex1Method.IdValue,
			GorozubovskoeMethod.IdValue,
			KalargonskoeMethod.IdValue
		}; 

		public PrineRiaEngineProps()
		{
			this.InitializeComponent();

			// Runs here so the scrubber box already matches the current method before the first
			// Initialize call.
			CheckVisibleCdScrubber();
		}

		private void CheckVisibleCdScrubber()
		{
			// IsChecked is forced to false, and not to null, so that Save writes a definite "no
			// scrubber" value.
			if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
			{
				_cbScrubber.Visibility = Visibility.Hidden;
				_cbScrubber.IsChecked = false;
			}
			else
			{
				_cbScrubber.Visibility = Visibility.Visible;
			}
		}			
      
		public Guid Id
		{
			get { return IdValue; }
		}

		public double OrderIndex
		{
			get { return -1; }
		}

		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
					return "Combustion Engine";
				else
					return "Двигатель внутреннего сгорания";
			}
		}

		public Guid TabId
		{
			get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
		}

		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}

		public double TabOrderIndex
		{
			get { return 1; }
		}

		public FrameworkElement UI
		{
			get { return this; }
		}

		public Window OwnerWindow { get; private set; }

		public bool IsApplicable(IVisualObject visualObject)
		{
			// The current method can turn this section off by listing its id among its suppressed
			// sections; that check comes before any type test.
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			var ribItem = visualObject as IRibItem;

		    // Only rib items qualify; each one is wrapped so the IAirComponent overload can check
		    // its type id.
		    return ribItem != null && IsApplicable(new RibItemComponent(ribItem));
		}

	    public bool IsApplicable(IAirComponent component)
		{
			// Qualifies only engine components, and only when the current method is PrineRia or a
			// Zalreren method.
			if (component == null)
				throw new ArgumentNullException("component");

			// "is ZalrerenMethod" also accepts subclasses, while PrineRia is matched by exact id.
			return component.TypeId == Engine.IdValue && (AirService.Default.MethodId == PrineRiaMethod.IdValue || AirService.Default.Method() is ZalrerenMethod);
		}

		public IEnumerable<RibItemComponent> SelectedComponents
		{
			get
			{	
				// Filters the scene selection with IsApplicable and then wraps each remaining rib
				// item; this is where the multi-item list for Initialize(IVisualObject) comes
				// from.
				return IoC.Scene.SelectedObjects.Where(IsApplicable)
					.OfType<IRibItem>()
					.Select(i => new RibItemComponent(i));
			}			
		}

		public void RegisterEventHandlers()
		{		
		}

		/// <summary>
		/// The argument is only null-checked; the edited items are the whole applicable selection,
		/// not just this one object.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");

			// Re-checked on every initialization because the calculation method may have changed
			// since the panel was built.
			CheckVisibleCdScrubber();

			// Cleared so that SelectEngineModel falls back to the shell's dialog owner when the
			// panel edits the scene selection.
			OwnerWindow = null;
			_editedItems.Clear();
			_editedItems.AddRange(SelectedComponents);
			
			Initialize();
		}

		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			OwnerWindow = ownerWindow;
			_editedItems.Clear();
			_editedItems.Add(component);

			Initialize();
		}

		private void Initialize()
		{
			// With nothing to edit, the controls keep whatever they showed before.
			if (!_editedItems.Any())
				return;

			var firstItem = _editedItems.First();
		    // Mixed descriptions show the placeholder "...", which Save treats as "leave each
		    // description unchanged".
		    if (_editedItems.All(i => i.Description() == firstItem.Description()))
		    {
		        _tbDescription.Text = firstItem.Description();
		    }
		    else
		    {
		        _tbDescription.Text = "...";
		    }

			_tbPower.Configure(EnginePowerQuantity.IdValue, _editedItems, i => i.EnginePower(95.0), 0.01);
			_tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, _editedItems, i => i.FuelConsumption(), 0.01);
			_tbInitialO2C.Configure(GasConcentrationQuantity.IdValue, _editedItems, i => i.InitialO2C(), 0.01);

			// Duty cycle and local period count as equal within 0.1 of the stored value. They are
			// shown as stored value / 60, for example 1800 stored shows as 30, and Save multiplies
			// by 60 again.
			if (_editedItems.All(i => Math.Abs(i.DutyCycle() - firstItem.DutyCycle()) < 0.1))
			{
				_tbDutyCycle.SetSelectedValue(firstItem.DutyCycle()/60.0);
			}
			else
			{
				// A null selection leaves the field empty, so Save skips it unless the user types
				// a value.
				_tbDutyCycle.SetSelectedValue(null);
			}
			if (_editedItems.All(i => Math.Abs(i.LocalPeriod() - firstItem.LocalPeriod()) < 0.1))
			{
				_tbLocalPeriod.SetSelectedValue(firstItem.LocalPeriod()/60.0);
			}
			else
			{
				_tbLocalPeriod.SetSelectedValue(null);
			}

			// A definition type other than Measurement or Design leaves the combo index unchanged,
			// and mixed types give -1.
			if (_editedItems.All(i => i.DefinitionType() == firstItem.DefinitionType()))
			{
				switch (firstItem.DefinitionType())
				{
					case DefinitionTypes.Measurement:
						_cbDefinitionType.SelectedIndex = 0;
						break;
					case DefinitionTypes.Design:
						_cbDefinitionType.SelectedIndex = 1;
						break;
				}
			}
			else
			{
				_cbDefinitionType.SelectedIndex = -1;
			}
			
			// Called directly so the Design/Measurement groups match the index just set; at -1
			// both groups stay hidden.
			CbDefinitionTypeSelectionChanged(this, null);

			_tbCOEmission.Configure(FuelConsumptionQuantity.IdValue, _editedItems, i => i.COSpecificEmission(), 0.0001);
			_tbNOxEmission.Configure(FuelConsumptionQuantity.IdValue, _editedItems, i => i.NOxSpecificEmission(), 0.0001);
			_tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, _editedItems, i => i.VolumeOfCylinders(), 0.0001);
			_tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, _editedItems, i => i.RotationSpeed(), 0.01);

			// A mixed scrubber state gives a null (indeterminate) check, which Save skips.
			if (_editedItems.All(i => i.HasScrubber() == firstItem.HasScrubber()))
			{
				_cbScrubber.IsChecked = firstItem.HasScrubber();
			}
			else
			{
				_cbScrubber.IsChecked = null;
			}
			// Runs after IsChecked is set so that a hidden scrubber ends up unchecked.
			// CbScrubberChecked then shows or hides the area rows to match the final state.
			CheckVisibleCdScrubber();
			CbScrubberChecked(this, null);

			_tbCOConcentration.Configure(GasConcentrationQuantity.IdValue, _editedItems, i => i.COConcentration(), 1E-6);
			_tbNOxConcentration.Configure(GasConcentrationQuantity.IdValue, _editedItems, i => i.NOxConcentration(), 1E-6);

			_tbMixingChamberArea.Configure(ExhaustPipeAreaQuantity.IdValue, _editedItems, i => i.MixingChamberArea(), 1E-5);
			_tbExhaustPipeArea.Configure(ExhaustPipeAreaQuantity.IdValue, _editedItems, i => i.ExhaustPipeArea(), 1E-5);

			SetDutyCycleFieldsVisibility();
		}

		private void SetDutyCycleFieldsVisibility()
		{
			var visibility = Visibility.Visible;
			// These fields are only hidden under Zalreren. Save still reads them.
			if (AirService.Default.Method() is ZalrerenMethod)
				visibility = Visibility.Collapsed;

			_tDutyCycleHeader.Visibility = visibility;
			_tDutyCycle.Visibility = visibility;
			_tbDutyCycle.Visibility = visibility;
			_tLocalPeriod.Visibility = visibility;
			_tbLocalPeriod.Visibility = visibility;
		}

		/// <summary>
		/// Every control is read again for each edited component, so all items get the same values.
		/// Nothing is pooled into a scene command: the changes are written directly and the method
		/// returns null.
		/// </summary>
		public ISceneCommand Save()
		{
			foreach (var component in _editedItems)
			{
				var description = _tbDescription.Text.Trim();
				// "..." is the placeholder from a mixed selection; keeping it means each component
				// keeps its own description.
				if (description != "...")
				{
					component.SetDescription(description);
				}

				_tbPower.ReadValue(EnginePowerQuantity.IdValue, false, power =>
				{
					component.SetEnginePower(power.Value);
					return;
				});

				_tbFuelConsumption.ReadValue(FuelConsumptionQuantity.IdValue, false, consumption =>
				{
					component.SetFuelConsumption(consumption.Value);
				});

				_tbInitialO2C.ReadValue(GasConcentrationQuantity.IdValue, false, c =>
				{
					component.SetInitialO2C(c.Value);
				});

				// The typed text is parsed first. The value is stored as displayed × 60 and only
				// when it is present and valid, for example 30 becomes 1800.
				_tbDutyCycle.ReadSelectedValueFromText();
				if (_tbDutyCycle.SelectedValue.HasValue && _tbDutyCycle.SelectedValueIsValid())
				{
					component.SetDutyCycle(_tbDutyCycle.SelectedValue.Value*60);
				}

				_tbLocalPeriod.ReadSelectedValueFromText();
				if (_tbLocalPeriod.SelectedValue.HasValue && _tbLocalPeriod.SelectedValueIsValid())
				{
					component.SetLocalPeriod(_tbLocalPeriod.SelectedValue.Value*60);
				}

				// Index -1, from a mixed selection, leaves each component's definition type
				// unchanged.
				switch (_cbDefinitionType.SelectedIndex)
				{
					case 0:
						component.SetDefinitionType(DefinitionTypes.Measurement);
						break;
					case 1:
						component.SetDefinitionType(DefinitionTypes.Design);
						break;
				}

				_tbCOEmission.ReadValue(FuelConsumptionQuantity.IdValue, false, emission =>
				{
					component.SetCOSpecificEmission(emission.Value);
				});
				_tbNOxEmission.ReadValue(FuelConsumptionQuantity.IdValue, false, emission =>
				{
					component.SetNOxSpecificEmission(emission.Value);
				});
				
				_tbVolumeOfCylinders.ReadValue(VolumeOfCylindersQuantity.IdValue, false, volume =>
				{
					component.SetVolumeOfCylinders(volume.Value);
				});
				_tbRotationSpeed.ReadValue(FanImpellerSpeedQuantity.IdValue, false, speed =>
				{
					component.SetRotationSpeed(speed.Value);
				});

				// A null (indeterminate) box keeps each component's own scrubber flag.
				if (_cbScrubber.IsChecked != null)
				{
					component.SetHasScrubber(_cbScrubber.IsChecked.Value);
				}
				
				_tbCOConcentration.ReadValue(GasConcentrationQuantity.IdValue, false, c =>
				{
					component.SetCOConcentration(c.Value);
				});
				_tbNOxConcentration.ReadValue(GasConcentrationQuantity.IdValue, false, c =>
				{
					component.SetNOxConcentration(c.Value);
				});

				_tbMixingChamberArea.ReadValue(ExhaustPipeAreaQuantity.IdValue, false, area =>
				{
					component.SetMixingChamberArea(area.Value);
				});
				_tbExhaustPipeArea.ReadValue(ExhaustPipeAreaQuantity.IdValue, false, area =>
				{
					component.SetExhaustPipeArea(area.Value);
				});

				// Persists the values that the setters above wrote to this component.
				component.SaveProperties();
			}

			return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable
		{
			get { return false; }
		}

		#region Обработчики событий

		private void TbPowerExtraButtonClick(object sender, EventArgs e)
		{
			// Opens the dictionary picker for engine power. A null result, from no pick, leaves
			// the field as it is; otherwise the field is set to the chosen value. Components only
			// change on Save.
			double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Engine Power" : "Номинальная мощность двигателя", EnginePowerDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(EnginePowerQuantity.IdValue));
			if (!value.HasValue)
				return;

			_tbPower.Configure(EnginePowerQuantity.IdValue, value);
		}

		private void TbFuelConsumptionExtraButtonClick(object sender, EventArgs e)
		{
			// Same pattern as the power lookup, using the fuel-consumption dictionary.
			double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Brake specific fuel consumption" : "Удельный расход топлива", FuelConsumptionDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
			if (!value.HasValue)
				return;

			_tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, value);
		}

		private void TbCOEmissionExtraButtonClick(object sender, EventArgs e)
		{
			// Same pattern, using the CO specific-emission dictionary.
			double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Exhaust Fume Specific Emission (CO)" : "Удельное количество выхлопных газов (CO)", SpecificCODictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
			if (!value.HasValue)
				return;

			_tbCOEmission.Configure(FuelConsumptionQuantity.IdValue, value);
		}

		private void TbNOxEmissionExtraButtonClick(object sender, EventArgs e)
		{
			// Same pattern, using the NOx specific-emission dictionary.
			double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Exhaust Fume Specific Emission (NOx)" : "Удельное количество выхлопных газов (NOx)", SpecificNOxDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
			if (!value.HasValue)
				return;

			_tbNOxEmission.Configure(FuelConsumptionQuantity.IdValue, value);
		}

		private void TbVolumeOfCylindersExtraButtonClick(object sender, EventArgs e)
		{
			// Same pattern, using the cylinder-volume dictionary.
			double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Volume of Engine Cylinders" : "Рабочий объем цилиндров у двигателей", VolumeOfCylindersDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(VolumeOfCylindersQuantity.IdValue));
			if (!value.HasValue)
				return;

			_tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, value);
		}

		private void TbRotationSpeedExtraButtonClick(object sender, EventArgs e)
		{
			// Same pattern, using the engine-speed dictionary.
			double? value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Engine Rotational Speed" : "Частота вращения двигателей", EngineSpeedDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(FanImpellerSpeedQuantity.IdValue));
			if (!value.HasValue)
				return;

			_tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, value);
		}

		private void CbDefinitionTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Both groups are hidden first, so any index other than 0 or 1 leaves neither group
			// showing.
			_gDesign.Visibility = Visibility.Hidden;
			_gMeasurement.Visibility = Visibility.Hidden;

			switch (_cbDefinitionType.SelectedIndex)
			{
				case 0:
					_gMeasurement.Visibility = Visibility.Visible;
					break;
				case 1:
					_gDesign.Visibility = Visibility.Visible;
					break;
			}
		}

		private void CbScrubberChecked(object sender, RoutedEventArgs e)
		{
			// Everything is hidden first and shown again only for a definite true, so both
			// unchecked and indeterminate hide the area rows.
			_tCrossArea.Visibility = Visibility.Hidden;
			_tMixingChamber.Visibility = Visibility.Hidden;
			_tExhaustPipe.Visibility = Visibility.Hidden;
			_tbMixingChamberArea.Visibility = Visibility.Hidden;
			_tbExhaustPipeArea.Visibility = Visibility.Hidden;

			if (_cbScrubber.IsChecked == true)
			{
				_tCrossArea.Visibility = Visibility.Visible;
				_tMixingChamber.Visibility = Visibility.Visible;
				_tExhaustPipe.Visibility = Visibility.Visible;
				_tbMixingChamberArea.Visibility = Visibility.Visible;
				_tbExhaustPipeArea.Visibility = Visibility.Visible;
			}
		}

		private void SelectEngineModel(object sender, RoutedEventArgs e)
		{
			// When the panel has no owner window, for example after Initialize(IVisualObject), the
			// shell's dialog owner is used.
			var dialog = new EngineSelectionForm
			{
				Owner = OwnerWindow ?? IoC.Shell.OwnerForDialogs
			};
			dialog.ShowDialog();
			var selectedEngine = dialog.SelectedEngine;

			// A closed dialog without a chosen engine changes nothing.
			if (selectedEngine == null)
				return;

			// Fills description, power, cylinder volume, speed and fuel consumption from the
			// catalog entry. The other fields keep their values, and nothing reaches the
			// components until Save.
			_tbDescription.Text = selectedEngine.DisplayName;
			_tbPower.Configure(EnginePowerQuantity.IdValue, selectedEngine.Power);
			_tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, selectedEngine.VolumeOfCylinders);
			_tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, selectedEngine.RotationSpeed);
			_tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, selectedEngine.FuelConsumption);
		}
		#endregion
	}
}
