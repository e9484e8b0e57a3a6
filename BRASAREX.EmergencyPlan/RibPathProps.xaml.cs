using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Контрол проходимости выработок (поиск путей движения).
    /// </summary>
    internal partial class RibPathProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// The airways captured by Initialize. Save writes to these, not to whatever is selected
        /// when Save runs.
        /// </summary>
        readonly List<IRib> _editedRibs = new List<IRib>();

        public RibPathProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection Members

        public Guid Id { get { return new Guid("5c0d3a1e-8f4b-4e27-9b61-2d7a4c9e3f10"); } }
        public double OrderIndex { get { return 1.5; } }
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Route Selection" : "Поиск путей движения"; } }
        public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 1; } }
        public System.Windows.FrameworkElement UI { get { return this; } }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        private IEnumerable<IRib> SelectedRibs
        {
            // Uses the whole scene selection, so several selected airways are edited together.
            get { return IoC.Scene.SelectedObjects.OfType<IRib>(); }
        }

        public void RegisterEventHandlers()
        {

        }

        public void Initialize(IVisualObject visualObject)
        {
            _editedRibs.Clear();
            _editedRibs.AddRange(SelectedRibs);
            // With no applicable selection the list stays empty and the checkbox keeps its
            // previous state.
            if (!_editedRibs.Any()) return;
            var firstRib = _editedRibs.First();
            // A mixed selection puts the checkbox in the indeterminate state (null).
            if (_editedRibs.All(r => r.IsNotPassable() == firstRib.IsNotPassable()))
                _cbIsNotPassable.IsChecked = firstRib.IsNotPassable();
            else
                _cbIsNotPassable.IsChecked = null;
        }

        /// <summary>
        /// Applies the checkbox state to every captured airway and re-renders it, returning no
        /// undo command.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedRibs.Count; i++)
            {
                var rib = _editedRibs[i];
                // An indeterminate checkbox leaves each airway's own value unchanged.
                if (_cbIsNotPassable.IsChecked != null)
                    rib.SetIsNotPassable(_cbIsNotPassable.IsChecked == true);
                rib.Render();
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }

        #endregion

    }

}
