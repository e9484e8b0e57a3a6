/*
 * Drives a WPF properties panel that shows and edits the blasting settings of one or more airflow
 * components, either from the rib items selected in the scene or from a single component handed in
 * directly. Either Initialize overload fills the shared _editedItems list, then the private
 * Initialize copies each property into its control; a control is left blank or unselected when the
 * items disagree. The selection handlers show only the groups that fit the chosen blasting type,
 * airflow type, camera type and ventilation method. Save walks the same list, writes every control
 * that holds a value back to each component, and persists it, so Initialize must run before Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class BlastingProps : IAirComponentPropsSection, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Identifies this section: Id returns it, and IsApplicable checks it against the service's
        /// list of suppressed section ids.
        /// </summary>
        public static readonly Guid IdValue = new Guid("79d8558c-3fe8-43b0-adc5-793999a968d9");
        /// <summary>
        /// Key of the dictionary that TbFumesExtraButtonClick opens to pick an explosive fume
        /// value.
        /// </summary>
        public readonly Guid ExplosiveFumesDictionaryId = new Guid("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b");

        /// <summary>
        /// Components being edited, shared by Initialize and Save; each Initialize overload clears
        /// it before refilling, so earlier contents never carry over.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public BlastingProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection implementation

        public Guid Id { get { return IdValue; } }
        public double OrderIndex { get { return -1; } }

        public string DisplayName
        {
            // Returns the English title when IoC reports English as the language, and the Russian
            // title otherwise.
            get { return IoC.LanguageIsEnglish ? "Blasting" : "Взрывные работы"; }
        }

        public Guid TabId
        {
            get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
        }

        public string TabDisplayName
        {
            // The tab caption comes from the language text lookup keyed by the common UI module
            // id, not from a literal.
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double TabOrderIndex { get { return 1; } }

        /// <summary>
        /// The control is its own UI, so the host places this instance in its layout.
        /// </summary>
        public FrameworkElement UI { get { return this; } }

        /// <summary>
        /// Applies to a scene object only when the section is not suppressed by the current air
        /// method and the object is a rib item of the blasting component type.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
            {
                return false;
            }

            var ribItem = visualObject as IRibItem;
            // The interface cast sends the call to the IAirComponent overload, which decides by
            // the wrapped item's type id.
            return ribItem != null && ((IAirComponentPropsSection)this).IsApplicable(new RibItemComponent(ribItem));
        }

        /// <summary>
        /// Accepts any component whose TypeId equals Blasting.IdValue; a null component throws
        /// instead of returning false.
        /// </summary>
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            return component.TypeId == Blasting.IdValue;
        }

        /// <summary>
        /// Filters the scene selection through IsApplicable, keeps only IRibItem objects and wraps
        /// each in a new RibItemComponent, so every read yields fresh wrappers.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get
            {
                return from ribItem in (from visualObject in IoC.Scene.SelectedObjects where IsApplicable(visualObject) select visualObject).OfType<IRibItem>()
                       select new RibItemComponent(ribItem);
            }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The passed object is only null-checked; the list is filled from the whole scene
        /// selection, so several rib items can be edited at once.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException("visualObject");
            }

            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        /// <summary>
        /// Edits exactly one component; ownerWindow is not used here.
        /// </summary>
        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        /// <summary>
        /// Copies the edited items' properties into every control, whichever group is visible, so
        /// that a later change of blasting type already shows the stored values. Each field is
        /// filled from the first item only when all items agree; otherwise it is blanked, and Save
        /// then leaves that property as it is on each component.
        /// </summary>
        private void Initialize()
        {
            // An empty list returns with the controls untouched; Save then has nothing to write
            // either.
            if (!_editedItems.Any())
            {
                return;
            }

            var firstItem = _editedItems.First();

            // Numeric fields go through UIControlHelpers.Configure with the quantity id, the whole
            // edited list and a getter for each item; the fields below that skip the helper are
            // compared by hand.
            UIControlHelpers.Configure(_tbMass, ExplosiveMassQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveMass(i), 0.01);
            UIControlHelpers.Configure(_tbFumes, ExplosiveFumesQuantity.IdValue, _editedItems, i => AirComponentProps.ExplosiveFumes(i), 0.01);

            // Vent periods count as equal within 0.1 of the first item: 2.00 and 2.05 show 2.00,
            // while 2.0 and 2.2 leave the box empty.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.VentPeriod(i) - AirComponentProps.VentPeriod(firstItem)) < 0.1))
            {
                _tbVentPeriod.SetSelectedValue(AirComponentProps.VentPeriod(firstItem));
            }
            else
            {
                _tbVentPeriod.SetSelectedValue(null);
            }

            // The switch fixes the combo order as Camera, HorizontalStope, RaiseStope,
            // FrontOreDischarge, SecondaryBreakage; Save and CbBlastingTypeChanged use the same
            // index order.
            if (_editedItems.All(i => AirComponentProps.BlastingType(i) == AirComponentProps.BlastingType(firstItem)))
            {
                switch (AirComponentProps.BlastingType(firstItem))
                {
                    case BlastingTypes.Camera:
                        _cbBlastingType.SelectedIndex = 0;
                        break;
                    case BlastingTypes.HorizontalStope:
                        _cbBlastingType.SelectedIndex = 1;
                        break;
                    case BlastingTypes.RaiseStope:
                        _cbBlastingType.SelectedIndex = 2;
                        break;
                    case BlastingTypes.FrontOreDischarge:
                        _cbBlastingType.SelectedIndex = 3;
                        break;
                    case BlastingTypes.SecondaryBreakage:
                        _cbBlastingType.SelectedIndex = 4;
                        break;
                }
            }
            else
            {
                // Mixed blasting types leave no selection, so Save skips every type-specific
                // field.
                _cbBlastingType.SelectedIndex = -1;
            }

            // The handlers ignore their arguments, so they are called directly with null; this
            // sets group visibility even when SelectedIndex did not change and so raised no
            // SelectionChanged event.
            CbBlastingTypeChanged(this, null);

            // Combo order is Restricted, Free, Mixed, the same order CbAirflowTypeChanged and Save
            // use.
            if (_editedItems.All(i => AirComponentProps.FlowType(i) == AirComponentProps.FlowType(firstItem)))
            {
                switch (AirComponentProps.FlowType(firstItem))
                {
                    case FlowTypes.Restricted:
                        _cbAirflowType.SelectedIndex = 0;
                        break;
                    case FlowTypes.Free:
                        _cbAirflowType.SelectedIndex = 1;
                        break;
                    case FlowTypes.Mixed:
                        _cbAirflowType.SelectedIndex = 2;
                        break;
                }
            }
            else
            {
                _cbAirflowType.SelectedIndex = -1;
            }

            CbAirflowTypeChanged(this, null);

            // Index 1 (ElongatedCamera) is the only one that makes CbCameraTypeChanged show the
            // mine type row.
            if (_editedItems.All(i => AirComponentProps.CameraType(i) == AirComponentProps.CameraType(firstItem)))
            {
                switch (AirComponentProps.CameraType(firstItem))
                {
                    case CameraTypes.LongwallFace:
                        _cbCameraType.SelectedIndex = 0;
                        break;
                    case CameraTypes.ElongatedCamera:
                        _cbCameraType.SelectedIndex = 1;
                        break;
                }
            }
            else
            {
                _cbCameraType.SelectedIndex = -1;
            }

            CbCameraTypeChanged(this, null);

            if (_editedItems.All(i => AirComponentProps.MineType(i) == AirComponentProps.MineType(firstItem)))
            {
                switch (AirComponentProps.MineType(firstItem))
                {
                    case MineTypes.Ore:
                        _cbMineType.SelectedIndex = 0;
                        break;
                    case MineTypes.RockSalt:
                        _cbMineType.SelectedIndex = 1;
                        break;
                    case MineTypes.Other:
                        _cbMineType.SelectedIndex = 2;
                        break;
                }
            }
            else
            {
                _cbMineType.SelectedIndex = -1;
            }

            UIControlHelpers.Configure(_tbCameraVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);

            if (_editedItems.All(i => AirComponentProps.FreeFlowType(i) == AirComponentProps.FreeFlowType(firstItem)))
            {
                // Unlike the switches above, this combo takes the enum value as its index
                // directly, so its items must follow the FreeFlowTypes numeric order.
                _cbCameraFreeFlowType.SelectedIndex = (int)AirComponentProps.FreeFlowType(firstItem);
            }
            else
            {
                _cbCameraFreeFlowType.SelectedIndex = -1;
            }

            UIControlHelpers.Configure(_tbRaiseCrossArea, RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            UIControlHelpers.Configure(_tbHeight, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.Height(i), 0.01);

            // Manual and OldDrillingRig both show as index 1, and Save writes OldDrillingRig for
            // index 1, so a Manual value comes back as OldDrillingRig once saved with that
            // selection.
            if (_editedItems.All(i => AirComponentProps.RaiseConstruction(i) == AirComponentProps.RaiseConstruction(firstItem)))
            {
                switch (AirComponentProps.RaiseConstruction(firstItem))
                {
                    case RaiseConstructionMethods.UsualMethod:
                        _cbRaiseConstruction.SelectedIndex = 0;
                        break;
                    case RaiseConstructionMethods.Manual:
                    case RaiseConstructionMethods.OldDrillingRig:
                        _cbRaiseConstruction.SelectedIndex = 1;
                        break;
                }
            }
            else
            {
                _cbRaiseConstruction.SelectedIndex = -1;
            }

            if (_editedItems.All(i => AirComponentProps.RaiseVentMethod(i) == AirComponentProps.RaiseVentMethod(firstItem)))
            {
                // The index is the RaiseVentMethods value, so combo items must follow the enum
                // order.
                _cbRaiseVentMethod.SelectedIndex = (int)AirComponentProps.RaiseVentMethod(firstItem);
            }
            else
            {
                _cbRaiseVentMethod.SelectedIndex = -1;
            }
            
            // Leakage is stored as a factor and shown as a percent above one: 1.15 shows as (1.15
            // - 1) * 100 = 15. Items within 0.01 of the first item's factor count as equal.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.Leakage(i) - AirComponentProps.Leakage(firstItem)) < 0.01))
            {
                _tbRaiseLeakage.SetSelectedValue((AirComponentProps.Leakage(firstItem) - 1) * 100);
            }
            else
            {
                _tbRaiseLeakage.SetSelectedValue(null);
            }

            if (_editedItems.All(i => AirComponentProps.StopeVentMethod(i) == AirComponentProps.StopeVentMethod(firstItem)))
            {
                // Order is Force, Exhaust, Combined, while CbStopeVentMethodChanged and Save cast
                // the index to StopeVentMethods, so the two mappings agree only while the enum
                // keeps that order.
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
            {
                _cbStopeVentMethod.SelectedIndex = -1;
            }

            CbStopeVentMethodChanged(this, null);

            // The rib cross area here and the raise cross area above read the same
            // RibCrossSectionArea property, so both boxes show one value.
            UIControlHelpers.Configure(_tbRibCrossArea, RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            UIControlHelpers.Configure(_tbRibLength, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i), 0.01);
            UIControlHelpers.Configure(_tbExhaustDuctStopeL, RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.ExhaustFanStopeFaceToDuctL(i), 0.01);

            if (_editedItems.All(i => AirComponentProps.WaterContent(i) == AirComponentProps.WaterContent(firstItem)))
            {
                _cbWaterContent.SelectedIndex = (int)AirComponentProps.WaterContent(firstItem);
            }
            else
            {
                _cbWaterContent.SelectedIndex = -1;
            }

            // The same FreeFlowType fills the camera, rib and ore combos; Save writes it from the
            // combo that belongs to the selected blasting type.
            if (_editedItems.All(i => AirComponentProps.FreeFlowType(i) == AirComponentProps.FreeFlowType(firstItem)))
            {
                _cbRibFreeFlowType.SelectedIndex = (int)AirComponentProps.FreeFlowType(firstItem);
            }
            else
            {
                _cbRibFreeFlowType.SelectedIndex = -1;
            }
            
            // The rib leakage box mirrors the raise leakage box, since both read the single
            // Leakage property.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.Leakage(i) - AirComponentProps.Leakage(firstItem)) < 0.01))
            {
                _tbRibLeakage.SetSelectedValue((AirComponentProps.Leakage(firstItem) - 1) * 100);
            }
            else
            {
                _tbRibLeakage.SetSelectedValue(null);
            }

            if (_editedItems.All(i => AirComponentProps.StopeVentMethod(i) == AirComponentProps.StopeVentMethod(firstItem)))
            {
                // Front ore discharge shares StopeVentMethod with the horizontal stope but fills
                // its combo by casting the enum value to an index.
                _cbOreVentMethod.SelectedIndex = (int)AirComponentProps.StopeVentMethod(firstItem);
            }
            else
            {
                _cbOreVentMethod.SelectedIndex = -1;
            }
            CbOreVentMethodChanged(this, null);

            UIControlHelpers.Configure(_tbOreRibVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);
            UIControlHelpers.Configure(_tbOreProduction, OreProductionQuantity.IdValue, _editedItems, i => AirComponentProps.OreDailyProduction(i), 0.01);
            
            if (_editedItems.All(i => Math.Abs(AirComponentProps.OreDischargePeriod(i) - AirComponentProps.OreDischargePeriod(firstItem)) < 0.1))
            {
                _tbOreDischargePeriod.SetSelectedValue(AirComponentProps.OreDischargePeriod(firstItem));
            }
            else
            {
                _tbOreDischargePeriod.SetSelectedValue(null);
            }

            // Rock density for the ore group uses the AirDensityQuantity id for unit handling.
            UIControlHelpers.Configure(_tbOreDensity, AirDensityQuantity.IdValue, _editedItems, i => AirComponentProps.RockDensity(i), 0.01);

            if (_editedItems.All(i => AirComponentProps.BlastingMethod(i) == AirComponentProps.BlastingMethod(firstItem)))
            {
                _cbOreBlastingMethod.SelectedIndex = (int)AirComponentProps.BlastingMethod(firstItem);
            }
            else
            {
                _cbOreBlastingMethod.SelectedIndex = -1;
            }

            if (_editedItems.All(i => AirComponentProps.FreeFlowType(i) == AirComponentProps.FreeFlowType(firstItem)))
            {
                _cbOreFreeFlowType.SelectedIndex = (int)AirComponentProps.FreeFlowType(firstItem);
            }
            else
            {
                _cbOreFreeFlowType.SelectedIndex = -1;
            }

            // The secondary breakage group reads the same volume, production, discharge period,
            // density and blasting method properties as the front ore discharge group.
            UIControlHelpers.Configure(_tbThroughRibVolume, RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);
            UIControlHelpers.Configure(_tbThroughRibProduction, OreProductionQuantity.IdValue, _editedItems, i => AirComponentProps.OreDailyProduction(i), 0.01);

            if (_editedItems.All(i => Math.Abs(AirComponentProps.OreDischargePeriod(i) - AirComponentProps.OreDischargePeriod(firstItem)) < 0.1))
            {
                _tbThroughRibDischargePeriod.SetSelectedValue(AirComponentProps.OreDischargePeriod(firstItem));
            }
            else
            {
                _tbThroughRibDischargePeriod.SetSelectedValue(null);
            }

            UIControlHelpers.Configure(_tbThroughRibDensity, AirDensityQuantity.IdValue, _editedItems, i => AirComponentProps.RockDensity(i), 0.01);

            if (_editedItems.All(i => AirComponentProps.BlastingMethod(i) == AirComponentProps.BlastingMethod(firstItem)))
            {
                _cbThroughRibBlastingMethod.SelectedIndex = (int)AirComponentProps.BlastingMethod(firstItem);
            }
            else
            {
                _cbThroughRibBlastingMethod.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Writes the panel back to each edited component in turn. Empty or blank controls leave
        /// their property unchanged, so a field that was blank because the items differed keeps
        /// each item's own value. No scene command is built; the method returns null after saving
        /// directly.
        /// </summary>
        public ISceneCommand Save()
        {
            foreach (var component in _editedItems)
            {
                // UIControlHelpers.ReadValue receives the control, the quantity id and a setter
                // that writes the read value into this component.
                UIControlHelpers.ReadValue(_tbMass, ExplosiveMassQuantity.IdValue, false, mass => AirComponentProps.SetExplosiveMass(component, mass.Value));
                UIControlHelpers.ReadValue(_tbFumes, ExplosiveFumesQuantity.IdValue, false, fumes => AirComponentProps.SetExplosiveFumes(component, fumes.Value));

                // The text is parsed again for every component; only a present, valid value is
                // written.
                _tbVentPeriod.ReadSelectedValueFromText();

                if (_tbVentPeriod.SelectedValue.HasValue && _tbVentPeriod.SelectedValueIsValid())
                {
                    AirComponentProps.SetVentPeriod(component, _tbVentPeriod.SelectedValue.Value);
                }

                // Only the fields of the selected blasting type's group are written. Index -1,
                // left by Initialize when types differ, matches no case, so the type and its group
                // fields stay as they were.
                switch (_cbBlastingType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetBlastingType(component, BlastingTypes.Camera);

                        UIControlHelpers.ReadValue(_tbCameraVolume, RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetRibVolume(component, volume.Value));

                        // Restricted flow writes no free flow type; Free and Mixed also write the
                        // camera free flow combo when it has a selection.
                        switch (_cbAirflowType.SelectedIndex)
                        {
                            case 0:
                                AirComponentProps.SetFlowType(component, FlowTypes.Restricted);
                                break;
                            case 1:
                                AirComponentProps.SetFlowType(component, FlowTypes.Free);
                                if (_cbCameraFreeFlowType.SelectedIndex >= 0)
                                {
                                    AirComponentProps.SetFreeFlowType(component, (FreeFlowTypes)_cbCameraFreeFlowType.SelectedIndex);
                                }
                                break;
                            case 2:
                                AirComponentProps.SetFlowType(component, FlowTypes.Mixed);
                                if (_cbCameraFreeFlowType.SelectedIndex >= 0)
                                {
                                    AirComponentProps.SetFreeFlowType(component, (FreeFlowTypes)_cbCameraFreeFlowType.SelectedIndex);
                                }
                                break;
                        }

                        break;
                    case 1:
                        AirComponentProps.SetBlastingType(component, BlastingTypes.HorizontalStope);

                        // The index is cast to StopeVentMethods, so this saves through the enum
                        // value, while Initialize set the combo through its explicit switch.
                        if (_cbStopeVentMethod.SelectedIndex >= 0)
                        {
                            AirComponentProps.SetStopeVentMethod(component, (StopeVentMethods)_cbStopeVentMethod.SelectedIndex);
                        }

                        UIControlHelpers.ReadValue(_tbRibCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
                        UIControlHelpers.ReadValue(_tbRibLength, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));

                        if (_cbRibFreeFlowType.SelectedIndex >= 0)
                        {
                            AirComponentProps.SetFreeFlowType(component, (FreeFlowTypes)_cbRibFreeFlowType.SelectedIndex);
                        }

                        // A percent becomes a factor again: 15 becomes 15 / 100 + 1 = 1.15, the
                        // reverse of the display in Initialize.
                        _tbRibLeakage.ReadSelectedValueFromText();

                        if (_tbRibLeakage.SelectedValue.HasValue && _tbRibLeakage.SelectedValueIsValid())
                        {
                            var leakage = _tbRibLeakage.SelectedValue.Value / 100 + 1;
                            AirComponentProps.SetLeakage(component, leakage);
                        }

                        break;
                    case 2:
                        AirComponentProps.SetBlastingType(component, BlastingTypes.RaiseStope);

                        // The raise group saves the cross area and leakage only; height, raise
                        // construction and raise vent method are written below for every blasting
                        // type.
                        UIControlHelpers.ReadValue(_tbRaiseCrossArea, RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));

                        _tbRaiseLeakage.ReadSelectedValueFromText();

                        if (_tbRaiseLeakage.SelectedValue.HasValue && _tbRaiseLeakage.SelectedValueIsValid())
                        {
                            var leakage = _tbRaiseLeakage.SelectedValue.Value / 100 + 1;
                            AirComponentProps.SetLeakage(component, leakage);
                        }

                        break;
                    case 3:
                        AirComponentProps.SetBlastingType(component, BlastingTypes.FrontOreDischarge);

                        // The ore combo's index is cast straight to StopeVentMethods, which
                        // matches how Initialize filled it.
                        if (_cbOreVentMethod.SelectedIndex >= 0)
                        {
                            AirComponentProps.SetStopeVentMethod(component, (StopeVentMethods)_cbOreVentMethod.SelectedIndex);
                        }

                        UIControlHelpers.ReadValue(_tbOreRibVolume, RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetRibVolume(component, volume.Value));
                        UIControlHelpers.ReadValue(_tbOreProduction, OreProductionQuantity.IdValue, false, production => AirComponentProps.SetOreDailyProduction(component, production.Value));

                        _tbOreDischargePeriod.ReadSelectedValueFromText();

                        if (_tbOreDischargePeriod.SelectedValue.HasValue && _tbOreDischargePeriod.SelectedValueIsValid())
                        {
                            AirComponentProps.SetOreDischargePeriod(component, _tbOreDischargePeriod.SelectedValue.Value);
                        }

                        UIControlHelpers.ReadValue(_tbOreDensity, AirDensityQuantity.IdValue, false, density => AirComponentProps.SetRockDensity(component, density.Value));

                        if (_cbOreBlastingMethod.SelectedIndex >= 0)
                        {
                            AirComponentProps.SetBlastingMethod(component, (BlastingMethods)_cbOreBlastingMethod.SelectedIndex);
                        }

                        if (_cbOreFreeFlowType.SelectedIndex >= 0)
                        {
                            AirComponentProps.SetFreeFlowType(component, (FreeFlowTypes)_cbOreFreeFlowType.SelectedIndex);
                        }

                        break;
                    case 4:
                        AirComponentProps.SetBlastingType(component, BlastingTypes.SecondaryBreakage);

                        // Secondary breakage writes the same properties as front ore discharge,
                        // from its own controls.
                        UIControlHelpers.ReadValue(_tbThroughRibVolume, RibVolumeQuantity.IdValue, false, volume => AirComponentProps.SetRibVolume(component, volume.Value));
                        UIControlHelpers.ReadValue(_tbThroughRibProduction, OreProductionQuantity.IdValue, false, production => AirComponentProps.SetOreDailyProduction(component, production.Value));

                        _tbThroughRibDischargePeriod.ReadSelectedValueFromText();

                        if (_tbThroughRibDischargePeriod.SelectedValue.HasValue && _tbThroughRibDischargePeriod.SelectedValueIsValid())
                        {
                            AirComponentProps.SetOreDischargePeriod(component, _tbThroughRibDischargePeriod.SelectedValue.Value);
                        }

                        UIControlHelpers.ReadValue(_tbThroughRibDensity, AirDensityQuantity.IdValue, false, density => AirComponentProps.SetRockDensity(component, density.Value));

                        if (_cbThroughRibBlastingMethod.SelectedIndex >= 0)
                        {
                            AirComponentProps.SetBlastingMethod(component, (BlastingMethods)_cbThroughRibBlastingMethod.SelectedIndex);
                        }

                        break;
                }

                // These settings are written whatever the blasting type, provided their controls
                // hold a selection or value; an index of -1 matches no case and changes nothing.
                switch (_cbCameraType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetCameraType(component, CameraTypes.LongwallFace);
                        break;
                    case 1:
                        AirComponentProps.SetCameraType(component, CameraTypes.ElongatedCamera);
                        break;
                }

                switch (_cbMineType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetMineType(component, MineTypes.Ore);
                        break;
                    case 1:
                        AirComponentProps.SetMineType(component, MineTypes.RockSalt);
                        break;
                    case 2:
                        AirComponentProps.SetMineType(component, MineTypes.Other);
                        break;
                }

                // Height is read for every component, not only for raise stopes.
                UIControlHelpers.ReadValue(_tbHeight, RibLengthQuantity.IdValue, false, height => AirComponentProps.SetHeight(component, height.Value));

                switch (_cbRaiseConstruction.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.UsualMethod);
                        break;
                    case 1:
                        // Index 1 always saves OldDrillingRig, even if the component held Manual
                        // before.
                        AirComponentProps.SetRaiseConstruction(component, RaiseConstructionMethods.OldDrillingRig);
                        break;
                }

                if (_cbRaiseVentMethod.SelectedIndex >= 0)
                {
                    AirComponentProps.SetRaiseVentMethod(component, (RaiseVentMethods)_cbRaiseVentMethod.SelectedIndex);
                }

                UIControlHelpers.ReadValue(_tbExhaustDuctStopeL, RibLengthQuantity.IdValue, false, length => AirComponentProps.SetExhaustFanStopeFaceToDuctL(component, length.Value));

                if (_cbWaterContent.SelectedIndex >= 0)
                {
                    AirComponentProps.SetWaterContent(component, (WaterContents)_cbWaterContent.SelectedIndex);
                }

                // Called once per component after all setters, so each component is persisted with
                // its full set of changes.
                AirComponentProps.SaveProperties(component);
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get { return false; } }

        #endregion

        #region Event handlers

        private void TbFumesExtraButtonClick(object sender, EventArgs e)
        {
            // Opens a dictionary picker for the fume value, licensed under the AirRequirements
            // module key and formatted with the fume quantity id.
            var result = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish ? "Explosive Fume Emission" : "Газовость взрывчатых веществ",
                ExplosiveFumesDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(ExplosiveFumesQuantity.IdValue));

            // When the picker returns no value, the fumes box keeps its current text.
            if (!result.HasValue)
            {
                return;
            }

            // The picked value goes into the fumes box only; it reaches the components when Save
            // runs.
            UIControlHelpers.Configure(_tbFumes, ExplosiveFumesQuantity.IdValue, result);
        }

        /// <summary>
        /// Collapses every group and then shows only the one for the selected type, so at most one
        /// is visible; index -1 leaves them all hidden.
        /// </summary>
        private void CbBlastingTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            _gHorizontalStope.Visibility = Visibility.Collapsed;
            _gRaise.Visibility = Visibility.Collapsed;
            _gFrontOreDischarge.Visibility = Visibility.Collapsed;
            _gThroughAirway.Visibility = Visibility.Collapsed;
            _gCamera.Visibility = Visibility.Collapsed;

            switch (_cbBlastingType.SelectedIndex)
            {
                case 0:
                    _gCamera.Visibility = Visibility.Visible;
                    break;
                case 1:
                    _gHorizontalStope.Visibility = Visibility.Visible;
                    break;
                case 2:
                    _gRaise.Visibility = Visibility.Visible;
                    break;
                case 3:
                    _gFrontOreDischarge.Visibility = Visibility.Visible;
                    break;
                case 4:
                    _gThroughAirway.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Restricted shows the restricted flow group, Free and Mixed share one group, and no
        /// selection hides both.
        /// </summary>
        private void CbAirflowTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            _gCameraRestrictedFlow.Visibility = Visibility.Collapsed;
            _gCameraFreeOrMixedFlow.Visibility = Visibility.Collapsed;

            switch (_cbAirflowType.SelectedIndex)
            {
                case 0:
                    _gCameraRestrictedFlow.Visibility = Visibility.Visible;
                    break;
                case 1:
                case 2:
                    _gCameraFreeOrMixedFlow.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// The mine type label and combo are visible only for index 1 and hidden for every other
        /// index, including -1.
        /// </summary>
        private void CbCameraTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            _tMineType.Visibility = Visibility.Collapsed;
            _cbMineType.Visibility = Visibility.Collapsed;

            if (_cbCameraType.SelectedIndex == 1)
            {
                _tMineType.Visibility = Visibility.Visible;
                _cbMineType.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Combined shows the exhaust duct length row and the fan group, Force shows the fan group
        /// only, and Exhaust or no selection hides all of them.
        /// </summary>
        private void CbStopeVentMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            _tExhaustDuctStopeL.Visibility = Visibility.Collapsed;
            _tExhaustDuctStopeL2.Visibility = Visibility.Collapsed;
            _tbExhaustDuctStopeL.Visibility = Visibility.Collapsed;
            _gForceCombinedFan.Visibility = Visibility.Collapsed;

            // The early return keeps -1 from being cast to StopeVentMethods.
            if (_cbStopeVentMethod.SelectedIndex < 0)
            {
                return;
            }

            var stopeVentMethod = (StopeVentMethods)_cbStopeVentMethod.SelectedIndex;

            if (stopeVentMethod == StopeVentMethods.Combined)
            {
                _tExhaustDuctStopeL.Visibility = Visibility.Visible;
                _tExhaustDuctStopeL2.Visibility = Visibility.Visible;
                _tbExhaustDuctStopeL.Visibility = Visibility.Visible;
            }

            if (stopeVentMethod == StopeVentMethods.Force || stopeVentMethod == StopeVentMethods.Combined)
            {
                _gForceCombinedFan.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Indexes 0 and 2 show the ore fan group, which the earlier Force/Combined mapping
        /// suggests, since the ore combo follows enum order; any other index hides it.
        /// </summary>
        private void CbOreVentMethodChanged(object sender, SelectionChangedEventArgs e)
        {
            _gForceCombinedOre.Visibility = Visibility.Collapsed;

            switch (_cbOreVentMethod.SelectedIndex)
            {
                case 0:
                case 2:
                    _gForceCombinedOre.Visibility = Visibility.Visible;
                    break;
            }
        }
        #endregion
    }
}
