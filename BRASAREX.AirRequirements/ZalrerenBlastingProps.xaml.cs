/*
 * Edits the blasting properties of one or more airway components while the active air method is a
 * ZalrerenMethod. One of the two Initialize overloads fills _editedItems, either from the scene
 * selection or from a single component. The private Initialize then loads the first item's values
 * into the controls, and blanks a control when the items disagree. Save writes every control back
 * into each edited item and then calls SaveProperties on it. Which controls and blasting types are
 * offered depends on whether IoC.MethodCalculatingAmountAir is one of
 * _availableCalculationMethods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class ZalrerenBlastingProps : IAirComponentPropsSection
    {
        /// <summary>
        /// Returned as Id; IsApplicable looks up this id in the method's suppressed-section list.
        /// </summary>
        public static readonly Guid IdValue = new Guid("3e628c7a-e03c-49f4-98ee-db9d3f89cb0f");
        /// <summary>
        /// Components being edited; each Initialize overload clears and refills it, and Save writes
        /// to every entry.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        /// <summary>
        /// When the current calculation method is in this list, a reduced layout is used: duct lag
        /// is shown, duct diameter, leakage and water content are hidden, and only two blasting
        /// types are offered.
        /// </summary>
        private readonly List<Guid>
            _availableCalculationMethods = new List<Guid>()
                {
                    TalnahskoeMethod.IdValue,
                    OctyabrskoeMethod.IdValue,
                    Galravex1Method.IdValue,
                    GorozubovskoeMethod.IdValue,
                    KalargonskoeMethod.IdValue
                };


        public ZalrerenBlastingProps()
        {
            InitializeComponent();
        }

        public Guid Id => IdValue;

        public double OrderIndex => -1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Blasting" : "Взрывные работы";

        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        /// <summary>
        /// The suppression check runs first, then the object must be an IRibItem; it is wrapped and
        /// passed to the component overload.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            if(AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;
            if(!(visualObject is IRibItem ribItem))
                return false;
            return IsApplicable(new RibItemComponent(ribItem));
        }

        public bool IsApplicable(IAirComponent component)
        {
            if(component == null)
                throw new ArgumentNullException(nameof(component));
            // Applies only to blasting components while the active method is a ZalrerenMethod.
            return component.TypeId == Blasting.IdValue && AirService.Default.Method() is ZalrerenMethod;
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get
            {
                // Filters the scene selection through IsApplicable(IVisualObject), so non-rib
                // objects and non-blasting items are dropped; the query is lazy and makes new
                // wrappers on each enumeration.
                return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));
            }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The argument is only null-checked; the edited items come from the whole scene selection,
        /// not from visualObject.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if(visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        /// <summary>
        /// ownerWindow is not used; only the given component is edited.
        /// </summary>
        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if(component == null)
                throw new ArgumentNullException(nameof(component));
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        /// <summary>
        /// Visibility and item sources are set before any selection index, because the indexes
        /// refer to positions in these lists; with no items the controls keep their defaults.
        /// </summary>
        private void Initialize()
        {
            SetVisibility();

            _cbBlastingType.ItemsSource = BlastingTypeList;
            _cbCrossSectionType.ItemsSource = CrossSectionTypeList;
            _cbCrossSectionType.SelectedIndex = 0;

            if(!_editedItems.Any())
                return;

            var firstItem = _editedItems.First();

            // Taken from the first item even if the others differ; a negative value falls back to
            // the first entry, Arch.
            _cbCrossSectionType.SelectedIndex = firstItem.GetCrossAreaType();

            if(_cbCrossSectionType.SelectedIndex < 0)
                _cbCrossSectionType.SelectedIndex = 0;

            _tbMass.Configure(ExplosiveMassQuantity.IdValue, _editedItems, i => i.ExplosiveMass());
            // Values within 0.1 count as equal, so 30.0 and 30.05 show 30.0; otherwise the box is
            // cleared to null.
            if(_editedItems.All(i => Math.Abs(i.VentPeriod() - firstItem.VentPeriod()) < 0.1))
                _tbVentPeriod.SetSelectedValue(firstItem.VentPeriod());
            else
                _tbVentPeriod.SetSelectedValue(null);

            // Gives -1 when the items differ or when the first item's type is not in the current
            // list, for example Camera under the reduced layout.
            _cbBlastingType.SelectedIndex = _editedItems.All(i => i.BlastingType() == firstItem.BlastingType())
                                                ? GetItemIndex(BlastingTypeList, firstItem.BlastingType())
                                                : -1;

            // Called directly so the group visibility follows the index just set; the handler
            // reads only the combo box, so the null arguments do no harm.
            CbBlastingTypeChanged(this, null);

            _tbRibLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => i.RibLength());
            _tbDuctLag.Configure(RibLengthQuantity.IdValue, _editedItems, i => i.GetDuctLag());
            _tbRibCrossArea.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => i.RibCrossSectionArea());
            // Both cross-area boxes show the same value; Save reads only the one matching the
            // blasting type.
            _tbRibCrossArea2.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => i.RibCrossSectionArea());

            // Compared exactly; checked means the numeric value is non-zero, and null puts the box
            // in the indeterminate state.
            if(_editedItems.All(i => i.WaterContent() == firstItem.WaterContent()))
                _cbWaterContent.IsChecked = (int) firstItem.WaterContent() != 0;
            else
                _cbWaterContent.IsChecked = null;

            _tbDuctDiameter.Configure(RibPerimeterQuantity.IdValue, _editedItems, i => i.ForceFanDuctDiameter());

            if(_editedItems.All(i => Math.Abs(i.Leakage() - firstItem.Leakage()) < 0.001))
            {
                // Leakage is stored as a factor and shown as a percentage over 1, e.g. 1.25 gives
                // 25; the 0.001 tolerance on the factor equals 0.1 percentage point.
                var leakageWithPercentUnits = (firstItem.Leakage() - 1)*100;
                _tbDuctLeakage1.SetSelectedValue(leakageWithPercentUnits);
                _tbDuctLeakage2.SetSelectedValue(leakageWithPercentUnits);
            }
            else
            {
                _tbDuctLeakage1.SetSelectedValue(null);
                _tbDuctLeakage2.SetSelectedValue(null);
            }

            _tbHeight.Configure(RibLengthQuantity.IdValue, _editedItems, i => i.Height());

            if (_editedItems.All(i => i.RaiseConstruction() == firstItem.RaiseConstruction()))
            {
                // WithWindingEngine and OldDrillingRig share index 1, and Save writes index 1 back
                // as OldDrillingRig; any other value leaves the index as it was.
                switch(firstItem.RaiseConstruction())
                {
                    case RaiseConstructionMethods.UsualMethod:
                        _cbRaiseConstruction.SelectedIndex = 0;
                        break;
                    case RaiseConstructionMethods.WithWindingEngine:
                    case RaiseConstructionMethods.OldDrillingRig:
                        _cbRaiseConstruction.SelectedIndex = 1;
                        break;
                }
            }
            else
            {
                _cbRaiseConstruction.SelectedIndex = -1;
            }

            _tbRibVolume.Configure(RibVolumeQuantity.IdValue, _editedItems, i => i.RibVolume());
        }

        /// <summary>
        /// Linear search by BlastingType; returns -1 when absent; the list is materialised because
        /// the source is an iterator.
        /// </summary>
        private int GetItemIndex(IEnumerable<BlastingTypeVM> data, BlastingTypes item)
        {
            var dataAsList = data.ToList();

            for(var i = 0; i < dataAsList.Count; i++)
            {
                if(dataAsList[i].BlastingType == item)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Toggles the two layouts described at _availableCalculationMethods; _tbDuctLeakage2 is
        /// not changed here.
        /// </summary>
        private void SetVisibility()
        {
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                _lbDuctLag.Visibility = Visibility.Visible;
                _tbDuctLag.Visibility = Visibility.Visible;
                _lbDuctDiameter.Visibility = Visibility.Collapsed;
                _tbDuctDiameter.Visibility = Visibility.Collapsed;
                _lbDuctLeakage.Visibility = Visibility.Collapsed;
                _tbDuctLeakage1.Visibility = Visibility.Collapsed;
                _lbWaterContent.Visibility = Visibility.Collapsed;
                _cbWaterContent.Visibility = Visibility.Collapsed;
            }
            else
            {
                _lbDuctLag.Visibility = Visibility.Collapsed;
                _tbDuctLag.Visibility = Visibility.Collapsed;
                _lbDuctDiameter.Visibility = Visibility.Visible;
                _tbDuctDiameter.Visibility = Visibility.Visible;
                _lbDuctLeakage.Visibility = Visibility.Visible;
                _tbDuctLeakage1.Visibility = Visibility.Visible;
                _lbWaterContent.Visibility = Visibility.Visible;
                _cbWaterContent.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// Yields new view models on each enumeration; their order sets the combo box indexes that
        /// GetItemIndex returns.
        /// </summary>
        private IEnumerable<BlastingTypeVM> BlastingTypeList
        {
            get
            {
                if(_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
                {
                    yield return new BlastingTypeVM(BlastingTypes.HorizontalStope);
                    yield return new BlastingTypeVM(BlastingTypes.TreatmentRib);
                }
                else
                {
                    yield return new BlastingTypeVM(BlastingTypes.Camera);
                    yield return new BlastingTypeVM(BlastingTypes.HorizontalStope);
                    yield return new BlastingTypeVM(BlastingTypes.RaiseStope);
                    yield return new BlastingTypeVM(BlastingTypes.ThroughAirway);
                }
            }
        }

        /// <summary>
        /// Positional order must match the index that GetCrossAreaType returns, since Initialize
        /// assigns that value as SelectedIndex.
        /// </summary>
        private IEnumerable<CrossSectionTypeVM> CrossSectionTypeList
        {
            get
            {
                yield return new CrossSectionTypeVM(CrossSectionTypes.Arch);
                yield return new CrossSectionTypeVM(CrossSectionTypes.Square);
                yield return new CrossSectionTypeVM(CrossSectionTypes.Rectangle);
                yield return new CrossSectionTypeVM(CrossSectionTypes.Circle);
            }
        }

        /// <summary>
        /// The blasting type is read once as a nullable int; with no selection it is null, so no
        /// type, cross area or leakage is written.
        /// </summary>
        public ISceneCommand Save()
        {
            var blastingType = (_cbBlastingType.SelectedItem as BlastingTypeVM)?.Id;
            foreach(var component in _editedItems)
            {
                _tbMass.ReadValue(ExplosiveMassQuantity.IdValue, false, mass => component.SetExplosiveMass(mass.Value));
                // Re-read from the text for each component; the value is written only when it is
                // present and valid.
                _tbVentPeriod.ReadSelectedValueFromText();
                if(_tbVentPeriod.SelectedValue != null)
                {
                    if(_tbVentPeriod.SelectedValueIsValid())
                        component.SetVentPeriod(_tbVentPeriod.SelectedValue.Value);
                }
                // SecondaryBreakage is handled here though neither list offers it; null or an
                // unknown id matches no case and keeps the item's type.
                switch(blastingType)
                {
                    case (int) BlastingTypes.HorizontalStope:
                        component.SetBlastingType(BlastingTypes.HorizontalStope);
                        break;
                    case (int) BlastingTypes.RaiseStope:
                        component.SetBlastingType(BlastingTypes.RaiseStope);
                        break;
                    case (int)BlastingTypes.Camera:
                        component.SetBlastingType(BlastingTypes.Camera);
                        break;
                    case (int)BlastingTypes.SecondaryBreakage:
                        component.SetBlastingType(BlastingTypes.SecondaryBreakage);
                        break;
                    case (int)BlastingTypes.TreatmentRib:
                        component.SetBlastingType(BlastingTypes.TreatmentRib);
                        break;
                    case (int)BlastingTypes.ThroughAirway:
                        component.SetBlastingType(BlastingTypes.ThroughAirway);
                        break;
                }
                _tbDuctLag.ReadValue(RibLengthQuantity.IdValue, false, lag => component.SetDuctLag(lag.Value));
                _tbRibLength.ReadValue(RibLengthQuantity.IdValue, false, length => component.SetRibLength(length.Value));
                // Only the box belonging to the chosen type is saved, so the hidden duplicate
                // cannot overwrite it.
                if(blastingType == (int) BlastingTypes.HorizontalStope)
                    _tbRibCrossArea.ReadValue(RibCrossAreaQuantity.IdValue, false,
                        area => component.SetRibCrossSectionArea(area.Value));
                if(blastingType == (int) BlastingTypes.RaiseStope)
                    _tbRibCrossArea2.ReadValue(RibCrossAreaQuantity.IdValue, false,
                        area => component.SetRibCrossSectionArea(area.Value));
                // Indeterminate keeps each item's own water content; checked maps to Dusting,
                // unchecked to Cast.
                if(_cbWaterContent.IsChecked != null)
                    component.SetWaterContent(_cbWaterContent.IsChecked.Value
                                                  ? WaterContents.Dusting
                                                  : WaterContents.Cast);
                _tbDuctDiameter.ReadValue(RibPerimeterQuantity.IdValue, false, diameter => component.SetForceFanDuctDiameter(diameter.Value));
                // The direct cast assumes an item is selected, which Initialize arranges by
                // falling back to index 0 for negative values.
                component.SetCrossAreaType(((CrossSectionTypeVM) _cbCrossSectionType.SelectedItem).Id);
                // Converts the percentage back to a factor, e.g. 25 becomes 25 / 100 + 1 = 1.25.
                if(blastingType == (int) BlastingTypes.HorizontalStope)
                {
                    _tbDuctLeakage1.ReadSelectedValueFromText();
                    if(_tbDuctLeakage1.SelectedValue != null)
                    {
                        if(_tbDuctLeakage1.SelectedValueIsValid())
                            component.SetLeakage(_tbDuctLeakage1.SelectedValue.Value / 100 + 1);
                    }
                }
                if(blastingType == (int) BlastingTypes.RaiseStope)
                {
                    _tbDuctLeakage2.ReadSelectedValueFromText();
                    if(_tbDuctLeakage2.SelectedValue != null)
                    {
                        if(_tbDuctLeakage2.SelectedValueIsValid())
                            component.SetLeakage(_tbDuctLeakage2.SelectedValue.Value / 100 + 1);
                    }
                }
                _tbHeight.ReadValue(RibLengthQuantity.IdValue, false, height => component.SetHeight(height.Value));
                // An index of -1 (mixed values) writes nothing and keeps each item's construction
                // method.
                switch (_cbRaiseConstruction.SelectedIndex)
                {
                    case 0:
                        component.SetRaiseConstruction(RaiseConstructionMethods.UsualMethod);
                        break;
                    case 1:
                        component.SetRaiseConstruction(RaiseConstructionMethods.OldDrillingRig);
                        break;
                }
                _tbRibVolume.ReadValue(RibVolumeQuantity.IdValue, false, volume => component.SetRibVolume(volume.Value));

                // Called after all setters so each component saves its full set of new values.
                component.SaveProperties();
            }
            // No scene command is returned; the changes are applied directly to the components.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        /// <summary>
        /// All three type groups are collapsed first so at most one stays visible. In the reduced
        /// layout the duct group is hidden for TreatmentRib, and both offered types use the
        /// horizontal-stope group. Otherwise SecondaryBreakage shares the camera group, and
        /// ThroughAirway or no selection shows none.
        /// </summary>
        private void CbBlastingTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            var blastingType = (_cbBlastingType.SelectedItem as BlastingTypeVM)?.Id;
            _gHorizontalStope.Visibility = Visibility.Collapsed;
            _gRaise.Visibility = Visibility.Collapsed;
            _gCamera.Visibility = Visibility.Collapsed;
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                _gDuct.Visibility = blastingType == (int)BlastingTypes.TreatmentRib ? Visibility.Collapsed : Visibility.Visible;
                _gHorizontalStope.Visibility = blastingType == (int)BlastingTypes.HorizontalStope
                                                   || blastingType == (int)BlastingTypes.TreatmentRib
                                                   ? Visibility.Visible
                                                   : Visibility.Collapsed;
            }
            else
            {
                switch(blastingType)
                {
                    case (int) BlastingTypes.HorizontalStope:
                        _gHorizontalStope.Visibility = Visibility.Visible;
                        break;
                    case (int) BlastingTypes.RaiseStope:
                        _gRaise.Visibility = Visibility.Visible;
                        break;
                    case (int) BlastingTypes.Camera:
                    case (int) BlastingTypes.SecondaryBreakage:
                        _gCamera.Visibility = Visibility.Visible;
                        break;
                }
            }
        }
    }
}
