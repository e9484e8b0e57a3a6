/*
 * Edits the duct settings of one or more air components at once, for either the force-fan or the
 * exhaust-fan duct, chosen by a flag given at initialization. Initialiaze copies the components
 * and fills the length, diameter, turn, type and deterioration controls from them, showing no
 * common value wherever the components disagree. Save then writes each control's value back to
 * every component and persists it. The private accessor pairs send each read and write to the
 * force-fan or the exhaust-fan property set, so one control serves both ducts. Change
 * notifications are muted while Initialiaze fills the controls.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика взаимодействия для DuctProps.xaml
    /// </summary>
    internal partial class DuctProps : UserControl, IDuctPropertiesSection
    {
        /// <summary>
        /// Chooses which of the two duct property sets the accessors below read and write; it is
        /// set only by Initialiaze.
        /// </summary>
        public bool IsForceFan { get; private set; }

        #region Duct Object Properties
        /// <summary>
        /// Each accessor pair below forwards to the force-fan variant when IsForceFan is true and
        /// to the exhaust-fan variant otherwise, so no other method tests the flag.
        /// </summary>
        private double DuctLength(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuctLength(component) : AirComponentProps.ExhaustFanDuctLength(component); }
        private void SetDuctLength(IAirComponent component, double length) { if (IsForceFan) AirComponentProps.SetForceFanDuctLength(component, length); else AirComponentProps.SetExhaustFanDuctLength(component, length); }
        private double DuctSectionLength(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuctSectionLength(component) : AirComponentProps.ExhaustFanDuctSectionLength(component); }
        private void SetDuctSectionLength(IAirComponent component, double length) { if (IsForceFan) AirComponentProps.SetForceFanDuctSectionLength(component, length); else AirComponentProps.SetExhaustFanDuctSectionLength(component, length); }
        private double DuctDiameter(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuctDiameter(component) : AirComponentProps.ExhaustFanDuctDiameter(component); }
        private void SetDuctDiameter(IAirComponent component, double diameter) { if (IsForceFan) AirComponentProps.SetForceFanDuctDiameter(component, diameter); else AirComponentProps.SetExhaustFanDuctDiameter(component, diameter); }
        private int Duct90Turns(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuct90Turns(component) : AirComponentProps.ExhaustFanDuct90Turns(component); }
        private void SetDuct90Turns(IAirComponent component, int turns) { if (IsForceFan) AirComponentProps.SetForceFanDuct90Turns(component, turns); else AirComponentProps.SetExhaustFanDuct90Turns(component, turns); }
        private int Duct45Turns(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuct45Turns(component) : AirComponentProps.ExhaustFanDuct45Turns(component); }
        private void SetDuct45Turns(IAirComponent component, int turns) { if (IsForceFan) AirComponentProps.SetForceFanDuct45Turns(component, turns); else AirComponentProps.SetExhaustFanDuct45Turns(component, turns); }
        private DuctTypes DuctType(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuctType(component) : AirComponentProps.ExhaustFanDuctType(component); }
        private void SetDuctType(IAirComponent component, DuctTypes type) { if (IsForceFan) AirComponentProps.SetForceFanDuctType(component, type); else AirComponentProps.SetExhaustFanDuctType(component, type); }
        private DuctDeteriorations DuctDeterioration(IAirComponent component) { return IsForceFan ? AirComponentProps.ForceFanDuctDeterioration(component) : AirComponentProps.ExhaustFanDuctDeterioration(component); }
        private void SetDuctDeterioration(IAirComponent component, DuctDeteriorations deterioration) { if (IsForceFan) AirComponentProps.SetForceFanDuctDeterioration(component, deterioration); else AirComponentProps.SetExhaustFanDuctDeterioration(component, deterioration); }
        #endregion

        /// <summary>
        /// Holds the components being edited; it is refilled from the argument on each Initialiaze
        /// call, and Save writes to every entry.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public DuctProps()
        {
            InitializeComponent();
        }

        public void Initialiaze(IEnumerable<IAirComponent> components, bool isForceFan)
        {
            if (components == null)
                throw new ArgumentNullException("components");

            // Set before the controls are filled so that selection changes made here, including
            // the direct CbTypeChanged call, do not raise PropsChanged.
            _suspendPropsChanged = true;
            IsForceFan = isForceFan;

            _editedItems.Clear();
            _editedItems.AddRange(components);
            // With no components, it returns before any control is filled, so the controls keep
            // whatever they showed before.
            if (!_editedItems.Any())
                return;
            var firstItem = _editedItems.First();

            // Each quantity box receives the whole list and an accessor, so it reads the value
            // from every component itself.
            _tbTotalLength.Configure(RibLengthQuantity.IdValue, _editedItems, _ => DuctLength(_), 0.01);

            _tbSectionLength.Configure(RibLengthQuantity.IdValue, _editedItems, _ => DuctSectionLength(_), 0.01);

            _tbDiameter.Configure(DuctDiameterQuantity.IdValue, _editedItems, _ => DuctDiameter(_), 0.01);

            // Every component is compared against the first; for example, turn counts 2, 2 and 3
            // differ, so the box is given null and shows no common value.
            if (_editedItems.All(i => Duct90Turns(i) == Duct90Turns(firstItem)))
                _tb90Turns.SetSelectedValue(Duct90Turns(firstItem));
            else
                _tb90Turns.SetSelectedValue(null);

            if (_editedItems.All(i => Duct45Turns(i) == Duct45Turns(firstItem)))
                _tb45Turns.SetSelectedValue(Duct45Turns(firstItem));
            else
                _tb45Turns.SetSelectedValue(null);

            // Index 0 is Flexible and 1 is Rigid, the same mapping Save uses; mixed types give -1,
            // meaning no selection. A type outside these two cases leaves the previous index
            // unchanged.
            if (_editedItems.All(i => DuctType(i) == DuctType(firstItem)))
                switch (DuctType(firstItem))
                {
                    case DuctTypes.Flexible:
                        _cbType.SelectedIndex = 0;
                        break;
                    case DuctTypes.Rigid:
                        _cbType.SelectedIndex = 1;
                        break;
                }
            else
                _cbType.SelectedIndex = -1;
            // Called directly so the deterioration controls are shown or hidden for the type just
            // selected; the handler's RaisePropsChanged has no effect at this point.
            CbTypeChanged(this, null);

            // Indices 0, 1 and 2 map to None, Average and Strong, in the same order that Save
            // reads them back.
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
            else
                _cbDeterioration.SelectedIndex = -1;

            _suspendPropsChanged = false;
        }

        public event EventHandler PropsChanged;
        private bool _suspendPropsChanged;

        /// <summary>
        /// Forwards to PropsChanged unless Initialiaze is filling the controls, and does nothing
        /// when no handler is attached.
        /// </summary>
        private void RaisePropsChanged()
        {
            if (_suspendPropsChanged)
                return;
            if (PropsChanged != null)
                PropsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the control values into every edited component in list order and persists each
        /// one through AirComponentProps.SaveProperties.
        /// </summary>
        public void Save()
        {
            for (int i = 0; i < _editedItems.Count; ++i)
            {
                var component = _editedItems[i];

                // The setter is passed as a callback that receives the value read from the box, so
                // every component gets the same value.
                _tbTotalLength.ReadValue(RibLengthQuantity.IdValue, false, length => SetDuctLength(component, length.Value));

                _tbSectionLength.ReadValue(RibLengthQuantity.IdValue, false, length => SetDuctSectionLength(component, length.Value));

                _tbDiameter.ReadValue(DuctDiameterQuantity.IdValue, false, diameter => SetDuctDiameter(component, diameter.Value));

                // The text is parsed into SelectedValue first; a missing or invalid value leaves
                // the component's existing turn count unchanged.
                _tb90Turns.ReadSelectedValueFromText();
                if (_tb90Turns.SelectedValue.HasValue && _tb90Turns.SelectedValueIsValid())
                    SetDuct90Turns(component, (int)_tb90Turns.SelectedValue.Value);

                _tb45Turns.ReadSelectedValueFromText();
                if (_tb45Turns.SelectedValue.HasValue && _tb45Turns.SelectedValueIsValid())
                    SetDuct45Turns(component, (int)_tb45Turns.SelectedValue.Value);

                // Index -1, set for mixed types, matches no case, so each component keeps its own
                // type; the same holds for deterioration below.
                switch (_cbType.SelectedIndex)
                {
                    case 0:
                        SetDuctType(component, DuctTypes.Flexible);
                        break;
                    case 1:
                        SetDuctType(component, DuctTypes.Rigid);
                        break;
                }

                // Deterioration is written whenever an index is selected, including when its
                // controls are collapsed because the type is Flexible.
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

                AirComponentProps.SaveProperties(component);
            }
        }

        /// <summary>
        /// Shows the deterioration label and combo only when Rigid (index 1) is selected, then
        /// reports the change.
        /// </summary>
        private void CbTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            bool deterioration = _cbType.SelectedIndex == 1;
            _tDeterioration.Visibility = deterioration ? Visibility.Visible : Visibility.Collapsed;
            _cbDeterioration.Visibility = deterioration ? Visibility.Visible : Visibility.Collapsed;

            RaisePropsChanged();
        }

        /// <summary>
        /// Passes a child change notification on as PropsChanged, subject to the same muting during
        /// Initialiaze.
        /// </summary>
        private void OnPropsChanged(object sender, EventArgs e)
        {
            RaisePropsChanged();
        }
    }
}
