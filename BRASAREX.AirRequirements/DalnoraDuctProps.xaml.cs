/*
 * A WPF user control that edits the duct and borehole settings of one or more air components, on
 * the force-fan side or the exhaust-fan side. Initialiaze copies the components into a shared list
 * and fills each control from them. A control shows a value only when every component agrees on
 * it; otherwise it is left blank or indeterminate. Save walks the same list, writes back only the
 * controls that hold a definite value, then persists each component. Checkbox changes raise
 * PropsChanged, but not while Initialiaze is filling the controls. A small text module alongside
 * supplies the English and Russian labels by Guid.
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
    /// Interaction logic for DalnoraDuctProps.xaml
    /// </summary>
    internal partial class DalnoraDuctProps : IDuctPropertiesSection
    {
        /// <summary>
        /// Registered as a dependency property so it can take part in WPF binding and change
        /// notification; it defaults to false, meaning resistance is not entered by hand.
        /// </summary>
        public static readonly DependencyProperty IsDuctResistanceSetManuallyProperty =
            DependencyProperty.Register("IsDuctResistanceSetManually",
            typeof(bool), typeof(DalnoraDuctProps), new PropertyMetadata(false));

        /// <summary>
        /// Wrapper over the dependency property; Initialiaze sets it from the first component and
        /// Save copies it to every component.
        /// </summary>
        public bool IsDuctResistanceSetManually
        {
            get { return (bool)GetValue(IsDuctResistanceSetManuallyProperty); }
            set { SetValue(IsDuctResistanceSetManuallyProperty, value); }
        }

        /// <summary>
        /// Manually entered duct resistance, defaulting to 0; Save writes it only while
        /// IsDuctResistanceSetManually is true.
        /// </summary>
        public static readonly DependencyProperty DuctResistanceProperty =
            DependencyProperty.Register("DuctResistance",
            typeof(double), typeof(DalnoraDuctProps), new PropertyMetadata(0d));

        public double DuctResistance
        {
            get { return (double)GetValue(DuctResistanceProperty); }
            set { SetValue(DuctResistanceProperty, value); }
        }

        /// <summary>
        /// Set while Initialiaze fills the controls, so that setting them in code does not look
        /// like a user edit to PropsChanged listeners.
        /// </summary>
        private bool _suspendPropsChanged;

        /// <summary>
        /// Chosen in Initialiaze and fixed until the next call; every accessor pair below reads it
        /// to pick the ForceFan or ExhaustFan family of AirComponentProps members.
        /// </summary>
        public bool IsForceFan { get; private set; }

        /// <summary>
        /// Each getter and setter pair from here down routes to the same AirComponentProps setting
        /// on the side chosen by IsForceFan, so the rest of the class never branches on the fan
        /// side itself.
        /// </summary>
        private bool HasDuct(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanHasDuct(component);
            return AirComponentProps.ExhaustFanHasDuct(component);
        }

        private void SetHasDuct(IAirComponent component, bool hasDuct)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanHasDuct(component, hasDuct);
            else
                AirComponentProps.SetExhaustFanHasDuct(component, hasDuct);
        }

        private bool HasHole(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanDuctHasHole(component);
            return AirComponentProps.ExhaustFanDuctHasHole(component);
        }

        private void SetHasHole(IAirComponent component, bool hasHole)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctHasHole(component, hasHole);
            else
                AirComponentProps.SetExhaustFanDuctHasHole(component, hasHole);
        }

        private double DuctLength(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanDuctLength(component);
            return AirComponentProps.ExhaustFanDuctLength(component);
        }

        private void SetDuctLength(IAirComponent component, double length)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctLength(component, length);
            else
                AirComponentProps.SetExhaustFanDuctLength(component, length);
        }

        private double DuctDiameter(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanDuctDiameter(component);
            return AirComponentProps.ExhaustFanDuctDiameter(component);
        }

        private void SetDuctDiameter(IAirComponent component, double diameter)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctDiameter(component, diameter);
            else
                AirComponentProps.SetExhaustFanDuctDiameter(component, diameter);
        }

        /// <summary>
        /// The enum is returned as an int because Initialiaze puts it straight into the combo box's
        /// SelectedIndex, and Save casts that index back to DuctTypes.
        /// </summary>
        private int DuctType(IAirComponent component)
        {
            if (IsForceFan)
                return (int)AirComponentProps.ForceFanDuctType(component);
            return (int)AirComponentProps.ExhaustFanDuctType(component);
        }

        /// <summary>
        /// Same scheme as DuctType: the Stretchings value is used as the index into the
        /// _cbStretching items.
        /// </summary>
        private int DuctStretching(IAirComponent component)
        {
            if (IsForceFan)
                return (int)AirComponentProps.ForceFanDuctStretching(component);
            return (int)AirComponentProps.ExhaustFanDuctStretching(component);
        }

        private void SetDuctStretching(IAirComponent component, int stretching)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctStretching(component, (Stretchings)stretching);
            else
                AirComponentProps.SetExhaustFanDuctStretching(component, (Stretchings)stretching);
        }

        /// <summary>
        /// The int comes from _ductType.SelectedIndex and is cast to DuctTypes, whatever its
        /// parameter name says.
        /// </summary>
        private void SetDuctType(IAirComponent component, int stretching)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuctType(component, (DuctTypes)stretching);
            else
                AirComponentProps.SetExhaustFanDuctType(component, (DuctTypes)stretching);
        }

        private int Duct90Turns(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanDuct90Turns(component);
            return AirComponentProps.ExhaustFanDuct90Turns(component);
        }

        private void SetDuct90Turns(IAirComponent component, int turns)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct90Turns(component, turns);
            else
                AirComponentProps.SetExhaustFanDuct90Turns(component, turns);
        }

        private int Duct45Turns(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanDuct45Turns(component);
            return AirComponentProps.ExhaustFanDuct45Turns(component);
        }

        private void SetDuct45Turns(IAirComponent component, int turns)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct45Turns(component, turns);
            else
                AirComponentProps.SetExhaustFanDuct45Turns(component, turns);
        }

        private int Duct45Taps(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanDuct45Taps(component);
            return AirComponentProps.ExhaustFanDuct45Taps(component);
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
            if (IsForceFan)
                return AirComponentProps.ForceFanDuct60Tees(component);
            return AirComponentProps.ExhaustFanDuct60Tees(component);
        }

        private void SetDuct60Tees(IAirComponent component, int tees)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanDuct60Tees(component, tees);
            else
                AirComponentProps.SetExhaustFanDuct60Tees(component, tees);
        }

        private double HoleLength(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanHoleLength(component);
            return AirComponentProps.ExhaustFanHoleLength(component);
        }

        private void SetHoleLength(IAirComponent component, double length)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanHoleLength(component, length);
            else
                AirComponentProps.SetExhaustFanHoleLength(component, length);
        }

        private double HoleDiameter(IAirComponent component)
        {
            if (IsForceFan)
                return AirComponentProps.ForceFanHoleDiameter(component);
            return AirComponentProps.ExhaustFanHoleDiameter(component);
        }

        private void SetHoleDiameter(IAirComponent component, double diameter)
        {
            if (IsForceFan)
                AirComponentProps.SetForceFanHoleDiameter(component, diameter);
            else
                AirComponentProps.SetExhaustFanHoleDiameter(component, diameter);
        }

        /// <summary>
        /// The components under edit: filled by Initialiaze, walked in order by Save, and owned by
        /// this control, which clears it on every Initialiaze.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        /// <summary>
        /// DataContext is set to the control itself so data bindings resolve against its own
        /// dependency properties.
        /// </summary>
        public DalnoraDuctProps()
        {
            InitializeComponent();

            DataContext = this;
        }

        /// <summary>
        /// Must run before Save. An empty sequence clears the list and returns early, leaving the
        /// controls as they were.
        /// </summary>
        public void Initialiaze(IEnumerable<IAirComponent> components, bool isForceFan)
        {
            // From here until the end of the method, RaisePropsChanged does nothing, so the
            // control updates below and the handler calls made directly here raise no event.
            _suspendPropsChanged = true;

            IsForceFan = isForceFan;
            // The list is cleared and refilled rather than reassigned, because the field is
            // readonly.
            _editedItems.Clear();
            _editedItems.AddRange(components);
            if (!_editedItems.Any())
                return;
            // Resistance settings are taken from the first component only and are not compared
            // across the list.
            var firstItem = _editedItems.First();
            IsDuctResistanceSetManually = AirComponentProps.DuctResistanceSetManually(firstItem);
            DuctResistance = AirComponentProps.GetDuctResistance(firstItem);

            // A tri-state pattern used for each setting below. For example, if two components have
            // duct true and false, the checkbox becomes null, and Save then leaves each
            // component's own value alone.
            if (_editedItems.All(i => HasDuct(i) == HasDuct(firstItem)))
            {
                _cbHasDuct.IsChecked = HasDuct(firstItem);
            }
            else
                _cbHasDuct.IsChecked = null;
            // The handler is called directly so the duct group's visibility matches the state just
            // set. A null checkbox collapses the group.
            OnHasDuctChanged(this, null);

            if (_editedItems.All(i => HasHole(i) == HasHole(firstItem)))
            {
                _cbHasHole.IsChecked = HasHole(firstItem);
            }
            else
                _cbHasHole.IsChecked = null;
            OnHasHoleChanged(this, null);

            // The selector ignores its item and returns DuctResistance, so the box shows the first
            // component's resistance for all of them.
            UIControlHelpers.Configure(_ductResistanceTextBox, DuctAirResistanceQuantity.IdValue, _editedItems,
                i => DuctResistance, 0.01);

            // Text boxes are filled through UIControlHelpers.Configure with a per-item selector,
            // which then handles showing the value across all edited items.
            UIControlHelpers.Configure(_tbDuctLength, RibLengthQuantity.IdValue, _editedItems, i => DuctLength(i));
            UIControlHelpers.Configure(_tbDuctDiameter, DuctDiameterQuantity.IdValue, _editedItems, i => DuctDiameter(i));
            
            // When the duct types differ, SelectedIndex -1 leaves the combo box empty, and Save
            // skips SetDuctType.
            if (_editedItems.All(i => DuctType(i) == DuctType(firstItem)))
            {
                _ductType.SelectedIndex = DuctType(firstItem);
            }
            else
                _ductType.SelectedIndex = -1;

            if (_editedItems.All(i => DuctStretching(i) == DuctStretching(firstItem)))
            {
                _cbStretching.SelectedIndex = DuctStretching(firstItem);
            }
            else
                _cbStretching.SelectedIndex = -1;

            // The fitting counts use SelectedValue; null stands for mixed values, and Save writes
            // nothing for it.
            if (_editedItems.All(i => Duct90Turns(i) == Duct90Turns(firstItem)))
            {
                _tb90Turns.SelectedValue = Duct90Turns(firstItem);
            }
            else
                _tb90Turns.SelectedValue = null;

            if (_editedItems.All(i => Duct45Turns(i) == Duct45Turns(firstItem)))
            {
                _tb45Turns.SelectedValue = Duct45Turns(firstItem);
            }
            else
                _tb45Turns.SelectedValue = null;

            if (_editedItems.All(i => Duct45Taps(i) == Duct45Taps(firstItem)))
            {
                _tb45Taps.SelectedValue = Duct45Taps(firstItem);
            }
            else
                _tb45Taps.SelectedValue = null;

            if (_editedItems.All(i => Duct60Tees(i) == Duct60Tees(firstItem)))
            {
                _tb60Tees.SelectedValue = Duct60Tees(firstItem);
            }
            else
                _tb60Tees.SelectedValue = null;

            UIControlHelpers.Configure(_tbHoleLength, RibLengthQuantity.IdValue, _editedItems, i => HoleLength(i));
            UIControlHelpers.Configure(_tbHoleDiameter, DuctDiameterQuantity.IdValue, _editedItems, i => HoleDiameter(i));

            // Edits made after this point raise PropsChanged again.
            _suspendPropsChanged = false;
        }

        /// <summary>
        /// Raised after a user changes either checkbox; not raised while Initialiaze runs.
        /// </summary>
        public event EventHandler PropsChanged;

        private void RaisePropsChanged()
        {
            if (_suspendPropsChanged)
                return;
            PropsChanged?.Invoke(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Applies the controls to every component that Initialiaze loaded. Fields left
        /// indeterminate (null checkbox, index -1, empty count) keep each component's own value.
        /// Values are written through the IsForceFan accessors, and then
        /// AirComponentProps.SaveProperties is called once per component.
        /// </summary>
        public void Save()
        {
            for (var i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];
                // The manual flag is written to every component. When it is off, the stored
                // resistance is reset to 0 rather than kept.
                AirComponentProps.SetDuctResistanceSetManually(component, IsDuctResistanceSetManually);
                if (IsDuctResistanceSetManually)
                {
                    // The resistance is read from the text box once per component, and each call
                    // receives its value through the callback.
                    UIControlHelpers.ReadValue(_ductResistanceTextBox, DuctAirResistanceQuantity.IdValue, false, r =>
                    {
                        AirComponentProps.SetDuctResistance(component, r.Value);
                    });
                }
                else
                    AirComponentProps.SetDuctResistance(component, 0);

                // An indeterminate checkbox means the user left mixed values alone, so nothing is
                // written for it.
                if (_cbHasDuct.IsChecked != null)
                    SetHasDuct(component, _cbHasDuct.IsChecked == true);
                if (_cbHasHole.IsChecked != null)
                    SetHasHole(component, _cbHasHole.IsChecked == true);

                UIControlHelpers.ReadValue(_tbDuctLength, RibLengthQuantity.IdValue, false, length =>
                {
                    SetDuctLength(component, length.Value);
                });
                UIControlHelpers.ReadValue(_tbDuctDiameter, DuctDiameterQuantity.IdValue, false, diameter =>
                {
                    SetDuctDiameter(component, diameter.Value);
                });

                // The combo box index is cast back to the enum by SetDuctType, the reverse of
                // DuctType in Initialiaze.
                if (_ductType.SelectedIndex >= 0)
                    SetDuctType(component, _ductType.SelectedIndex);

                if (_cbStretching.SelectedIndex >= 0)
                    SetDuctStretching(component, _cbStretching.SelectedIndex);

                // Text typed into the box is parsed into SelectedValue first, so a value typed but
                // not yet committed is still saved. Only a present, valid value is truncated to
                // int and written.
                _tb90Turns.ReadSelectedValueFromText();
                if (_tb90Turns.SelectedValue.HasValue && _tb90Turns.SelectedValueIsValid())
                    SetDuct90Turns(component, (int)_tb90Turns.SelectedValue.Value);

                _tb45Turns.ReadSelectedValueFromText();
                if (_tb45Turns.SelectedValue.HasValue && _tb45Turns.SelectedValueIsValid())
                    SetDuct45Turns(component, (int)_tb45Turns.SelectedValue.Value);

                _tb45Taps.ReadSelectedValueFromText();
                if (_tb45Taps.SelectedValue.HasValue && _tb45Taps.SelectedValueIsValid())
                    SetDuct45Taps(component, (int)_tb45Taps.SelectedValue.Value);

                _tb60Tees.ReadSelectedValueFromText();
                if (_tb60Tees.SelectedValue.HasValue && _tb60Tees.SelectedValueIsValid())
                    SetDuct60Tees(component, (int)_tb60Tees.SelectedValue.Value);

                UIControlHelpers.ReadValue(_tbHoleLength, RibLengthQuantity.IdValue, false, length =>
                {
                    SetHoleLength(component, length.Value);
                });
                UIControlHelpers.ReadValue(_tbHoleDiameter, DuctDiameterQuantity.IdValue, false, diameter =>
                {
                    SetHoleDiameter(component, diameter.Value);
                });

                // Called after all the setters so the component persists the values just assigned.
                AirComponentProps.SaveProperties(component);
            }
        }

        /// <summary>
        /// Shows the duct group only for a checked box; both unchecked and indeterminate (null)
        /// collapse it. It then forwards to OnPropsChanged.
        /// </summary>
        private void OnHasDuctChanged(object sender, EventArgs e)
        {
            if (_cbHasDuct.IsChecked == true)
                _gDuct.Visibility = Visibility.Visible;
            else
                _gDuct.Visibility = Visibility.Collapsed;
            OnPropsChanged(sender, e);
        }

        /// <summary>
        /// Same rule for the borehole group.
        /// </summary>
        private void OnHasHoleChanged(object sender, EventArgs e)
        {
            if (_cbHasHole.IsChecked == true)
                _gHole.Visibility = Visibility.Visible;
            else
                _gHole.Visibility = Visibility.Collapsed;
            OnPropsChanged(sender, e);
        }

        /// <summary>
        /// The single route to RaisePropsChanged, which honours the suspend flag.
        /// </summary>
        private void OnPropsChanged(object sender, EventArgs e)
        {
            RaisePropsChanged();
        }
    }

    /// <summary>
    /// Supplies this section's labels, keyed by the Guids below. Any language other than English
    /// gets the Russian text.
    /// </summary>
    internal sealed class DalnoraDuctPropsText : IUITextModule
    {
        /// <summary>
        /// Lists the five ids this module can translate, in a fixed order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DuctTypeId;
                yield return FlexibleId;
                yield return HardId;
                yield return SetupResistanceId;
                yield return ResistanceId;
            }
        }

        public static readonly Guid DuctTypeId = new Guid("4C87316D-FFDF-4253-BB92-729098EFC3A7");
        public static readonly Guid FlexibleId = new Guid("DF7DD519-1ECE-45DA-891C-DCC3F24F6DD5");
        public static readonly Guid HardId = new Guid("6DEF0D6B-2BD7-4DE3-8A53-294844102B6C");
        public static readonly Guid SetupResistanceId = new Guid("D1948DF2-444D-4875-B60D-027AB263B83E");
        public static readonly Guid ResistanceId = new Guid("5B8F7D33-40A7-4CDC-AC4C-BC628F71EF0C");

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == DuctTypeId)
            {
                return isEnglish ? "Type:" : "Тип:";
            }

            if (textId == FlexibleId)
            {
                return isEnglish ? "Flexible" : "Гибкий";
            }

            if (textId == HardId)
            {
                return isEnglish ? "Hard" : "Жесткий";
            }

            if (textId == SetupResistanceId)
            {
                return isEnglish ? "Set duct resistance" : "Задать сопротивление трубопровода";                
            }

            if (textId == ResistanceId)
            {
                return isEnglish ? "Resistance:" : "Cопротивление:";                
            }
            // Any id not listed gives an empty string, not an error.
            return string.Empty;
        }
    }
}
