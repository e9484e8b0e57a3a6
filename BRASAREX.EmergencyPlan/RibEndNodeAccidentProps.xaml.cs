/*
 * Edits the accident explosion pressure of selected rib end nodes. Initialize collects every
 * selected IRibEndNode and configures one pressure box from the nodes' current values. Save reads
 * that box back and applies it to each collected node, but only while the panel is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal partial class RibEndNodeAccidentProps : IVisualObjectPropertiesSection
    {
        public RibEndNodeAccidentProps()
        {
            InitializeComponent();
        }

        public void RegisterEventHandlers()
        { }

        public Guid Id => new Guid( "96dacaab-39eb-4a11-abf6-6af2fc0cab50" );

        public double OrderIndex => 3.0;

        public string DisplayName => IoC.LanguageIsEnglish ? "Accidents" : "Аварии";

        public Guid TabId => new Guid( "FDC78B71-4DFF-4EFE-8E62-9A0B38C93E7F" );

        public string TabDisplayName => IoC.LanguageIsEnglish ? "Parameters" : "Параметры";

        public double TabOrderIndex => 3.0;

        public System.Windows.FrameworkElement UI => this;

        /// <summary>
        /// Unlike the rib sections, there is no inner-node check: any rib end node applies.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject) => visualObject is IRibEndNode;

        private IEnumerable<IRibEndNode> SelectedRibEndNodes => IoC.Scene.SelectedObjects.Where( IsApplicable ).OfType<IRibEndNode>();

        private readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();

        /// <summary>
        /// A null argument throws, although the argument is otherwise unused; the edited nodes come
        /// from the scene selection.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if( visualObject == null )
            {
                throw new ArgumentNullException(nameof(visualObject));
            }
            _editedNodes.Clear();
            _editedNodes.AddRange( SelectedRibEndNodes );
            if( !_editedNodes.Any() )
            {
                return;
            }
            // Passes every edited node, together with a getter that casts each one back to
            // IRibEndNode to read its pressure, so the box is built from all selected nodes.
            _tbExplosionPressure.Configure( ExplosionPressureQuantity.IdValue, _editedNodes.Cast<IVisualObject>(), node => RibEndNodeProperties.AccidentExplosionPressure( (IRibEndNode)node ),
                                           0.01 );
        }

        public ISceneCommand Save()
        {
            // A hidden panel writes nothing, so values the user could not see are left unchanged.
            if( !PanelIsVisible )
            {
                return null;
            }
            for( int nodeIndex = 0; nodeIndex < _editedNodes.Count; nodeIndex++ )
            {
                IRibEndNode node = _editedNodes[nodeIndex];
                // ReadValue is called once per node. Because node is declared inside the loop
                // body, each callback sets the pressure on its own node and not on the last one.
                _tbExplosionPressure.ReadValue( ExplosionPressureQuantity.IdValue, false, pressure => RibEndNodeProperties.SetAccidentExplosionPressure( node, pressure.Value ) );
            }

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
    }
}
