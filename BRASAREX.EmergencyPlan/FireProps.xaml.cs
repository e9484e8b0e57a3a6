/*
 * Edits the fire settings of the selected rib items whose template is a FireLocation. Initialize
 * gathers the applicable selected items into _editedRibItems and loads the calculation type, power
 * and temperature of the first item into the controls. Every later change goes through
 * UpdateSettings, which saves to all gathered items at once and refreshes the calculated
 * temperature readout. The _initializing flag stops that save while Initialize itself is filling
 * the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.Heat;
using BRASAREX.WelmeRen.Common;
using BRASAREX.EmergencyPlan;

namespace BRASAREX.EmergencyPlan
{
    partial class FireProps : IVisualObjectPropertiesSection
    {
        public FireProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new Guid is built on each call, but it always has the same value.
        /// </summary>
        public Guid Id { get { return new Guid("3e950ae7-0196-4bc2-91aa-fb200303de89"); } }
        public double OrderIndex { get { return 0.0; } }
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Fire temperature":"Температура пожара"; } }
        /// <summary>
        /// This is the same tab id and tab name used by the gas emission and initial pressure
        /// sections in this project.
        /// </summary>
        public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 1.0; } }
        public FrameworkElement UI { get { return this; } }

        /// <summary>
        /// The as-cast turns any object that is not an IRibItem into null, so such objects are
        /// rejected before Template is read.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var item = visualObject as IRibItem;
            return item != null && item.Template is FireLocation;
        }

        /// <summary>
        /// The query is lazy, so it reads the current scene selection each time it is enumerated.
        /// </summary>
        private IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The argument is only checked for null. The items to edit come from the scene selection,
        /// not from visualObject.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);

            // When nothing applicable is selected, the controls keep whatever they showed before.
            if (!_editedRibItems.Any())
                return;

            // Only the first item's values are shown. With several items selected, the others are
            // not displayed but still receive every saved edit.
            var ribItem = _editedRibItems.First();

            // Setting SelectedValue here may raise OnTCalculationTypeChanged; saving is held back
            // while this selection's values are loaded.
            _initializing = true;
            try
            {
                _cbTCalculationType.SelectedValue = AirflowProperties.FireProperties.FireTCalculationType(ribItem);

                UIControlHelpers.Configure(_tbFirePower, FireHeatEmissionPowerQuantity.IdValue, AirflowProperties.FireProperties.FirePowerRelease(ribItem));
                UIControlHelpers.Configure(_tbFireTemperature, AirTemperatureQuantity.IdValue, AirflowProperties.FireProperties.FireTemperature(ribItem));

                // Called directly so that visibility matches the stored type even when the selection
                // did not change and no event was raised. Nothing is saved on load, so a
                // multi-selection keeps its own values until the user edits one.
                OnTCalculationTypeChanged(null, null);
            }
            finally
            {
                _initializing = false;
            }
            // This runs after the flag is cleared, and only if loading did not throw. It refreshes
            // the readout once more with the final state.
            DisplayCalculatedTemperature();
        }

        /// <summary>
        /// With more than one edited item, no single value applies, so a placeholder is shown. For
        /// example, two selected fires give "T = &lt;...&gt; " followed by the unit. With exactly
        /// one item, the temperature is computed from that item and formatted in the current
        /// temperature unit.
        /// </summary>
        private void DisplayCalculatedTemperature()
        {
            var tempString = IoC.UnitStr(AirTemperatureQuantity.IdValue);

            if (_editedRibItems.Count > 1)
            {
                _tCalculatedTemperature.Text = "T = <...> " + tempString;
                return;
            }

            var ribItem = _editedRibItems.First();
            var fireTemp = AirflowProperties.FireProperties.CalculateFireTemperature(ribItem);

            _tCalculatedTemperature.Text = "T = " +
                IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, fireTemp, true, false) + " " +
                tempString;
        }

        /// <summary>
        /// Writes the same combo box choice and the two text box readings to every edited item.
        /// Both text boxes are read whatever calculation type is chosen. No scene command is
        /// returned, because the values are set on the items directly.
        /// </summary>
        public ISceneCommand Save()
        {
            foreach (var ribItem in _editedRibItems)
            {
                // SelectedValue must hold a FireTCalculationTypes value, or this unboxing cast
                // throws.
                AirflowProperties.FireProperties.SetFireTCalculationType(ribItem, (FireTCalculationTypes) _cbTCalculationType.SelectedValue);

                UIControlHelpers.ReadValue(_tbFireTemperature, AirTemperatureQuantity.IdValue, false, temperature => AirflowProperties.FireProperties.SetFireTemperature(ribItem, temperature.Value));
                UIControlHelpers.ReadValue(_tbFirePower, FireHeatEmissionPowerQuantity.IdValue, false, power => AirflowProperties.FireProperties.SetFirePowerRelease(ribItem, power.Value));
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get { return false; } }

        /// <summary>
        /// Shares UpdateSettings with the type-change handler, so every edit is saved to all edited
        /// items and the readout is recomputed.
        /// </summary>
        private void OnSettingsChanged(object sender, EventArgs e)
        {
            UpdateSettings();
        }

        /// <summary>
        /// Initialize calls this with null arguments, which is safe because neither argument is
        /// used.
        /// </summary>
        private void OnTCalculationTypeChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSettings();

            var v = (FireTCalculationTypes) _cbTCalculationType.SelectedValue;

            // UserDefined means the temperature is entered directly, so only the temperature field
            // is shown. Every other type shows the power field instead.
            if (v == FireTCalculationTypes.UserDefined)
            {
                _tFirePower.Visibility = _tbFirePower.Visibility = Visibility.Collapsed;
                _tbFireTemperature.Visibility = _tFireTemperature.Visibility = Visibility.Visible;
            }
            else
            {
                _tFirePower.Visibility = _tbFirePower.Visibility = Visibility.Visible;
                _tbFireTemperature.Visibility = _tFireTemperature.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Outside loading, each change is saved immediately, without a separate apply step. The
        /// readout is then recomputed from the item.
        /// </summary>
        private void UpdateSettings()
        {
            if (!_initializing)
                Save();
            DisplayCalculatedTemperature();
        }

        /// <summary>
        /// This list is filled by Initialize and read by Save and DisplayCalculatedTemperature, so
        /// all three work on the same set of items.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
        private bool _initializing;
    }
}
