/*
 * Shows four read-only accident values computed for one selected rib: methane, carbon monoxide and
 * hydrogen concentration, and the air overturning pressure difference. Initialize rebuilds the
 * list of edited ribs from the scene selection, then DisplayCalculatedParameters fills the four
 * boxes from RibProperties for a single rib or clears them for several. Save writes nothing back.
 * The section uses the same TabId value as RibAccidentGeneralProps (Guid comparison ignores letter
 * case), with OrderIndex 1.8 against that section's 1.0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal partial class RibAccidentCalculationsProps : IVisualObjectPropertiesSection
    {
        public RibAccidentCalculationsProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid( "3e8b4e20-f20a-492a-a4ee-08573c4d0a85" );

        public double OrderIndex => 1.8;

        public string DisplayName => IoC.LanguageIsEnglish ? "Accident Calculations" : "Аварийные расчеты";

        public Guid TabId => new Guid( "EEF6070E-C2EC-4950-9FBA-49C88908517F" );

        public string TabDisplayName => IoC.LanguageIsEnglish ? "Accidents" : "Аварии";

        public double TabOrderIndex => 4.0;

        public System.Windows.FrameworkElement UI => this;

        /// <summary>
        /// Accepts only ribs that have no inner node selected, so a rib whose inner node is being
        /// edited gets no accident section.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            IRib rib = visualObject as IRib;
            if( rib == null )
            {
                return false;
            }
            return !rib.HasInnerNodeSelected;
        }

        /// <summary>
        /// Runs every selected object through IsApplicable and then casts, so the list holds
        /// exactly the objects this section accepts.
        /// </summary>
        private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.Where( IsApplicable ).OfType<IRib>();

        private readonly List<IRib> _editedRibs = new List<IRib>();

        public void RegisterEventHandlers()
        { }

        /// <summary>
        /// The argument is ignored; the whole current selection is used. With nothing applicable,
        /// the method returns and the boxes keep whatever they showed before.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedRibs.Clear();
            _editedRibs.AddRange( SelectedRibs );
            if( !_editedRibs.Any() )
            {
                return;
            }
            DisplayCalculatedParameters();
        }

        private void DisplayCalculatedParameters()
        {
            // With two or more ribs, no single computed value applies, so all four boxes are set
            // to null and nothing is computed.
            if( _editedRibs.Count > 1 )
            {
                _tbMethaneConcentration.SetSelectedValue( null );
                _tbCarbonMonoxideConcentration.SetSelectedValue( null );
                _tbHydrogenConcentration.SetSelectedValue( null );
                _tbAirOverturningDeltaP.SetSelectedValue( null );
                return;
            }
            // Exactly one rib is left here. Each box receives its quantity id and the value
            // computed for that rib.
            IRib rib = _editedRibs.First();
            _tbMethaneConcentration.Configure( MethaneConcentrationQuantity.IdValue, BRASAREX.AirflowProperties.RibProperties.MethaneConcentration( rib ) );
            _tbCarbonMonoxideConcentration.Configure( CarbonMonoxideConcentrationQuantity.IdValue, BRASAREX.AirflowProperties.RibProperties.CarbonMonoxideConcentration( rib ) );
            _tbHydrogenConcentration.Configure( HydrogenConcentrationQuantity.IdValue, BRASAREX.AirflowProperties.RibProperties.HydrogenConcentration( rib ) );
            _tbAirOverturningDeltaP.Configure( AirPressureQuantity.IdValue, BRASAREX.AirflowProperties.RibProperties.AirOverturningDeltaP( rib ) );
        }

        public ISceneCommand Save()
        {
            // The values are computed, not entered, so there is nothing to store and no scene
            // command to return.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
    }
}
