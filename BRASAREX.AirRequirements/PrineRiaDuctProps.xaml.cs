/*
 * A WPF user control that edits one fan's duct settings for several air components at once: either
 * the force-fan set or the exhaust-fan set, chosen by IsForceFan. Initialiaze stores the
 * components and fills each box with their common value, or leaves it blank when they differ. It
 * keeps PropsChanged silent while it loads. CbTypeChanged shows or hides groups of boxes for the
 * selected duct type and model. Save then writes every box that holds a usable value back to each
 * stored component through the same fan-specific accessors and persists it with SaveProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Interaction logic for PrineRiaDuctProps.xaml
    /// </summary>
    internal partial class PrineRiaDuctProps : UserControl, IDuctPropertiesSection
    {
        /// <summary>
        /// While true, RaisePropsChanged returns without raising PropsChanged. Initialiaze sets it
        /// for the whole load, so the direct CbTypeChanged call and any handler routed through
        /// RaisePropsChanged stay silent while the boxes are filled.
        /// </summary>
        private bool _suspendPropsChanged;

        /// <summary>
        /// Selects which property set every accessor pair below reads and writes. Only Initialiaze
        /// sets it, so before the first Initialiaze the accessors default to the exhaust-fan
        /// properties.
        /// </summary>
        public bool IsForceFan { get; private set; }

        /// <summary>
        /// Each accessor pair follows the same pattern: one conditional picks the ForceFan or
        /// ExhaustFan variant of an AirComponentProps member. This lets Initialiaze and Save share
        /// one code path for both fans.
        /// </summary>
        public double DuctStopeDistance(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanStopeFaceToDuctL(component) : AirComponentProps.ExhaustFanStopeFaceToDuctL(component);
        }
        public void SetDuctStopeDistance(IAirComponent component, double distance)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanStopeFaceToDuctL(component, distance);
            else
                AirComponentProps.SetExhaustFanStopeFaceToDuctL(component, distance);
        }
        /// <summary>
        /// Private like the remaining pairs; only Initialiaze and Save use these.
        /// </summary>
        private double DuctLength(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuctLength(component) : AirComponentProps.ExhaustFanDuctLength(component);
        }
        private void SetDuctLength(IAirComponent component, double length)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctLength(component, length);
            else
                AirComponentProps.SetExhaustFanDuctLength(component, length);
        }
        private double DuctSectionLength(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuctSectionLength(component) : AirComponentProps.ExhaustFanDuctSectionLength(component);
        }
        private void SetDuctSectionLength(IAirComponent component, double length)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctSectionLength(component, length);
            else
                AirComponentProps.SetExhaustFanDuctSectionLength(component, length);
        }
        private double DuctDiameter(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuctDiameter(component) : AirComponentProps.ExhaustFanDuctDiameter(component);
        }
        private void SetDuctDiameter(IAirComponent component, double diameter)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctDiameter(component, diameter);
            else
                AirComponentProps.SetExhaustFanDuctDiameter(component, diameter);
        }
        private int Duct90Turns(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuct90Turns(component) : AirComponentProps.ExhaustFanDuct90Turns(component);
        }
        private void SetDuct90Turns(IAirComponent component, int turns)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct90Turns(component, turns);
            else
                AirComponentProps.SetExhaustFanDuct90Turns(component, turns);
        }
        private int Duct60Turns(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuct60Turns(component) : AirComponentProps.ExhaustFanDuct60Turns(component);
        }
        private void SetDuct60Turns(IAirComponent component, int turns)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct60Turns(component, turns);
            else
                AirComponentProps.SetExhaustFanDuct60Turns(component, turns);
        }
        private int Duct45Turns(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuct45Turns(component) : AirComponentProps.ExhaustFanDuct45Turns(component);
        }
        private void SetDuct45Turns(IAirComponent component, int turns)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct45Turns(component, turns);
            else
                AirComponentProps.SetExhaustFanDuct45Turns(component, turns);
        }
        private int Duct30Turns(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuct30Turns(component) : AirComponentProps.ExhaustFanDuct30Turns(component);
        }
        private void SetDuct30Turns(IAirComponent component, int turns)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct30Turns(component, turns);
            else
                AirComponentProps.SetExhaustFanDuct30Turns(component, turns);
        }
        private int Duct45Taps(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuct45Taps(component) : AirComponentProps.ExhaustFanDuct45Taps(component);
        }
        private void SetDuct45Taps(IAirComponent component, int taps)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct45Taps(component, taps);
            else
                AirComponentProps.SetExhaustFanDuct45Taps(component, taps);
        }
        private int Duct60Tees(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuct60Tees(component) : AirComponentProps.ExhaustFanDuct60Tees(component);
        }
        private void SetDuct60Tees(IAirComponent component, int tees)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct60Tees(component, tees);
            else
                AirComponentProps.SetExhaustFanDuct60Tees(component, tees);
        }

        /// <summary>
        /// The enum-valued accessors feed the three combo boxes; their values are translated to and
        /// from combo indexes in Initialiaze, Save and CbTypeChanged.
        /// </summary>
        private DuctTypes DuctType(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuctType(component) : AirComponentProps.ExhaustFanDuctType(component);
        }
        private void SetDuctType(IAirComponent component, DuctTypes type)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctType(component, type);
            else
                AirComponentProps.SetExhaustFanDuctType(component, type);
        }
        private DuctModels DuctModel(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuctModel(component) : AirComponentProps.ExhaustFanDuctModel(component);
        }
        private void SetDuctModel(IAirComponent component, DuctModels model)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctModel(component, model);
            else
                AirComponentProps.SetExhaustFanDuctModel(component, model);
        }
        private DuctDeteriorations DuctDeterioration(IAirComponent component)
        {
            return IsForceFan ? AirComponentProps.ForceFanDuctDeterioration(component) : AirComponentProps.ExhaustFanDuctDeterioration(component);
        }
        private void SetDuctDeterioration(IAirComponent component, DuctDeteriorations deterioration)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctDeterioration(component, deterioration);
            else
                AirComponentProps.SetExhaustFanDuctDeterioration(component, deterioration);
        }

        /// <summary>
        /// InitializeComponent creates the XAML controls behind fields such as _tbStopeL and
        /// _cbType, so it must finish before Initialiaze or Save touch them.
        /// </summary>
        public PrineRiaDuctProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before Save, since it both fills the controls and records which
        /// components Save will write to. Calling it again replaces the previous component set and
        /// fan choice.
        /// </summary>
        public void Initialiaze(IEnumerable<IAirComponent> components, bool isForceFan)
        {
            if (components == null)
                throw new ArgumentNullException(nameof(components));

            _suspendPropsChanged = true;

            IsForceFan = isForceFan;

            // The readonly list is refilled in place rather than reassigned. Save always walks the
            // set from the most recent call.
            _editedItems.Clear();
            _editedItems.AddRange(components);
            // With no components, the controls are left as they were and nothing below runs.
            if (!_editedItems.Any())
                return;

            var firstItem = _editedItems.First();

            _tbStopeL.Configure(RibLengthQuantity.IdValue, _editedItems, i => DuctStopeDistance(i));
            _tbTotalLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => DuctLength(i));
            _tbSectionLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => DuctSectionLength(i));
            _tbDiameter.Configure(DuctDiameterQuantity.IdValue, _editedItems, i => DuctDiameter(i));

            // Each count box shows a value only when every component agrees with the first.
            // Otherwise null leaves it blank, and Save then skips that count, so each component
            // keeps its own. Example: 90° turns of 2, 2 and 3 give a blank box.
            if (_editedItems.All(i => Duct90Turns(i) == Duct90Turns(firstItem)))
                _tb90Turns.SetSelectedValue(Duct90Turns(firstItem));
            else
                _tb90Turns.SetSelectedValue(null);
            if (_editedItems.All(i => Duct60Turns(i) == Duct60Turns(firstItem)))
                _tb60Turns.SetSelectedValue(Duct60Turns(firstItem));
            else
                _tb60Turns.SetSelectedValue(null);
            if (_editedItems.All(i => Duct45Turns(i) == Duct45Turns(firstItem)))
                _tb45Turns.SetSelectedValue(Duct45Turns(firstItem));
            else
                _tb45Turns.SetSelectedValue(null);
            if (_editedItems.All(i => Duct30Turns(i) == Duct30Turns(firstItem)))
                _tb30Turns.SetSelectedValue(Duct30Turns(firstItem));
            else
                _tb30Turns.SetSelectedValue(null);
            if (_editedItems.All(i => Duct45Taps(i) == Duct45Taps(firstItem)))
                _tb45Taps.SetSelectedValue(Duct45Taps(firstItem));
            else
                _tb45Taps.SetSelectedValue(null);
            if (_editedItems.All(i => Duct60Tees(i) == Duct60Tees(firstItem)))
                _tb60Tees.SetSelectedValue(Duct60Tees(firstItem));
            else
                _tb60Tees.SetSelectedValue(null);

            // _cbiHole is visible only when editing exhaust-fan ducts; CbTypeChanged likewise
            // shows _gHole only for exhaust fans.
            _cbiHole.Visibility = isForceFan ? Visibility.Collapsed : Visibility.Visible;
            // The mapping Flexible 0, Rigid 1, Hole 2 must stay identical to the switches in Save
            // and CbTypeChanged. Mixed types give -1, which Save treats as no change. A type
            // outside these cases leaves the previous selection in place.
            if (_editedItems.All(i => DuctType(i) == DuctType(firstItem)))
            {
                switch (DuctType(firstItem))
                {
                    case DuctTypes.Flexible:
                        _cbType.SelectedIndex = 0;
                        break;
                    case DuctTypes.Rigid:
                        _cbType.SelectedIndex = 1;
                        break;

                    case DuctTypes.Hole:
                        _cbType.SelectedIndex = 2;
                        break;
                }
            }
            else
                _cbType.SelectedIndex = -1;

            // Standard maps to 0 and Ventiflex to 1. Mixed models give -1, so Save writes no
            // model, and CbTypeChanged treats the ducts as not Ventiflex.
            if (_editedItems.All(i => DuctModel(i) == DuctModel(firstItem)))
            {
                switch (DuctModel(firstItem))
                {
                    case DuctModels.Standard:
                        _cbModel.SelectedIndex = 0;
                        break;
                    case DuctModels.Ventiflex:
                        _cbModel.SelectedIndex = 1;
                        break;
                }
            }
            else
                _cbModel.SelectedIndex = -1;

            // Called directly because the visibility it computes depends on both the type and the
            // model selections, so it must come after both are set. The null event args are never
            // read.
            CbTypeChanged(this, null);

            // Deterioration maps None 0, Average 1, Strong 2, matching Save. It is loaded after
            // CbTypeChanged because no visibility depends on it.
            if (_editedItems.All(i => DuctDeterioration(i) == DuctDeterioration(firstItem)))
            {
                switch (DuctDeterioration(firstItem))
                {
                    case DuctDeteriorations.None:
                        _cbDeterioration.SelectedIndex = 0;
                        break;
                    case DuctDeteriorations.Average:
                        _cbDeterioration.SelectedIndex = 1;
                        break;
                    case DuctDeteriorations.Strong:
                        _cbDeterioration.SelectedIndex = 2;
                        break;
                }
            }
            else
                _cbDeterioration.SelectedIndex = -1;

            // Both area boxes are loaded from the same property. Save writes back from only the
            // one matching the selected type, which is also the group CbTypeChanged shows.
            _tbRibCrossAreaHole.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i));
            _tbRibCrossAreaDuct.Configure(RibCrossAreaQuantity.IdValue, _editedItems, i => AirComponentProps.RibCrossSectionArea(i));

            // Rib length, perimeter, friction factor and leakage are loaded here only for exhaust
            // fans; Save applies the same guard when writing them.
            if (!IsForceFan)
            {
                _tbRibLength.Configure(RibLengthQuantity.IdValue, _editedItems, i => AirComponentProps.RibLength(i));
                _tbRibPerimeter.Configure(RibPerimeterQuantity.IdValue, _editedItems, i => AirComponentProps.RibPerimeter(i));
                _tbRibAlpha.Configure(RibFrictionFactorQuantity.IdValue, _editedItems, i => AirComponentProps.RibAlpha(i));

                // Leakage is stored as a factor and shown as a percentage. Values count as equal
                // within 0.01 of the factor, that is one percentage point. Example: a factor of
                // 1.15 displays as 15.
                if (_editedItems.All(i => Math.Abs(AirComponentProps.Leakage(i) - AirComponentProps.Leakage(firstItem)) < 0.01))
                    _tbRibLeakage.SetSelectedValue((AirComponentProps.Leakage(firstItem) - 1) * 100);
                else
                    _tbRibLeakage.SetSelectedValue(null);
            }
            _suspendPropsChanged = false;
        }

        /// <summary>
        /// The components currently being edited, shared by Initialiaze and Save.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        /// <summary>
        /// Raised when the user changes a value or the duct type, except while Initialiaze is
        /// loading.
        /// </summary>
        public event EventHandler PropsChanged;
        /// <summary>
        /// The single place that raises PropsChanged, so the suspend flag governs every path,
        /// including OnPropsChanged and CbTypeChanged.
        /// </summary>
        private void RaisePropsChanged()
        {
            if (_suspendPropsChanged)
                return;

            PropsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// For each stored component, every control is read and written through the fan-specific
        /// setters, and then SaveProperties persists it. A blank or invalid box, or a combo at -1,
        /// writes nothing, so the component keeps its own value. Boxes hidden by CbTypeChanged are
        /// still read and written.
        /// </summary>
        public void Save()
        {
            for (var j = 0; j < _editedItems.Count; j++)
            {
                // Declared inside the loop body, so the ReadValue lambdas below each capture this
                // iteration's component.
                var component = _editedItems[j];

                // Each callback routes through the fan-specific setter, so the same box writes the
                // ForceFan or ExhaustFan property according to IsForceFan.
                _tbStopeL.ReadValue(RibLengthQuantity.IdValue, false, distance => SetDuctStopeDistance(component, distance.Value));
                _tbTotalLength.ReadValue(RibLengthQuantity.IdValue, false, length => SetDuctLength(component, length.Value));
                _tbSectionLength.ReadValue(RibLengthQuantity.IdValue, false, length => SetDuctSectionLength(component, length.Value));
                _tbDiameter.ReadValue(DuctDiameterQuantity.IdValue, false, diameter => SetDuctDiameter(component, diameter.Value));

                // The text is parsed into SelectedValue first. The count is written, converted to
                // int, only when a value exists and passes SelectedValueIsValid. A box blanked for
                // mixed values therefore leaves every component unchanged.
                _tb90Turns.ReadSelectedValueFromText();
                if (_tb90Turns.SelectedValue.HasValue && _tb90Turns.SelectedValueIsValid())
                    SetDuct90Turns(component, (int)_tb90Turns.SelectedValue.Value);
                _tb60Turns.ReadSelectedValueFromText();
                if (_tb60Turns.SelectedValue.HasValue && _tb60Turns.SelectedValueIsValid())
                    SetDuct60Turns(component, (int)_tb60Turns.SelectedValue.Value);
                _tb45Turns.ReadSelectedValueFromText();
                if (_tb45Turns.SelectedValue.HasValue && _tb45Turns.SelectedValueIsValid())
                    SetDuct45Turns(component, (int)_tb45Turns.SelectedValue.Value);
                _tb30Turns.ReadSelectedValueFromText();
                if (_tb30Turns.SelectedValue.HasValue && _tb30Turns.SelectedValueIsValid())
                    SetDuct30Turns(component, (int)_tb30Turns.SelectedValue.Value);
                _tb45Taps.ReadSelectedValueFromText();
                if (_tb45Taps.SelectedValue.HasValue && _tb45Taps.SelectedValueIsValid())
                    SetDuct45Taps(component, (int)_tb45Taps.SelectedValue.Value);
                _tb60Tees.ReadSelectedValueFromText();
                if (_tb60Tees.SelectedValue.HasValue && _tb60Tees.SelectedValueIsValid())
                    SetDuct60Tees(component, (int)_tb60Tees.SelectedValue.Value);

                // The area is read from the hole box for Hole and from the duct box for Flexible
                // and Rigid. At index -1 neither the type nor the area is written.
                switch (_cbType.SelectedIndex)
                {
                    case 0:
                        SetDuctType(component, DuctTypes.Flexible);
                        _tbRibCrossAreaDuct.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
                        break;

                    case 1:
                        SetDuctType(component, DuctTypes.Rigid);
                        _tbRibCrossAreaDuct.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
                        break;

                    case 2:
                        SetDuctType(component, DuctTypes.Hole);
                        _tbRibCrossAreaHole.ReadValue(RibCrossAreaQuantity.IdValue, false, area => AirComponentProps.SetRibCrossSectionArea(component, area.Value));
                        break;
                }

                // At index -1, meaning mixed models were loaded and left unchosen, the model stays
                // as each component had it.
                switch (_cbModel.SelectedIndex)
                {
                    case 0:
                        SetDuctModel(component, DuctModels.Standard);
                        break;

                    
                    case 1:
                        SetDuctModel(component, DuctModels.Ventiflex);
                        break;
                }

                // This is written whenever an entry is selected, even for types where
                // CbTypeChanged hides this combo.
                switch (_cbDeterioration.SelectedIndex)
                {
                    case 0:
                        SetDuctDeterioration(component, DuctDeteriorations.None);
                        break;
                    case 1:
                        SetDuctDeterioration(component, DuctDeteriorations.Average);
                        break;
                    case 2:
                        SetDuctDeterioration(component, DuctDeteriorations.Strong);
                        break;
                }

                // Same exhaust-only guard as in Initialiaze, so force-fan saves never write rib
                // length, perimeter, friction factor or leakage.
                if (!IsForceFan)
                {
                    _tbRibLength.ReadValue(RibLengthQuantity.IdValue, false, length => AirComponentProps.SetRibLength(component, length.Value));
                    _tbRibPerimeter.ReadValue(RibPerimeterQuantity.IdValue, false, perimeter => AirComponentProps.SetRibPerimeter(component, perimeter.Value));
                    _tbRibAlpha.ReadValue(RibFrictionFactorQuantity.IdValue, false, alpha => AirComponentProps.SetRibAlpha(component, alpha.Value));

                    // This converts the percentage back to a factor, the inverse of Initialiaze.
                    // Example: 15 becomes 15 / 100 + 1 = 1.15.
                    if (_tbRibLeakage.SelectedValue.HasValue && _tbRibLeakage.SelectedValueIsValid())
                        AirComponentProps.SetLeakage(component, _tbRibLeakage.SelectedValue.Value / 100 + 1);
                }

                // Runs last for each component, after all of its setters above.
                AirComponentProps.SaveProperties(component);
            }
        }

        /// <summary>
        /// Wired as a selection handler and also called directly from Initialiaze with null args,
        /// which this method never reads.
        /// </summary>
        private void CbTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            // Everything type-dependent is collapsed first, so the result depends only on the
            // current selections, not on what was shown before. The 90° and 45° turn boxes are not
            // touched and stay visible.
            _gDuct.Visibility = _gHole.Visibility = Visibility.Collapsed;
            _t60Turns.Visibility = _tb60Turns.Visibility = Visibility.Collapsed;
            _t30Turns.Visibility = _tb30Turns.Visibility = Visibility.Collapsed;
            _tDeterioration.Visibility = Visibility.Collapsed;
            _t45Taps.Visibility = _tb45Taps.Visibility = Visibility.Collapsed;
            _t60Tees.Visibility = _tb60Tees.Visibility = Visibility.Collapsed;

            _cbDeterioration.Visibility = Visibility.Collapsed;
            _tModel.Visibility = _cbModel.Visibility = Visibility.Collapsed;

            // Flexible is the default, so a -1 selection (mixed types) lays out the controls as
            // for Flexible.
            var type = DuctTypes.Flexible;
            switch (_cbType.SelectedIndex)
            {
                
                case 0:
                    type = DuctTypes.Flexible;
                    break;

                case 1:
                    type = DuctTypes.Rigid;
                    break;

                case 2:
                    type = DuctTypes.Hole;
                    break;
            }

            // Ventiflex counts only for Flexible ducts. A stale model index left while Rigid or
            // Hole is selected has no effect.
            var isVentiflex = type == DuctTypes.Flexible && _cbModel.SelectedIndex == 1;
            // For Hole, the hole group appears only for exhaust fans; a force-fan Hole selection
            // shows neither group.
            if (type == DuctTypes.Hole)
            {
                if (!IsForceFan)
                    _gHole.Visibility = Visibility.Visible;
            }
            else
                _gDuct.Visibility = Visibility.Visible;

            // The 60°/30° turn, 45° tap and 60° tee boxes appear for Rigid, or for Flexible with
            // model index 1. Example: Flexible with Standard shows only the 90° and 45° turn boxes
            // plus the model combo.
            if (type == DuctTypes.Rigid || isVentiflex)
            {
                _t60Turns.Visibility = _tb60Turns.Visibility = Visibility.Visible;
                _t30Turns.Visibility = _tb30Turns.Visibility = Visibility.Visible;
                _t45Taps.Visibility = _tb45Taps.Visibility = Visibility.Visible;
                _t60Tees.Visibility = _tb60Tees.Visibility = Visibility.Visible;
            }

            // The model combo appears only for Flexible and the deterioration combo only for
            // Rigid; Hole shows neither.
            if (type == DuctTypes.Flexible)
                _tModel.Visibility = _cbModel.Visibility = Visibility.Visible;
            else if (type == DuctTypes.Rigid)
                _tDeterioration.Visibility = _cbDeterioration.Visibility = Visibility.Visible;
                // This runs after the branches above for every type, not only Rigid. During
                // Initialiaze the suspend flag keeps it silent.
                RaisePropsChanged();
        }

        /// <summary>
        /// Funnels control change notifications into RaisePropsChanged so they obey the same
        /// suspend flag.
        /// </summary>
        private void OnPropsChanged(object sender, EventArgs e)
        {
            RaisePropsChanged();
        }
    }
}
