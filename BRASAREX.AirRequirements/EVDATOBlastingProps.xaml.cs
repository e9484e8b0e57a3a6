/*
 * Provides a WPF property panel section for editing the blasting parameters of air components,
 * shown only for the Blasting component type under the EVDATO method. Initialize fills the shared
 * _editedItems list, either from the current scene selection or from a single component. It then
 * loads every control. Numeric boxes are filled through UIControlHelpers.Configure, while combo
 * boxes, tolerance-checked boxes and the checkbox show the first item's value only when all items
 * agree, and otherwise are cleared. After loading, the change handlers are called directly so the
 * visible groups match the loaded selections. Save walks the same list, writes back each control
 * that holds a value, calls SaveProperties per component and returns null, so it only has an
 * effect after Initialize has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Interaction logic for EVDATOBlastingProps.xaml
	/// </summary>
	internal partial class EVDATOBlastingProps : IAirComponentPropsSection
	{
		#region Ctor

		/// <summary>
		/// Only loads the XAML; _editedItems starts empty, so Save writes nothing until one of the
		/// Initialize overloads has run.
		/// </summary>
		public EVDATOBlastingProps()
		{
			InitializeComponent();
		}

		#endregion

		#region Id
		/// <summary>
		/// IsApplicable checks this identity against the active method's SupressedPropsSectionIds,
		/// so a method can hide this section by listing it.
		/// </summary>
		public static readonly Guid IdValue = new Guid("c3fa2103-181f-4e3a-9d7f-017dd0b4dd3a");
		public Guid Id
		{
			get { return IdValue; }
		}
		#endregion 

		#region OrderIndex
		public double OrderIndex
		{
			get { return -1; }
		}
		#endregion 

		#region DisplayName
		public string DisplayName
		{
			// Picks between two literal captions using IoC.LanguageIsEnglish, unlike
			// TabDisplayName, which goes through the language text table.
			get { return IoC.LanguageIsEnglish ? "Blasting" : "Взрывные работы"; }
		}
		#endregion 

		#region TabId
		public Guid TabId
		{
			// A new Guid is parsed on every read, but Guid compares by value, so callers see an
			// equal TabId each time.
			get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
		}
		#endregion 

		#region TabDisplayName
		public string TabDisplayName
		{
			get { return IoC.Language.Text(CommonUITextModule.CommonId); }
		}
		#endregion

		#region TabOrderIndex
		public double TabOrderIndex
		{
			get { return 1; }
		}
		#endregion 

		#region UI
		public FrameworkElement UI
		{
			// The control itself serves as the section's UI, so the host displays this instance
			// directly.
			get { return this; }
		}
		#endregion 

		#region IsApplicable
		public bool IsApplicable(IVisualObject visualObject)
		{
			// The suppression check comes first, so a suppressed section reports not applicable
			// whatever object is passed.
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
				return false;

			// Only rib items qualify. Each is wrapped in a RibItemComponent so that the component
			// overload decides by type id and active method.
			var ribItem = visualObject as IRibItem;
			return ribItem != null && IsApplicable(new RibItemComponent(ribItem));
		}
		#endregion 

		#region IsApplicable
		public bool IsApplicable(IAirComponent component)
		{
			if (component == null)
				throw new ArgumentNullException("component");
			// Both conditions must hold: the component is of the Blasting type, and the active
			// method is EVDATOMethod.
			return component.TypeId == Blasting.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;
		}
		#endregion 

		#region SelectedComponents
		public IEnumerable<RibItemComponent> SelectedComponents
		{
			// Filters the scene selection through IsApplicable, keeps rib items and wraps each in
			// a new RibItemComponent, so every read of this property builds fresh wrappers.
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
		}
		#endregion 

		#region RegisterEventHandlers
		public void RegisterEventHandlers()
		{
		}
		#endregion
		#region ExplosiveFumesDictionaryId
		/// <summary>
		/// Dictionary identity passed to ElementDictionaryForm when the fumes box's extra button is
		/// clicked.
		/// </summary>
		public readonly Guid ExplosiveFumesDictionaryId = new Guid("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b");
		#endregion

		#region Initialize
		#region Overload for visual object

		/// <summary>
		/// The visualObject argument is only null-checked. The edited set is the whole applicable
		/// selection, not just this object.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null)
				throw new ArgumentNullException("visualObject");
			// Clearing first keeps components from an earlier Initialize out of the next Save.
			_editedItems.Clear();
			_editedItems.AddRange(SelectedComponents);
			Initialize();
		} 
		#endregion

		#region Overload for airitem component

		/// <summary>
		/// Edits exactly one component, so every multi-item agreement check below trivially
		/// succeeds.
		/// </summary>
		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null)
				throw new ArgumentNullException("component");
			_editedItems.Clear();
			_editedItems.Add(component);
			Initialize();
		}
		#endregion

		#region Private common method

		private void Initialize()
		{
			// With an empty list every control keeps whatever it showed before.
			if (!_editedItems.Any())
				return;
			// The first item is the reference value for the "all items agree" checks that follow.
			var firstItem = _editedItems.First();

			// Configure receives the whole edited list and a per-item accessor, so the box
			// reflects all selected items, not only the first.
			UIControlHelpers.Configure(_tbMass, ExplosiveMassQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveMass(i), 0.01);


			UIControlHelpers.Configure(_tbFumes, ExplosiveFumesQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveFumes(i), 0.01);


			// Vent periods count as shared when each is within 0.1 of the first. For example, 30.0
			// and 30.05 show 30.0, but 30.0 and 30.2 leave the box empty.
			if (_editedItems.All(i => Math.Abs(AirComponentProps.VentPeriod(i) - AirComponentProps.VentPeriod(firstItem)) < 0.1))
				_tbVentPeriod.SetSelectedValue(AirComponentProps.VentPeriod(firstItem));
			else
				_tbVentPeriod.SetSelectedValue(null);

			// The index mapping 0 to 3 must stay in step with the switch in Save and with
			// CbBlastingTypeChanged. An enum value outside these four cases leaves SelectedIndex
			// as it was; a mismatch sets -1.
			if (_editedItems.All(i => AirComponentProps.BlastingType(i) == AirComponentProps.BlastingType(firstItem)))
			{
				switch (AirComponentProps.BlastingType(firstItem))
				{
					case BlastingTypes.HorizontalStope:
						_cbBlastingType.SelectedIndex = 0;
						break;
					case BlastingTypes.RaiseStope:
						_cbBlastingType.SelectedIndex = 1;
						break;
					case BlastingTypes.FrontOreDischarge:
						_cbBlastingType.SelectedIndex = 2;
						break;
					case BlastingTypes.SecondaryBreakage:
						_cbBlastingType.SelectedIndex = 3;
						break;
				}

			}
			else
				_cbBlastingType.SelectedIndex = -1;
			// Called directly because setting SelectedIndex to its current value raises no
			// SelectionChanged, which would leave the groups out of step with the loaded value.
			CbBlastingTypeChanged(this, null);

			// Same pattern as blasting type. Indexes 0 to 2 must match Save and
			// CbStopeVentMethodChanged.
			if (_editedItems.All(i => AirComponentProps.StopeVentMethod(i) == AirComponentProps.StopeVentMethod(firstItem)))
			{
				switch (AirComponentProps.StopeVentMethod(firstItem))
				{
					case StopeVentMethods.Force:
						_cbStopeVentMethod.SelectedIndex = 0;
						break;
					case StopeVentMethods.Exhaust:
						_cbStopeVentMethod.SelectedIndex = 1;
						break;
					case StopeVentMethods.Combined:
						_cbStopeVentMethod.SelectedIndex = 2;
						break;
				}

			}
			else
				_cbStopeVentMethod.SelectedIndex = -1;
			CbStopeVentMethodChanged(this, null);
			

			// The same rib length feeds two boxes. Save reads _tbRibLength for blasting index 0
			// and _tbBreakageRibLength for index 3.
			UIControlHelpers.Configure(_tbRibLength, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i), 0.01);
			UIControlHelpers.Configure(_tbBreakageRibLength, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i), 0.01);


			// Three boxes share one value. Save reads _tbRibCrossArea for index 0,
			// _tbRibCrossArea2 for index 1 and _tbBreakageRibCrossArea for index 3, and none for
			// index 2.
			UIControlHelpers.Configure(_tbRibCrossArea, RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
		    UIControlHelpers.Configure(_tbRibCrossArea2, RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            UIControlHelpers.Configure(_tbBreakageRibCrossArea, RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            


			// Duct location drives no visibility, so no handler call follows this block.
			if (_editedItems.All(i => AirComponentProps.DuctLocation(i) == AirComponentProps.DuctLocation(firstItem)))
			{
				switch (AirComponentProps.DuctLocation(firstItem))
				{
					case DuctLocations.Center:
						_cbDuctLocation.SelectedIndex = 0;
						break;
					case DuctLocations.Corner:
						_cbDuctLocation.SelectedIndex = 1;
						break;
				}

			}
			else
				_cbDuctLocation.SelectedIndex = -1;
			// The duct diameter is configured with RibPerimeterQuantity as its quantity, and Save
			// reads it back with the same id.
			UIControlHelpers.Configure(_tbDuctDiameter, RibPerimeterQuantity.IdValue, _editedItems, i => AirComponentProps.ForceFanDuctDiameter(i), 0.01);

			// Leakage uses a 0.001 tolerance, which is tighter than the 0.1 used for the vent
			// period.
			if (_editedItems.All(i => Math.Abs(AirComponentProps.Leakage(i) - AirComponentProps.Leakage(firstItem)) < 0.001))
				_tbDuctLeakage.SetSelectedValue(AirComponentProps.Leakage(firstItem));
			else
				_tbDuctLeakage.SetSelectedValue(null);


			UIControlHelpers.Configure(_tbForceFanDuctL, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.ForceFanStopeFaceToDuctL(i), 0.01);

			UIControlHelpers.Configure(_tbPollutedVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.TotalVolume(i, 10000), 0.01);
		    UIControlHelpers.Configure(_tbRibVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);

			UIControlHelpers.Configure(_tbHeight, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.Height(i), 0.01);
			
			// Indexes 0 to 2 here must match Save and the index 2 check in CbConstructionChanged.
			if (_editedItems.All(i => AirComponentProps.RaiseConstruction(i) == AirComponentProps.RaiseConstruction(firstItem)))
			{
				switch (AirComponentProps.RaiseConstruction(firstItem))
				{
					case RaiseConstructionMethods.UsualMethod:
						_cbRaiseConstruction.SelectedIndex = 0;
						break;
					case RaiseConstructionMethods.OldDrillingRig:
						_cbRaiseConstruction.SelectedIndex = 1;
						break;
					case RaiseConstructionMethods.ModernDrillingRig:
						_cbRaiseConstruction.SelectedIndex = 2;
						break;
				}
			}
			else
				_cbRaiseConstruction.SelectedIndex = -1;

			// Loaded even when construction index 2 will hide this combo, so Save still writes
			// whatever index it holds.
			if (_editedItems.All(i => AirComponentProps.RaiseVentMethod(i) == AirComponentProps.RaiseVentMethod(firstItem)))
			{
				switch (AirComponentProps.RaiseVentMethod(firstItem))
				{
					case RaiseVentMethods.ForcingAirThroughDuct:
						_cbRaiseVentMethod.SelectedIndex = 0;
						break;
					case RaiseVentMethods.AirWaterMixture:
						_cbRaiseVentMethod.SelectedIndex = 1;
						break;
					case RaiseVentMethods.ExhaustingAirThroughHole:
						_cbRaiseVentMethod.SelectedIndex = 2;
						break;
				}
			}
			else
				_cbRaiseVentMethod.SelectedIndex = -1;
			// Runs after both raise combos are set, so the raise vent method row is shown or
			// hidden to fit the loaded construction.
			CbConstructionChanged(this, null);


			UIControlHelpers.Configure(_tbRockDensity, AirDensityQuantity.IdValue, _editedItems, i => AirComponentProps.RockDensity(i), 0.01);

			UIControlHelpers.Configure(_tbStopeFaceMovement, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.StopeFaceMovement(i), 0.01);

			UIControlHelpers.Configure(_tbExhaustFanDuctL, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.ExhaustFanStopeFaceToDuctL(i), 0.01);



            // A null IsChecked stands for disagreement among items. Save then leaves each item's
            // blind heading value unchanged.
            if (_editedItems.All(i => AirComponentProps.BlindHeading(i) == AirComponentProps.BlindHeading(firstItem)))
                _cbBlindHeading.IsChecked = AirComponentProps.BlindHeading(firstItem);
            else
                _cbBlindHeading.IsChecked = null;
            // Syncs the breakage and rib volume rows with the loaded three-state value.
            CbBlindHeadingChecked(this, null);
        }
		#endregion
		#endregion

		#region Save

		#region Fileds
		/// <summary>
		/// Shared between Initialize, which fills it, and Save, which writes to each entry in list
		/// order.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
		#endregion 

		public ISceneCommand Save()
		{
			// Every control is re-read once per component, so all edited items receive the same
			// values from the panel.
			for (var i = 0; i < _editedItems.Count; i++)
			{
				// A fresh local per pass means each ReadValue lambda captures its own component.
				var component = _editedItems[i];
				UIControlHelpers.ReadValue(_tbMass, ExplosiveMassQuantity.IdValue, false, mass => AirComponentProps.SetExplosiveMass(component, mass.Value));
				UIControlHelpers.ReadValue(_tbFumes, ExplosiveFumesQuantity.IdValue, false, fumes => AirComponentProps.SetExplosiveFumes(component, fumes.Value));

				// The text is parsed again here. The value is written only when present and valid,
				// so an empty or mixed box keeps each item's own vent period.
				_tbVentPeriod.ReadSelectedValueFromText();
				if (_tbVentPeriod.SelectedValue.HasValue && _tbVentPeriod.SelectedValueIsValid())
					AirComponentProps.SetVentPeriod(component, _tbVentPeriod.SelectedValue.Value);

				// Index -1 (mixed) matches no case, so the blasting type and rib dimensions stay
				// unchanged. Index 2 writes only the type.
				switch (_cbBlastingType.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetBlastingType(component,BlastingTypes.HorizontalStope);
                        UIControlHelpers.ReadValue(_tbRibLength, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
						UIControlHelpers.ReadValue(_tbRibCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
						break;
					case 1:
						AirComponentProps.SetBlastingType(component, BlastingTypes.RaiseStope);
                        UIControlHelpers.ReadValue(_tbRibCrossArea2, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
						break;
					case 2:
						AirComponentProps.SetBlastingType(component, BlastingTypes.FrontOreDischarge);
						break;
					case 3:
						AirComponentProps.SetBlastingType(component, BlastingTypes.SecondaryBreakage);
                        UIControlHelpers.ReadValue(_tbBreakageRibLength, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
						UIControlHelpers.ReadValue(_tbBreakageRibCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
						break;
				}

				// Index -1 leaves each item's stope ventilation method untouched.
				switch (_cbStopeVentMethod.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetStopeVentMethod(component,StopeVentMethods.Force);
						break;
					case 1:
						AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Exhaust);
						break;
					case 2:
						AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Combined);
						break;
				}

				// Index -1 leaves each item's duct location untouched.
				switch (_cbDuctLocation.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetDuctLocation(component, DuctLocations.Center);
						break;
					case 1:
						AirComponentProps.SetDuctLocation(component, DuctLocations.Corner);
						break;
				}
				UIControlHelpers.ReadValue(_tbDuctDiameter, RibPerimeterQuantity.IdValue, false, diameter => AirComponentProps.SetForceFanDuctDiameter(component, diameter.Value));

				// Same rule as the vent period: nothing is written unless the parsed value exists
				// and is valid.
				_tbDuctLeakage.ReadSelectedValueFromText();
				if (_tbDuctLeakage.SelectedValue.HasValue && _tbDuctLeakage.SelectedValueIsValid())
					AirComponentProps.SetLeakage(component, _tbDuctLeakage.SelectedValue.Value);

				UIControlHelpers.ReadValue(_tbForceFanDuctL, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetForceFanStopeFaceToDuctL(component, length.Value));

				// The polluted volume box is written through SetTotalVolume, the counterpart of
				// the TotalVolume call used when loading.
				UIControlHelpers.ReadValue(_tbPollutedVolume, RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetTotalVolume(component, volume.Value));
			    UIControlHelpers.ReadValue(_tbRibVolume, RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetRibVolume(component, volume.Value));

				UIControlHelpers.ReadValue(_tbHeight, RibLengthQuantity.IdValue, false, height => AirComponentProps.SetHeight(component, height.Value));

				// Written even when the raise group is hidden, since these switches do not look at
				// the blasting type.
				switch (_cbRaiseConstruction.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetRaiseConstruction(component,RaiseConstructionMethods.UsualMethod);
						break;
					case 1:
						AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.OldDrillingRig);
						break;
					case 2:
						AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.ModernDrillingRig);
						break;
				}

				// Runs regardless of construction index 2, which only hides this combo.
				switch (_cbRaiseVentMethod.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetRaiseVentMethod(component,RaiseVentMethods.ForcingAirThroughDuct);
						break;
					case 1:
						AirComponentProps.SetRaiseVentMethod(component, RaiseVentMethods.AirWaterMixture);
						break;
					case 2:
						AirComponentProps.SetRaiseVentMethod(component, RaiseVentMethods.ExhaustingAirThroughHole);
						break;
				}

				UIControlHelpers.ReadValue(_tbRockDensity, AirDensityQuantity.IdValue, false, density => AirComponentProps.SetRockDensity(component, density.Value));

				UIControlHelpers.ReadValue(_tbStopeFaceMovement, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetStopeFaceMovement(component, length.Value));

				UIControlHelpers.ReadValue(_tbExhaustFanDuctL, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetExhaustFanStopeFaceToDuctL(component, length.Value));

			    // Only a definite checked or unchecked state is written. The mixed null state is
			    // skipped.
			    if (_cbBlindHeading.IsChecked != null)
                    AirComponentProps.SetBlindHeading(component, _cbBlindHeading.IsChecked == true);

				// Persists the component after all setters for it have run.
				AirComponentProps.SaveProperties(component);
			}
			// No scene command is produced, so the changes are applied directly during Save rather
			// than returned to the caller.
			return null;
		}
		#endregion 

		#region PanelIsVisible
		public bool PanelIsVisible { get; set; }
		#endregion 

		#region IsResizable
		public bool IsResizable
		{
			get { return false; }
		}
		#endregion

		#region ExplosiveFumes

		/// <summary>
		/// Opens a dictionary picker with a caption in the current language. A null result means
		/// nothing was chosen, so the box is left as it was.
		/// </summary>
		private void TbFumesExtraButtonClick(object sender, EventArgs e)
		{
			var value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Explosive Fume Emission" : "Газовость взрывчатых веществ", ExplosiveFumesDictionaryId,
				ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(ExplosiveFumesQuantity.IdValue));
			if (value == null)
				return;
			// Only the box is updated here. The value reaches the components when Save runs.
			UIControlHelpers.Configure(_tbFumes, ExplosiveFumesQuantity.IdValue, value);
		}
		#endregion 

		#region Changers

		/// <summary>
		/// Collapses all four groups before showing one, so index -1 (mixed) leaves every blasting
		/// group hidden.
		/// </summary>
		private void CbBlastingTypeChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			_gHorizontalStope.Visibility = Visibility.Collapsed;
			_gRaise.Visibility = Visibility.Collapsed;
			_gFrontOreDischarge.Visibility = Visibility.Collapsed;
			_gBreakage.Visibility = Visibility.Collapsed;
			switch (_cbBlastingType.SelectedIndex)
			{
				case 0:
					_gHorizontalStope.Visibility = Visibility.Visible;
					return;
				case 1:
					_gRaise.Visibility = Visibility.Visible;
					return;
				case 2:
					_gFrontOreDischarge.Visibility = Visibility.Visible;
					return;
				case 3:
					_gBreakage.Visibility = Visibility.Visible;
					return;
			}
		}

		/// <summary>
		/// Same scheme as the blasting groups: -1 hides all three fan groups.
		/// </summary>
		private void CbStopeVentMethodChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			_gForceFan.Visibility = Visibility.Collapsed;
			_gExhaustFan.Visibility = Visibility.Collapsed;
			_gCombinedFan.Visibility = Visibility.Collapsed;

			switch (_cbStopeVentMethod.SelectedIndex)
			{
				case 0:
					_gForceFan.Visibility = Visibility.Visible;
					return;
				case 1:
					_gExhaustFan.Visibility = Visibility.Visible;
					return;
				case 2:
					_gCombinedFan.Visibility = Visibility.Visible;
					return;
			}
		}

		/// <summary>
		/// Index 2, ModernDrillingRig by the mapping in Initialize, hides both the raise vent
		/// method label and its combo. Every other index, including -1, shows them.
		/// </summary>
		private void CbConstructionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (_cbRaiseConstruction.SelectedIndex == 2)
			{
				_tRaiseVentMethod.Visibility = Visibility.Collapsed;
				_cbRaiseVentMethod.Visibility = Visibility.Collapsed;
			}
			else
			{
				_tRaiseVentMethod.Visibility = Visibility.Visible;
				_cbRaiseVentMethod.Visibility = Visibility.Visible;
			}
		}

        /// <summary>
        /// Everything is collapsed first. True then shows the breakage length and area rows, false
        /// shows the rib volume row, and null (mixed) leaves both hidden.
        /// </summary>
        private void CbBlindHeadingChecked(object sender, RoutedEventArgs e)
        {
            _tbBreakageRibCrossArea.Visibility = Visibility.Collapsed;
            _tBreakageRibCrossArea.Visibility = Visibility.Collapsed;
            _tBreakageRibLength.Visibility = Visibility.Collapsed;
            _tbBreakageRibLength.Visibility = Visibility.Collapsed;

            _tRibVolume.Visibility = Visibility.Collapsed;
            _tbRibVolume.Visibility = Visibility.Collapsed;


            if (_cbBlindHeading.IsChecked == true)
            {
                _tbBreakageRibCrossArea.Visibility = Visibility.Visible;
                _tBreakageRibCrossArea.Visibility = Visibility.Visible;
                _tBreakageRibLength.Visibility = Visibility.Visible;
                _tbBreakageRibLength.Visibility = Visibility.Visible;

            }

            if (_cbBlindHeading.IsChecked == false)
            {
                _tRibVolume.Visibility = Visibility.Visible;
                _tbRibVolume.Visibility = Visibility.Visible;
            }
        }

        #endregion
    }
}
