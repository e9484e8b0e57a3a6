/*
 * Edits the duct properties of one or more air components at once, sending every read and write to
 * either the force-fan or the exhaust-fan property family, as chosen by IsForceFan. Initialiaze
 * stores the components and fills each control with the value they share, or leaves it blank or
 * unselected when they differ, while PropsChanged is held back. CbTypeChanged shows only the rows
 * that fit the selected duct type and model. Save later writes every filled field to each stored
 * component and persists it, so Initialiaze must run first to set the item list and the fan side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class EVDATODuctProps : UserControl, IDuctPropertiesSection
    {
        /// <summary>
        /// Set to true for the length of Initialiaze so that filling controls from code, including
        /// its direct call to CbTypeChanged, does not raise PropsChanged.
        /// </summary>
        private bool _suspendPropsChanged;

        /// <summary>
        /// Set only by Initialiaze; each getter and setter pair below reads it on every call to
        /// choose between the ForceFan and ExhaustFan accessors of AirComponentProps.
        /// </summary>
        public bool IsForceFan { get; private set; }
        /// <summary>
        /// Public so other code can read the stope-face-to-duct length for the same fan side this
        /// section was initialized with.
        /// </summary>
        public double DuctStopeDistance(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanStopeFaceToDuctL(component);
            return AirComponentProps.ForceFanStopeFaceToDuctL(component);
        }
        public void SetDuctStopeDistance(IAirComponent component, double distance)
        {
            if (IsForceFan) AirComponentProps.SetForceFanStopeFaceToDuctL(component, distance);
            else AirComponentProps.SetExhaustFanStopeFaceToDuctL(component, distance);
        }
        /// <summary>
        /// The private pairs from here down follow one pattern: the getter returns the exhaust-fan
        /// value unless IsForceFan is set, and the setter writes to the force-fan value when it is
        /// set, so both always act on the same side.
        /// </summary>
        private double DuctLength(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuctLength(component);
            return AirComponentProps.ForceFanDuctLength(component);
        }
        private void SetDuctLength(IAirComponent component, double length)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuctLength(component, length);
            else AirComponentProps.SetExhaustFanDuctLength(component, length);
        }
        private double DuctSectionLength(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuctSectionLength(component);
            return AirComponentProps.ForceFanDuctSectionLength(component);
        }
        private void SetDuctSectionLength(IAirComponent component, double length)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuctSectionLength(component, length);
            else AirComponentProps.SetExhaustFanDuctSectionLength(component, length);
        }
        private double DuctDiameter(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuctDiameter(component);
            return AirComponentProps.ForceFanDuctDiameter(component);
        }
        private void SetDuctDiameter(IAirComponent component, double diameter)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuctDiameter(component, diameter);
            else AirComponentProps.SetExhaustFanDuctDiameter(component, diameter);
        }
        /// <summary>
        /// Fitting counts are ints, which lets Initialiaze compare them across components by exact
        /// equality.
        /// </summary>
        private int Duct90Turns(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuct90Turns(component);
            return AirComponentProps.ForceFanDuct90Turns(component);
        }
        private void SetDuct90Turns(IAirComponent component, int turns)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuct90Turns(component, turns);
            else AirComponentProps.SetExhaustFanDuct90Turns(component, turns);
        }
        private int Duct60Turns(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuct60Turns(component);
            return AirComponentProps.ForceFanDuct60Turns(component);
        }
        private void SetDuct60Turns(IAirComponent component, int turns)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuct60Turns(component, turns);
            else AirComponentProps.SetExhaustFanDuct60Turns(component, turns);
        }
        private int Duct45Turns(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuct45Turns(component);
            return AirComponentProps.ForceFanDuct45Turns(component);
        }
        private void SetDuct45Turns(IAirComponent component, int turns)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuct45Turns(component, turns);
            else AirComponentProps.SetExhaustFanDuct45Turns(component, turns);
        }
        private int Duct30Turns(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuct30Turns(component);
            return AirComponentProps.ForceFanDuct30Turns(component);
        }
        private void SetDuct30Turns(IAirComponent component, int turns)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuct30Turns(component, turns);
            else AirComponentProps.SetExhaustFanDuct30Turns(component, turns);
        }
        private int Duct45Taps(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuct45Taps(component);
            return AirComponentProps.ForceFanDuct45Taps(component);
        }
        private void SetDuct45Taps(IAirComponent component, int taps)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuct45Taps(component, taps);
            else AirComponentProps.SetExhaustFanDuct45Taps(component, taps);
        }
        private int Duct60Tees(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuct60Tees(component);
            return AirComponentProps.ForceFanDuct60Tees(component);
        }
        private void SetDuct60Tees(IAirComponent component, int tees)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuct60Tees(component, tees);
            else AirComponentProps.SetExhaustFanDuct60Tees(component, tees);
        }
        /// <summary>
        /// DuctType, DuctModel and DuctDeterioration map to combo-box indexes in a fixed order that
        /// Initialiaze, Save and CbTypeChanged must all keep in step.
        /// </summary>
        private DuctTypes DuctType(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuctType(component);
            return AirComponentProps.ForceFanDuctType(component);
        }
        private void SetDuctType(IAirComponent component, DuctTypes type)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuctType(component, type);
            else AirComponentProps.SetExhaustFanDuctType(component, type);
        }

        private DuctModels DuctModel(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuctModel(component);
            return AirComponentProps.ForceFanDuctModel(component);
        }
        private void SetDuctModel(IAirComponent component, DuctModels model)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuctModel(component, model);
            else AirComponentProps.SetExhaustFanDuctModel(component, model);
        }
        private DuctDeteriorations DuctDeterioration(IAirComponent component)
        {
            if (!IsForceFan) return AirComponentProps.ExhaustFanDuctDeterioration(component);
            return AirComponentProps.ForceFanDuctDeterioration(component);
        }
        private void SetDuctDeterioration(IAirComponent component, DuctDeteriorations deterioration)
        {
            if (IsForceFan) AirComponentProps.SetForceFanDuctDeterioration(component, deterioration);
            else AirComponentProps.SetExhaustFanDuctDeterioration(component, deterioration);
        }

        /// <summary>
        /// Replaced, not appended to, on each Initialiaze; Save walks this list and writes the same
        /// control values into every entry.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public EVDATODuctProps()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Throws on a null sequence; an empty one still clears the list and sets IsForceFan, then
        /// returns with every control left as it was.
        /// </summary>
        public void Initialiaze(IEnumerable<IAirComponent> components, bool isForceFan)
        {
            if (components == null) throw new ArgumentNullException("components");
            _suspendPropsChanged = true;
            IsForceFan = isForceFan;

            _editedItems.Clear();
            _editedItems.AddRange(components);
            if (!_editedItems.Any()) return;
            // The first component is the reference value: a field shows a value only when every
            // component matches it.
            IAirComponent firstItem = _editedItems.First();

            // Each Configure call gets the whole item list and a getter per item; the stope, total
            // and section lengths use the length quantity and the diameter uses its own, with 0.01
            // passed each time.
            UIControlHelpers.Configure(_tbStopeL, RibLengthQuantity.IdValue, _editedItems,
                i => DuctStopeDistance(i), 0.01);

            UIControlHelpers.Configure(_tbTotalLength, RibLengthQuantity.IdValue, _editedItems,
                i => DuctLength(i), 0.01);

            UIControlHelpers.Configure(_tbSectionLength, RibLengthQuantity.IdValue, _editedItems,
                i => DuctSectionLength(i), 0.01);

            UIControlHelpers.Configure(_tbDiameter, DuctDiameterQuantity.IdValue, _editedItems,
                i => DuctDiameter(i), 0.01);

            // When the counts differ, for example 90-degree turns of 2, 2 and 3, the box is set to
            // null; Save then sees no value and leaves each component's own count unchanged unless
            // the user types one.
            if (_editedItems.All(i => Duct90Turns(i) == Duct90Turns(firstItem)))
                _tb90Turns.SetSelectedValue(Duct90Turns(firstItem));
            else _tb90Turns.SetSelectedValue(null);

            if (_editedItems.All(i => Duct60Turns(i) == Duct60Turns(firstItem)))
                _tb60Turns.SetSelectedValue(Duct60Turns(firstItem));
            else _tb60Turns.SetSelectedValue(null);

            if (_editedItems.All(i => Duct45Turns(i) == Duct45Turns(firstItem)))
                _tb45Turns.SetSelectedValue(Duct45Turns(firstItem));
            else _tb45Turns.SetSelectedValue(null);

            if (_editedItems.All(i => Duct30Turns(i) == Duct30Turns(firstItem)))
                _tb30Turns.SetSelectedValue(Duct30Turns(firstItem));
            else _tb30Turns.SetSelectedValue(null);

            if (_editedItems.All(i => Duct45Taps(i) == Duct45Taps(firstItem)))
                _tb45Taps.SetSelectedValue(Duct45Taps(firstItem));
            else _tb45Taps.SetSelectedValue(null);

            if (_editedItems.All(i => Duct60Tees(i) == Duct60Tees(firstItem)))
                _tb60Tees.SetSelectedValue(Duct60Tees(firstItem));
            else _tb60Tees.SetSelectedValue(null);

            // The Hole choice is hidden for the force-fan side, so in practice a user there can
            // pick only Flexible or Rigid.
            _cbiHole.Visibility = isForceFan ? Visibility.Collapsed : Visibility.Visible;
            // Flexible, Rigid and Hole map to indexes 0, 1 and 2; mixed values give -1, and a
            // value outside these three cases leaves the previous selection in place.
            if (_editedItems.All(i => DuctType(i) == DuctType(firstItem)))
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
            else _cbType.SelectedIndex = -1;

            // Standard is index 0 and Ventiflex is index 1, matching the index that CbTypeChanged
            // tests to detect Ventiflex.
            if (_editedItems.All(i => DuctModel(i) == DuctModel(firstItem)))
                switch (DuctModel(firstItem))
                {
                    case DuctModels.Standard:
                        _cbModel.SelectedIndex = 0;
                        break;
                    case DuctModels.Ventiflex:
                        _cbModel.SelectedIndex = 1;
                        break;
                }
            else _cbModel.SelectedIndex = -1;
            // Called by hand once both type and model are set, because row visibility depends on
            // both; the suspend flag is still true, so no PropsChanged is raised here.
            CbTypeChanged(this, null);

            // None, Average and Strong map to indexes 0 to 2, and -1 means the components differ.
            if (_editedItems.All(i => DuctDeterioration(i) == DuctDeterioration(firstItem)))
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
            else _cbDeterioration.SelectedIndex = -1;

            // Both cross-area boxes load the same RibCrossSectionArea; Save reads back only the
            // one that matches the selected type.
            UIControlHelpers.Configure(_tbRibCrossAreaHole, RibCrossAreaQuantity.IdValue, _editedItems,
                i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            UIControlHelpers.Configure(_tbRibCrossAreaDuct, RibCrossAreaQuantity.IdValue, _editedItems,
                i => AirComponentProps.RibCrossSectionArea(i), 0.01);
            // Rib length, perimeter, friction factor and leakage are loaded and saved only for the
            // exhaust side.
            if (!IsForceFan)
            {
                UIControlHelpers.Configure(_tbRibLength, RibLengthQuantity.IdValue, _editedItems,
                    i => AirComponentProps.RibLength(i), 0.01);
                UIControlHelpers.Configure(_tbRibPerimeter, RibPerimeterQuantity.IdValue, _editedItems,
                    i => AirComponentProps.RibPerimeter(i), 0.01);
                UIControlHelpers.Configure(_tbRibAlpha, RibFrictionFactorQuantity.IdValue, _editedItems,
                    i => AirComponentProps.RibAlpha(i), 0.01);
                // Leakage is compared with a 0.01 tolerance instead of exact equality and shown as
                // a percentage above 1: a stored factor of 1.15 displays as 15.
                if (_editedItems.All(i =>
                    Math.Abs(AirComponentProps.Leakage(i) - AirComponentProps.Leakage(firstItem)) < 0.01))
                    _tbRibLeakage.SetSelectedValue((AirComponentProps.Leakage(firstItem) - 1) * 100);
                else _tbRibLeakage.SetSelectedValue(null);
            }

            // Cleared only at the end of a non-empty initialization, so from here on user edits
            // raise PropsChanged.
            _suspendPropsChanged = false;
        }

        /// <summary>
        /// Raised whenever the type selection changes or a handled child event arrives, outside
        /// initialization.
        /// </summary>
        public event EventHandler PropsChanged;
        private void RaisePropsChanged()
        {
            if (_suspendPropsChanged) return;
            PropsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each text field is read again for every component, so one entered value goes to all of
        /// them; the delegates capture the loop's own component variable.
        /// </summary>
        public void Save()
        {
            for (var i = 0; i < _editedItems.Count; i++)
            {
                IAirComponent component = _editedItems[i];
                UIControlHelpers.ReadValue(_tbStopeL, RibLengthQuantity.IdValue, false,
                    delegate (double? distance) { SetDuctStopeDistance(component, distance.Value); });
                UIControlHelpers.ReadValue(_tbTotalLength, RibLengthQuantity.IdValue, false,
                    delegate (double? length) { SetDuctLength(component, length.Value); });
                UIControlHelpers.ReadValue(_tbSectionLength, RibLengthQuantity.IdValue, false,
                    delegate (double? length) { SetDuctSectionLength(component, length.Value); });
                UIControlHelpers.ReadValue(_tbDiameter, DuctDiameterQuantity.IdValue, false,
                    delegate (double? diameter) { SetDuctDiameter(component, diameter.Value); });
                // The text is parsed into SelectedValue before the check; a blank box leaves the
                // count alone, and the int cast drops any fraction, so 2.7 is stored as 2.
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
                // Index -1 (mixed, left unselected) matches no case, so the type and the cross
                // area stay as they were; Hole takes its area from the hole box and the two duct
                // types from the duct box.
                switch (_cbType.SelectedIndex)
                {
                    case 0:
                        SetDuctType(component, DuctTypes.Flexible);
                        UIControlHelpers.ReadValue(_tbRibCrossAreaDuct, RibCrossAreaQuantity.IdValue, false,
                            delegate (double? area) { AirComponentProps.SetRibCrossSectionArea(component, area.Value); });
                        break;
                    case 1:
                        SetDuctType(component, DuctTypes.Rigid);
                        UIControlHelpers.ReadValue(_tbRibCrossAreaDuct, RibCrossAreaQuantity.IdValue, false,
                            delegate (double? area) { AirComponentProps.SetRibCrossSectionArea(component, area.Value); });
                        break;
                    case 2:
                        SetDuctType(component, DuctTypes.Hole);
                        UIControlHelpers.ReadValue(_tbRibCrossAreaHole, RibCrossAreaQuantity.IdValue, false,
                            delegate (double? area) { AirComponentProps.SetRibCrossSectionArea(component, area.Value); });
                        break;
                }
                // The model is written whenever an index is selected, even when the Model row is
                // hidden because the type is not Flexible.
                switch (_cbModel.SelectedIndex)
                {
                    case 0:
                        SetDuctModel(component, DuctModels.Standard);
                        break;
                    case 1:
                        SetDuctModel(component, DuctModels.Ventiflex);
                        break;
                }
                // Deterioration is likewise written for any selected index, whether or not its row
                // is visible.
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
                // Exhaust side only, matching Initialiaze, which loads these rib fields only
                // there.
                if (!IsForceFan)
                {
                    UIControlHelpers.ReadValue(_tbRibLength, RibLengthQuantity.IdValue, false,
                        delegate (double? length) { AirComponentProps.SetRibLength(component, length.Value); });
                    UIControlHelpers.ReadValue(_tbRibPerimeter, RibPerimeterQuantity.IdValue, false,
                        delegate (double? perimeter) { AirComponentProps.SetRibPerimeter(component, perimeter.Value); });
                    UIControlHelpers.ReadValue(_tbRibAlpha, RibFrictionFactorQuantity.IdValue, false,
                        delegate (double? alpha) { AirComponentProps.SetRibAlpha(component, alpha.Value); });
                    _tbRibLeakage.ReadSelectedValueFromText();
                    // Turns the percentage back into a factor, the reverse of Initialiaze: 15
                    // becomes 15 / 100 + 1 = 1.15.
                    if (_tbRibLeakage.SelectedValue.HasValue && _tbRibLeakage.SelectedValueIsValid())
                        AirComponentProps.SetLeakage(component, _tbRibLeakage.SelectedValue.Value / 100 + 1);
                }

                // Called once per component after all setters have run, so every change made above
                // is persisted together.
                AirComponentProps.SaveProperties(component);
            }
        }

        /// <summary>
        /// Hides every optional row first and then shows only the ones the current type and model
        /// need, so repeated calls never leave stale rows showing; the 90 and 45 degree turn rows
        /// are never hidden here.
        /// </summary>
        private void CbTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            _gDuct.Visibility = Visibility.Collapsed;
            _gHole.Visibility = Visibility.Collapsed;

            _t60Turns.Visibility = Visibility.Collapsed;
            _tb60Turns.Visibility = Visibility.Collapsed;
            _t30Turns.Visibility = Visibility.Collapsed;
            _tb30Turns.Visibility = Visibility.Collapsed;

            _tDeterioration.Visibility = Visibility.Collapsed;
            _t45Taps.Visibility = Visibility.Collapsed;
            _tb45Taps.Visibility = Visibility.Collapsed;
            _t60Tees.Visibility = Visibility.Collapsed;
            _tb60Tees.Visibility = Visibility.Collapsed;
            _cbDeterioration.Visibility = Visibility.Collapsed;

            _tModel.Visibility = Visibility.Collapsed;
            _cbModel.Visibility = Visibility.Collapsed;

            // Starts as Flexible, so an index of -1 (mixed types) lays out the rows as for
            // Flexible.
            DuctTypes DuctType = DuctTypes.Flexible;
            switch (_cbType.SelectedIndex)
            {
                case 0:
                    DuctType = DuctTypes.Flexible;
                    break;
                case 1:
                    DuctType = DuctTypes.Rigid;
                    break;
                case 2:
                    DuctType = DuctTypes.Hole;
                    break;
            }
            // Ventiflex counts only for a Flexible duct: Rigid with model index 1 is still handled
            // as plain Rigid.
            bool isVentiFlex = DuctType == DuctTypes.Flexible && _cbModel.SelectedIndex == 1;
            // For Hole on the force-fan side, neither the hole group nor the duct group is shown.
            if (DuctType == DuctTypes.Hole)
            {
                if (!IsForceFan) _gHole.Visibility = Visibility.Visible;
            }
            else _gDuct.Visibility = Visibility.Visible;
            // Rigid and Ventiflex show the 60 and 30 degree turns, the 45 degree taps and the 60
            // degree tees; Standard flexible and Hole show none of these.
            if (DuctType == DuctTypes.Rigid || isVentiFlex)
            {
                _t60Turns.Visibility = Visibility.Visible;
                _tb60Turns.Visibility = Visibility.Visible;
                _t30Turns.Visibility = Visibility.Visible;
                _tb30Turns.Visibility = Visibility.Visible;
                _t45Taps.Visibility = Visibility.Visible;
                _tb45Taps.Visibility = Visibility.Visible;
                _t60Tees.Visibility = Visibility.Visible;
                _tb60Tees.Visibility = Visibility.Visible;
            }
            // The Model choice appears only for Flexible and Deterioration only for Rigid, so Hole
            // shows neither.
            if (DuctType == DuctTypes.Flexible)
            {
                _tModel.Visibility = Visibility.Visible;
                _cbModel.Visibility = Visibility.Visible;
            }
            else if (DuctType == DuctTypes.Rigid)
            {
                _tDeterioration.Visibility = Visibility.Visible;
                _cbDeterioration.Visibility = Visibility.Visible;
            }

            // Held back by the suspend flag while Initialiaze drives this method.
            RaisePropsChanged();
        }

        /// <summary>
        /// Forwards any event it handles to PropsChanged, so child-control edits reach listeners
        /// under the same suspend rule.
        /// </summary>
        private void OnPropsChanged(object sender, EventArgs e)
        {
            RaisePropsChanged();
        }
    }
}
