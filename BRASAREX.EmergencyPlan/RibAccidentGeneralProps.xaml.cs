/*
 * Edits the contact-with-ore-body flag for every applicable selected rib at once through one
 * three-state checkbox. Initialize collects the ribs and shows a common value or an indeterminate
 * state. Save writes the checkbox to each collected rib unless it is still indeterminate. Save
 * must follow Initialize, because it only uses the list that Initialize filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal partial class RibAccidentGeneralProps : IVisualObjectPropertiesSection
    {
        public RibAccidentGeneralProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid( "F985B494-ABBB-464E-A4B9-9883184233B3" );

        public double OrderIndex => 1.0;

        public string DisplayName => IoC.LanguageIsEnglish ? "General properties" : "Общие свойства";

        /// <summary>
        /// This is the same Guid value as RibAccidentCalculationsProps.TabId, written in lower
        /// case.
        /// </summary>
        public Guid TabId => new Guid( "eef6070e-c2ec-4950-9fba-49c88908517f" );

        public string TabDisplayName => IoC.LanguageIsEnglish ? "Accidents" : "Аварии";

        public double TabOrderIndex => 4.0;

        public FrameworkElement UI => this;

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
        /// Like IsApplicable, this takes only the selected airways without an inner
        /// node selected, so Save writes only to them.
        /// </summary>
        private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>().Where( r => IsApplicable( r ) );

        private readonly List<IRib> _editedRibs = new List<IRib>();

        public void RegisterEventHandlers()
        { }

        /// <summary>
        /// Builds a three-state value. If all ribs agree, the box shows that value. If they differ,
        /// it shows null. For example, flags true, true, false give null.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedRibs.Clear();
            _editedRibs.AddRange( SelectedRibs );
            if( !_editedRibs.Any() )
            {
                return;
            }
            IRib firstRib = _editedRibs.First();
            if( _editedRibs.All( r => BRASAREX.AirflowProperties.RibProperties.HasContactOreBody( r ) == BRASAREX.AirflowProperties.RibProperties.HasContactOreBody( firstRib ) ) )
            {
                _cbRibHasContactOreBody.IsChecked = BRASAREX.AirflowProperties.RibProperties.HasContactOreBody( firstRib );
            } else
            {
                _cbRibHasContactOreBody.IsChecked = null;
            }
        }

        /// <summary>
        /// Writes directly through SetHasContactOreBody and returns no scene command.
        /// </summary>
        public ISceneCommand Save()
        {
            foreach( IRib rib in _editedRibs )
            {
                // A null (indeterminate) box means the user left mixed values alone, so each rib
                // keeps its own flag. Otherwise every rib gets the same value.
                if( _cbRibHasContactOreBody.IsChecked != null )
                {
                    BRASAREX.AirflowProperties.RibProperties.SetHasContactOreBody( rib, _cbRibHasContactOreBody.IsChecked == true );
                }
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
    }
}
