/*
 * A property-panel section for editing the elevation and X/Y position of the inner nodes selected
 * on ribs. Initialize takes a snapshot of those nodes from the whole scene selection and binds
 * three value boxes to it. Save later reads the boxes into one RibNodeSaveCommand covering the
 * same snapshot, so Initialize must run first. The fixed ids and bilingual names place the section
 * in a "Parameters" tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.SchemaEditor
{
    internal partial class RibInnerNodeProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Snapshot of the nodes being edited, taken in Initialize; Save targets exactly these,
        /// even if the selection changes afterwards.
        /// </summary>
        private readonly List<IRibInnerNode> _editedNodes = new List<IRibInnerNode>();
                                                            
        public RibInnerNodeProps()
        {
            InitializeComponent();
        }

        public Guid Id => new Guid("70fd16ae-ec6f-4846-ba77-41fc1328f6d4");
        public double OrderIndex => 1.0;
        public string DisplayName => IoC.LanguageIsEnglish ? "Common" : "Общие свойства";
        public Guid TabId => new Guid("043a4de6-f91b-455e-b9e6-fcecbd3d1c99");
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Parameters" : "Параметры";
        public double TabOrderIndex => 1.0;
        public FrameworkElement UI => this;
        /// <summary>
        /// Only ribs that have an inner node selected qualify; every other kind of visual object is
        /// refused.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject) => visualObject is IRib r && r.HasInnerNodeSelected;        

        /// <summary>
        /// Gathers from all selected scene objects, not only the one passed to Initialize, and
        /// keeps only the selected inner nodes of each rib.
        /// </summary>
        private IEnumerable<IRibInnerNode> SelectedRibInnerNodes =>
            IoC.Scene.SelectedObjects
                .Where(IsApplicable)
                .OfType<IRib>()
                .SelectMany(r => r.InnerNodes.Where(n => n.IsSelected));

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // Cleared before refilling, so calling Initialize again does not build up duplicate
            // nodes.
            _editedNodes.Clear();            
            _editedNodes.AddRange(SelectedRibInnerNodes);

            // With nothing selected the boxes are left as they were.
            if (!_editedNodes.Any()) return;

            var node = _editedNodes.First();
            var geolocationService = IoC.Geolocation;

            // Each box gets the full node list and a selector for one value; all three use the
            // elevation quantity's units.
            _tbElevation.Configure(ElevationQuantity.IdValue,
                _editedNodes, n => n.Elevation);

            // X and Y come from NorthEast on each node's location and elevation, the same
            // conversion the rib coordinates view model uses.
            _tbX.Configure(ElevationQuantity.IdValue, _editedNodes,
                n => geolocationService.NorthEast(n.Location, n.Elevation).X);
            _tbY.Configure(ElevationQuantity.IdValue, _editedNodes,
                n => geolocationService.NorthEast(n.Location, n.Elevation).Y);
        }

        public ISceneCommand Save()
        {
            // A hidden panel produces no command, and the caller receives null.
            if (!PanelIsVisible) return null;

            // One command covers every edited node, and each value read from a box is written into
            // its properties.
            var saveCommand = new RibNodeSaveCommand(_editedNodes.ToArray());
            for (var index = 0; index < _editedNodes.Count; ++index)
            {
                var node = _editedNodes[index];
                _tbElevation.ReadValue(ElevationQuantity.IdValue, false, elevation => saveCommand.Elevation = elevation);
                _tbX.ReadValue(ElevationQuantity.IdValue, false, x => saveCommand.X = x);
                _tbY.ReadValue(ElevationQuantity.IdValue, false, y => saveCommand.Y = y);
            }
            return saveCommand;
        }
        
        public bool PanelIsVisible { get; set; }
        
        public bool IsResizable => false;

        /// <summary>
        /// These expose the boxes' current selected values as nullable doubles and let code set
        /// them directly.
        /// </summary>
        internal double? X
        {
            get => _tbX.SelectedValue;
            set => _tbX.SetSelectedValue(value);
        }

        internal double? Y
        {
            get => _tbY.SelectedValue;
            set => _tbY.SetSelectedValue(value);
        }

        internal double? Z
        {
            get => _tbElevation.SelectedValue;
            set => _tbElevation.SetSelectedValue(value);
        }
    }
}
