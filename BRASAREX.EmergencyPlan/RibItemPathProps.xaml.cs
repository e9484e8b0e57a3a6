/*
 * Edits the not-passable flag of every selected rib item whose template enables
 * IsNotPassableProperty. Initialize takes a snapshot of the current scene selection into
 * _editedBulkheads and sets a three-state checkbox from it. Save later applies the checkbox to
 * that same snapshot and re-renders each rib.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Контрол свойств перемычек.
    /// </summary>
    internal partial class RibItemPathProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// This snapshot is filled by Initialize and read by Save, so Save acts only on the items
        /// captured by the latest Initialize.
        /// </summary>
        readonly List<IRibItem> _editedBulkheads = new List<IRibItem>();

        public RibItemPathProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection Members

        public Guid Id { get { return new Guid("1568dd00-214e-4d05-8984-77ebf7259eb8"); } }
        public double OrderIndex { get { return 1.5; } }
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "Route Selection" : "Поиск путей движения"; } }
        public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 1; } }
        public System.Windows.FrameworkElement UI { get { return this; } }

        public static bool IsApplicableFor(IVisualObject visualObject)
        {
            return visualObject is IRibItem &&
                ((IRibItem)visualObject).Template.HasPropertyEnabled(RibItemTemplateBase.IsNotPassableProperty);
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return IsApplicableFor(visualObject);
        }
        
        private IEnumerable<IRibItem> SelectedSeals
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
        }

        public void RegisterEventHandlers()
        {

        }

        /// <summary>
        /// Ignores its argument and uses the whole filtered selection instead. If every item has
        /// the same flag, the checkbox shows that flag; a mix, such as one passable item and one
        /// not, sets it to null, the indeterminate state. With no applicable items the method
        /// returns early and leaves the checkbox unchanged.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedBulkheads.Clear();
            _editedBulkheads.AddRange(SelectedSeals);
            if (!_editedBulkheads.Any()) return;
            var firstBulkhead = _editedBulkheads.First();
            if (_editedBulkheads.All(r => r.IsNotPassable() == firstBulkhead.IsNotPassable()))
                _cbIsNotPassable.IsChecked = firstBulkhead.IsNotPassable();
            else
                _cbIsNotPassable.IsChecked = null;
        }

        /// <summary>
        /// A null checkbox leaves each item's flag unchanged, but every rib is still re-rendered.
        /// Returns null, so no scene command is produced for the change.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedBulkheads.Count; i++)
            {
                var bulkhead = _editedBulkheads[i];
                if (_cbIsNotPassable.IsChecked != null)
                    bulkhead.SetIsNotPassable(_cbIsNotPassable.IsChecked == true);
                bulkhead.Rib.Render();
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
