/*
 * Property-panel section that shows one tri-state checkbox for whether the selected station ribs
 * are in use, and writes the choice back to them. IsApplicable keeps rib items whose template
 * enables the station property; Initialize snapshots the matching selection and sets the checkbox,
 * and Save applies the checkbox to that snapshot. Save therefore acts on the stations captured at
 * the last Initialize, not on the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    partial class StationProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Filled by Initialize and read by Save; it is cleared first, so stations from an earlier
        /// call never carry over.
        /// </summary>
        private readonly List<IRibItem> _editedStations = new List<IRibItem>();

        public StationProps()
        {
            InitializeComponent();
            _cbIsUsed.Content = IoC.LanguageIsEnglish ? "Station is used" : "Станция используется";
        }

        public Guid Id => new Guid("6d3c27fb-b0c5-4897-9780-c914e6302974");
        public double OrderIndex => 0.2;
        public string DisplayName => IoC.LanguageIsEnglish ? "Emergency Plan" : "План ликвидации аварий";

        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);
        public double TabOrderIndex => 1;
        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject) =>
            visualObject is IRibItem iv && iv.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty);

        private IEnumerable<IRibItem> SelectedStations =>
            IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>();

        public void RegisterEventHandlers()
        {

        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedStations.Clear();
            _editedStations.AddRange(SelectedStations);

            if (!_editedStations.Any())
            {
                return;
            }

            var firstStation = _editedStations.First();

            // Checked or unchecked when every station agrees with the first one; any disagreement
            // sets null, the checkbox's indeterminate state.
            if (_editedStations.All(s => RibItemProperties.StationIsUsed(s) == RibItemProperties.StationIsUsed(firstStation)))
                _cbIsUsed.IsChecked = RibItemProperties.StationIsUsed(firstStation);
            else
                _cbIsUsed.IsChecked = null;
        }

        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedStations.Count; i++)
            {
                var station = _editedStations[i];

                // A null checkbox leaves every station unchanged, so a mixed selection stays mixed
                // unless the user picks a value.
                if (_cbIsUsed.IsChecked is bool b)
                {
                    RibItemProperties.SetStationIsUsed(station, _cbIsUsed.IsChecked == true);
                }
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
    }
}
