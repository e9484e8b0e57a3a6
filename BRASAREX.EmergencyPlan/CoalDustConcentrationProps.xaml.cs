/*
 * Property panel section that edits the coal-dust flag and the coal-dust concentration of the ribs
 * selected in the scene. Initialize takes a snapshot of the applicable selected ribs into
 * _editedRibs and fills the controls from them. Save writes the controls back into those same
 * ribs, so Initialize has to run first for edits to reach the right ribs. The check-box handler
 * takes a fresh snapshot of the selection and switches whether the concentration box accepts
 * typing.
 */
using BRASAREX.WelmeRen.Common;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Interaction logic for CoalDustConcentrationProps.xaml
    /// </summary>
    internal partial class CoalDustConcentrationProps : UserControl, IVisualObjectPropertiesSection
    {
        public CoalDustConcentrationProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid("b8036fb6-bdd5-4aab-b12a-25a714409556");

        public double OrderIndex => 1;

        public string DisplayName
        {
            get
            {
                // The language is checked on every read, so the caption follows a language switch
                // without rebuilding the section.
                if (IoC.LanguageIsEnglish)
                {
                    return "Coal dust";
                }
                return "Угольная пыль";
            }
        }

        public Guid TabId => new Guid("eef6070e-c2ec-4950-9fba-49c88908517f");

        public string TabDisplayName {
            get {
                if (IoC.LanguageIsEnglish)
                {
                    return "Accidents";
                }
                return "Аварии";
            }
        }
        public double TabOrderIndex => 4;

        public FrameworkElement UI => this;

        /// <summary>
        /// Ribs being edited, shared by Initialize, the check-box handler and Save; it is refilled
        /// from the live selection, never added to.
        /// </summary>
        private readonly List<IRib> _editedRibs = new List<IRib>();

        private void CbCoalDustConcentrationIsSetChecked(object sender, RoutedEventArgs e)
		{
			// Taking a fresh snapshot keeps the list in step with the selection in case it changed
			// since Initialize.
			_editedRibs.Clear();
			_editedRibs.AddRange(SelectedRibs);
            // With no applicable ribs selected, the text box keeps its previous read-only state.
            if (!_editedRibs.Any())
            {
                return;
            }
			// Only an explicit tick allows typing; unticked or indeterminate (null) makes the box
			// read-only.
			_tbRibCoalDustConcentration.IsReadOnly = _cbCoalDustConcentrationIsSet.IsChecked != true;
		}

		public bool IsApplicable(IVisualObject visualObject)
		{
			// Non-rib objects and ribs with an inner node selected are both rejected.
			if (!(visualObject is IRib rib)) return false;
			return !rib.HasInnerNodeSelected;
		}

		/// <summary>
		/// Filters the scene selection afresh on every read, so it reflects the current selection
		/// rather than a stored one.
		/// </summary>
		private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRib>();

        public void RegisterEventHandlers() { }

		/// <summary>
		/// The visualObject argument is not used; the controls are filled from the whole applicable
		/// selection.
		/// </summary>
		public void Initialize(IVisualObject visualObject)
		{
            _editedRibs.Clear();
            _editedRibs.AddRange(SelectedRibs);
            if (!_editedRibs.Any())
            {
                return;
            }
            var firstRib = _editedRibs.First();
            // Three-state result: for example, ribs flagged true, true, false disagree, so the
            // check box becomes null (indeterminate).
            if (_editedRibs.All(r => RibProperties.CoalDustConcentrationIsSet(r) == RibProperties.CoalDustConcentrationIsSet(firstRib)))
			{
				_cbCoalDustConcentrationIsSet.IsChecked = RibProperties.CoalDustConcentrationIsSet(firstRib);
			}
			else
			{
				_cbCoalDustConcentrationIsSet.IsChecked = null;
			}

            // The text box is set up from the concentration of every edited rib, not just the
            // first.
            UIControlHelpers.Configure(
                _tbRibCoalDustConcentration,
                CoalDustConcentrationQuantity.IdValue,
                _editedRibs.Cast<IVisualObject>(),
                rib => RibProperties.CoalDustConcentration((IRib) rib),
                1e-4);
		}

		public ISceneCommand Save()
		{
			// A hidden panel writes nothing back to the ribs.
			if (!PanelIsVisible)
			{
				return null;
			}

            bool clearConcentration = false;
            for (int index = 0; index < _editedRibs.Count; ++index)
            {
                IRib rib = _editedRibs[index];
                // An indeterminate check box leaves each rib's own flag untouched, so a mixed
                // selection keeps its per-rib flags.
                if (_cbCoalDustConcentrationIsSet.IsChecked != null)
                {
                    RibProperties.SetCoalDustConcentrationIsSet(rib, _cbCoalDustConcentrationIsSet.IsChecked == true);
                }
                // Reads the flag after the possible update above, so a newly ticked rib gets the
                // typed concentration.
                if (RibProperties.CoalDustConcentrationIsSet(rib) == true)
                {
                    UIControlHelpers.ReadValue(_tbRibCoalDustConcentration, CoalDustConcentrationQuantity.IdValue, false, 
                        concentration => RibProperties.SetCoalDustConcentration(rib, concentration.Value));
                }
                else
                {
                    // For a rib without coal dust the text box is cleared once all ribs are
                    // written, but the rib's stored concentration is not changed.
                    clearConcentration = true;
                }
            }
            if (clearConcentration)
            {
                _tbRibCoalDustConcentration.SetSelectedValue(null);
            }
            // No scene command is produced; the changes have already been written straight into
            // the ribs.
            return null;
		}

		public bool PanelIsVisible { get; set; }

		public bool IsResizable => false;
    }
}
