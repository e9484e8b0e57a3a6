/*
 * A WPF property panel that shows and edits blasting parameters for one or more air components at
 * once. One of the two public Initialize overloads fills _editedItems, and the private Initialize
 * loads every control from that list. Where the components disagree, a control is left blank,
 * unselected or indeterminate. After loading values, Initialize calls the visibility handlers so
 * that only the groups matching the current choices are shown. Save then writes each control that
 * holds a definite value back to every component in _editedItems and calls SaveProperties on each
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

// ReSharper disable once CheckNamespace
namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Логика взаимодействия для PrineRiaBlastingProps.xaml
	/// </summary>
	internal partial class PrineRiaBlastingProps : IAirComponentPropsSection
	{
		/// <summary>
		/// Identifier returned by Id; IsApplicable also checks it against the active method's
		/// suppressed section list.
		/// </summary>
		public static readonly Guid IdValue = new Guid("7a5fb3c8-773e-4511-8caa-668012a6b6b7");

		/// <summary>
		/// Dictionary identifier passed to the picker that TbFumesExtraButtonClick opens.
		/// </summary>
		public readonly Guid ExplosiveFumesDictionaryId = new Guid("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b");

		/// <summary>
		/// Components currently being edited, shared by Initialize and Save; if it is empty,
		/// Initialize leaves the controls untouched and Save writes nothing.
		/// </summary>
		private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

		public PrineRiaBlastingProps()
		{
			InitializeComponent();
		}

		#region IAirComponentPropsSection Members

		public Guid Id
		{
			get { return IdValue; }
		}

		public double OrderIndex
		{
			get { return -1.0; }
		}

		public string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Blasting" : "Взрывные работы"; }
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
			get { return 1.0; }
		}

		public FrameworkElement UI
		{
			get { return this; }
		}

		/// <summary>
		/// The panel is rejected if the current method suppresses this section's Id or if the
		/// object is not an IRibItem; otherwise the item is wrapped and the component overload
		/// decides.
		/// </summary>
		public bool IsApplicable(IVisualObject visualObject)
		{
			if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id)) return false;
			var i = visualObject as IRibItem;
			if (i == null) return false;
			return IsApplicable(new RibItemComponent(i));
		}

		public bool IsApplicable(IAirComponent component)
		{
			if (component == null) throw new ArgumentNullException("component");
			// The panel applies only to blasting components, and only while the PrineRia method is
			// active.
			return component.TypeId == Blasting.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
		}

		public IEnumerable<RibItemComponent> SelectedComponents
		{
			// Filters the current scene selection through IsApplicable and wraps each rib item;
			// the query is lazy and is evaluated again on every enumeration.
			get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i)); }
		}

		public void RegisterEventHandlers()
		{
		}

		/// <summary>
		/// The argument is only null-checked; the edited set comes from the whole scene selection,
		/// not from visualObject itself.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
			if (visualObject == null) throw new ArgumentNullException("visualObject");
			// Clearing first keeps components from a previous selection from being saved with the
			// new one.
			_editedItems.Clear();
			_editedItems.AddRange(SelectedComponents);
			Initialize();
		}

		public void Initialize(IAirComponent component, Window ownerWindow)
		{
			if (component == null) throw new ArgumentNullException("component");
			_editedItems.Clear();
			_editedItems.Add(component);
			Initialize();
		}

		private void Initialize()
		{
			// With nothing to edit, the controls keep whatever they showed before.
			if (!_editedItems.Any()) return;
			// The first component is the reference value for each "do all agree" check below.
			var firstItem = _editedItems.First();

			_tbMass.Configure(ExplosiveMassQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveMass(i), 0.01);
			_tbFumes.Configure(ExplosiveFumesQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveFumes(i), 0.01);

			// Agreement uses a 0.1 tolerance: periods of 30 and 30.05 show 30, while 30 and 30.2
			// leave the box blank (null).
			if (_editedItems.All(i => Math.Abs(AirComponentProps.VentPeriod(i) - AirComponentProps.VentPeriod(firstItem)) < 0.1))
				_tbVentPeriod.SetSelectedValue(AirComponentProps.VentPeriod(firstItem));
			else
				_tbVentPeriod.SetSelectedValue(null);

			// The enum-to-index mapping here must match the index-to-enum switch in Save and the
			// item order of the combo box. A shared value with no matching case leaves the index
			// unchanged.
			if (_editedItems.All(i => AirComponentProps.BlastingType(i) == AirComponentProps.BlastingType(firstItem)))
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
			else _cbBlastingType.SelectedIndex = -1;
			// The handler is called directly because SelectionChanged fires only when the index
			// actually changes, so the group visibility could otherwise stay stale.
			CbBlastingTypeChanged(this, null);

			if (_editedItems.All(i => AirComponentProps.StopeVentMethod(i) == AirComponentProps.StopeVentMethod(firstItem)))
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
			else _cbStopeVentMethod.SelectedIndex = -1;
			CbStopeVentMethodChanged(this, null);

			// Rib length feeds two boxes and cross-section area feeds three, one per blasting-type
			// group; Save reads only the boxes that belong to the chosen type.
			_tbRibLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i), 0.01);
			_tbBreakageRibLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i), 0.01);
			_tbRibCrossArea.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
			_tbRibCrossArea2.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
			_tbBreakageRibCrossArea.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
			if (_editedItems.All(i => AirComponentProps.DuctLocation(i) == AirComponentProps.DuctLocation(firstItem)))
				switch (AirComponentProps.DuctLocation(firstItem))
				{
					case DuctLocations.Center:
						_cbDuctLocation.SelectedIndex = 0;
						break;
					case DuctLocations.Corner:
						_cbDuctLocation.SelectedIndex = 1;
						break;
				}
			else _cbDuctLocation.SelectedIndex = -1;
			_tbDuctDiameter.Configure(RibPerimeterQuantity.IdValue, _editedItems, i => AirComponentProps.ForceFanDuctDiameter(i), 0.01);
			// Leakage uses a tighter 0.001 tolerance than vent period; a mismatch leaves the box
			// blank.
			if (_editedItems.All(i => Math.Abs(AirComponentProps.Leakage(i) - AirComponentProps.Leakage(firstItem)) < 0.001))
				_tbDuctLeakage.SetSelectedValue(AirComponentProps.Leakage(firstItem));
			else
				_tbDuctLeakage.SetSelectedValue(null);
			_tbForceFanDuctL.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.ForceFanStopeFaceToDuctL(i), 0.01);

			_tbPollutedVolume.Configure(RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.TotalVolume(i, 10000), 0.01);
			_tbRibVolume.Configure(RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);

			_tbHeight.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.Height(i), 0.01);
			if (_editedItems.All(i => AirComponentProps.RaiseConstruction(i) == AirComponentProps.RaiseConstruction(firstItem)))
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
			else _cbRaiseConstruction.SelectedIndex = -1;
			if (_editedItems.All(i => AirComponentProps.RaiseVentMethod(i) == AirComponentProps.RaiseVentMethod(firstItem)))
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
			else _cbRaiseVentMethod.SelectedIndex = -1;
			// Refreshes whether the raise vent method row is visible for the construction just
			// loaded.
			CbConstructionChanged(this, null);

			_tbRockDensity.Configure(AirDensityQuantity.IdValue, _editedItems, i => AirComponentProps.RockDensity(i), 0.01);
			_tbStopeFaceMovement.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.StopeFaceMovement(i), 0.01);
			_tbExhaustFanDuctL.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.ExhaustFanStopeFaceToDuctL(i), 0.01);

			// A mixed selection puts the checkbox into its indeterminate (null) state, which
			// CbBlindHeadingChecked treats as neither checked nor unchecked.
			if (_editedItems.All(i => AirComponentProps.BlindHeading(i) == AirComponentProps.BlindHeading(firstItem)))
				_cbBlindHeading.IsChecked = AirComponentProps.BlindHeading(firstItem);
			else
				_cbBlindHeading.IsChecked = null;
			CbBlindHeadingChecked(this, null);
		}

		/// <summary>
		/// Applies every control to every edited component in turn and persists each one. It
		/// returns null rather than a scene command.
		/// </summary>
		public ISceneCommand Save()
		{
			for (var i = 0; i < _editedItems.Count; i++)
			{
				var component = _editedItems[i];

				_tbMass.ReadValue(ExplosiveMassQuantity.IdValue, false, mass => AirComponentProps.SetExplosiveMass(component, mass.Value));
				_tbFumes.ReadValue(ExplosiveFumesQuantity.IdValue, false, fumes => AirComponentProps.SetExplosiveFumes(component, fumes.Value));
				_tbVentPeriod.ReadSelectedValueFromText();
				// A blank or invalid vent period is skipped, so each component keeps its own value
				// when the selection was mixed.
				if (_tbVentPeriod.SelectedValue != null && _tbVentPeriod.SelectedValueIsValid())
					AirComponentProps.SetVentPeriod(component, _tbVentPeriod.SelectedValue.Value);

				// Index -1, meaning the components disagreed, matches no case, so the blasting
				// type and the type-specific rib fields are left as they are. Otherwise only the
				// boxes of the selected type's group are read; front ore discharge reads none.
				switch (_cbBlastingType.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetBlastingType(component, BlastingTypes.HorizontalStope);
						_tbRibLength.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
                        _tbRibCrossArea.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
						break;
					case 1:
						AirComponentProps.SetBlastingType(component, BlastingTypes.RaiseStope);
                        _tbRibCrossArea2.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
						break;
					case 2:
						AirComponentProps.SetBlastingType(component, BlastingTypes.FrontOreDischarge);
						break;
					case 3:
						AirComponentProps.SetBlastingType(component, BlastingTypes.SecondaryBreakage);
                        _tbBreakageRibLength.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
                        _tbBreakageRibCrossArea.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
						break;
				}

				// As with blasting type, an unselected combo (-1) leaves each component's stope
				// vent method unchanged.
				switch (_cbStopeVentMethod.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Force);
						break;
					case 1:
						AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Exhaust);
						break;
					case 2:
						AirComponentProps.SetStopeVentMethod(component, StopeVentMethods.Combined);
						break;
				}
				switch (_cbDuctLocation.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetDuctLocation(component, DuctLocations.Center);
						break;
					case 1:
						AirComponentProps.SetDuctLocation(component, DuctLocations.Corner);
						break;
				}
				_tbDuctDiameter.ReadValue(RibPerimeterQuantity.IdValue, false, diameter => AirComponentProps.SetForceFanDuctDiameter(component, diameter.Value));
				// Same blank-or-invalid skip as vent period, so mixed leakage values survive the
				// save.
				_tbDuctLeakage.ReadSelectedValueFromText();
				if (_tbDuctLeakage.SelectedValue != null && _tbDuctLeakage.SelectedValueIsValid())
					AirComponentProps.SetLeakage(component, _tbDuctLeakage.SelectedValue.Value);
				_tbForceFanDuctL.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetForceFanStopeFaceToDuctL(component, length.Value));

                _tbPollutedVolume.ReadValue(RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetTotalVolume(component, volume.Value));
                _tbRibVolume.ReadValue(RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetRibVolume(component, volume.Value));
                
				_tbHeight.ReadValue(RibLengthQuantity.IdValue, false, height => AirComponentProps.SetHeight(component, height.Value));
				// Raise construction and raise vent method are saved whatever the blasting type
				// is, and whether or not their controls are visible.
				switch (_cbRaiseConstruction.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.UsualMethod);
						break;
					case 1:
						AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.OldDrillingRig);
						break;
					case 2:
						AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.ModernDrillingRig);
						break;
				}
				switch (_cbRaiseVentMethod.SelectedIndex)
				{
					case 0:
						AirComponentProps.SetRaiseVentMethod(component, RaiseVentMethods.ForcingAirThroughDuct);
						break;
					case 1:
						AirComponentProps.SetRaiseVentMethod(component, RaiseVentMethods.AirWaterMixture);
						break;
					case 2:
						AirComponentProps.SetRaiseVentMethod(component, RaiseVentMethods.ExhaustingAirThroughHole);
						break;
				}
				_tbRockDensity.ReadValue(AirDensityQuantity.IdValue, false, density => AirComponentProps.SetRockDensity(component, density.Value));
				_tbStopeFaceMovement.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetStopeFaceMovement(component, length.Value));
				_tbExhaustFanDuctL.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetExhaustFanStopeFaceToDuctL(component, length.Value));

				// Indeterminate means the components disagreed, so each keeps its own blind
				// heading flag.
				if (_cbBlindHeading.IsChecked != null)
					AirComponentProps.SetBlindHeading(component, _cbBlindHeading.IsChecked == true);

				// Called once per component after all of its setters have run.
				AirComponentProps.SaveProperties(component);
			}
			return null;
		}

		public bool PanelIsVisible { get; set; }

		#endregion

		#region IVisualObjectPropertiesSection Members

		public bool IsResizable
		{
			get { return false; }
		}

		#endregion

		private void TbFumesExtraButtonClick(object sender, EventArgs e)
		{
			// Opens a dictionary picker with a localized title and the module's license key. A
			// null result leaves the box unchanged. The chosen value only reconfigures the fumes
			// box and reaches the components when Save runs.
			var value = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish? "Explosive Fume Emission" : "Газовость взрывчатых веществ", ExplosiveFumesDictionaryId, AirRequirementsModule.IdValue.ModuleLicenseKey(), new QuantityDictionaryElementFormatter(ExplosiveFumesQuantity.IdValue));
			if (value == null) return;
			_tbFumes.Configure(ExplosiveFumesQuantity.IdValue, value);
		}

		/// <summary>
		/// All four groups are hidden first, so a switch between types never leaves two groups
		/// visible; index -1 keeps all of them hidden.
		/// </summary>
		private void CbBlastingTypeChanged(object sender, SelectionChangedEventArgs e)
		{
			_gHorizontalStope.Visibility = Visibility.Collapsed;
			_gRaise.Visibility = Visibility.Collapsed;
			_gFrontOreDischarge.Visibility = Visibility.Collapsed;
			_gBreakage.Visibility = Visibility.Collapsed;
			switch (_cbBlastingType.SelectedIndex)
			{
				case 0:
					_gHorizontalStope.Visibility = Visibility.Visible;
					break;
				case 1:
					_gRaise.Visibility = Visibility.Visible;
					break;
				case 2:
					_gFrontOreDischarge.Visibility = Visibility.Visible;
					break;
				case 3:
					_gBreakage.Visibility = Visibility.Visible;
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Hides all three fan groups and then shows the one for the selected method; no selection
		/// leaves all three hidden.
		/// </summary>
		private void CbStopeVentMethodChanged(object sender, SelectionChangedEventArgs e)
		{
			_gForceFan.Visibility = Visibility.Collapsed;
			_gExhaustFan.Visibility = Visibility.Collapsed;
			_gCombinedFan.Visibility = Visibility.Collapsed;
			switch (_cbStopeVentMethod.SelectedIndex)
			{
				case 0:
					_gForceFan.Visibility = Visibility.Visible;
					break;
				case 1:
					_gExhaustFan.Visibility = Visibility.Visible;
					break;
				case 2:
					_gCombinedFan.Visibility = Visibility.Visible;
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// Index 2 (modern drilling rig) hides the raise vent method label and combo; any other
		/// index, including -1, shows them.
		/// </summary>
		private void CbConstructionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_cbRaiseConstruction.SelectedIndex != 2)
			{
				_tRaiseVentMethod.Visibility = Visibility.Visible;
				_cbRaiseVentMethod.Visibility = Visibility.Visible;
			}
			else
			{
				_tRaiseVentMethod.Visibility = Visibility.Collapsed;
				_cbRaiseVentMethod.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Checked shows the breakage length and area fields, unchecked shows the rib volume
		/// fields, and indeterminate (a mixed selection) hides both sets.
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
			else if (_cbBlindHeading.IsChecked == false)
			{
				_tRibVolume.Visibility = Visibility.Visible;
				_tbRibVolume.Visibility = Visibility.Visible;
			}
		}
	}
}
