/*
 * Provides a property panel section with one tri-state check box that sets whether the arrow
 * follows the calculated quantity. It acts on the selected rib items whose template enables the
 * airflow-arrow property. Initialize copies the matching selection into _editedItems and shows the
 * shared value, or an indeterminate state if the values differ. Save writes the box back to that
 * same list, so Initialize has to run first, and Save returns no scene command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
    internal partial class ArrowProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Holds the selection captured by Initialize; Save acts on this list, not on whatever is
        /// selected when it runs.
        /// </summary>
        private readonly List<IRibItem> _editedItems = new List<IRibItem>();

        public ArrowProps()
        {
            InitializeComponent();
        }

        public Guid Id => Guid.Parse("c593a549-f6d7-4200-b298-d5a192ba4dd0");

        public double OrderIndex => 1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Arrow Direction" : "Направление стрелки";

        public Guid TabId => Guid.Parse("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject) => visualObject is IRibItem item && item.Template.HasPropertyEnabled(RibItemTemplateBase.IsAirflowArrowProperty);

        private IEnumerable<IRibItem> SelectedArrows
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibItem>().Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsAirflowArrowProperty)); }
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));

            // Only the argument's nullness matters here; the edited items come from the scene
            // selection, not from visualObject.
            _editedItems.Clear();
            _editedItems.AddRange(SelectedArrows);
            // With no matching items the box keeps its previous state and Save has nothing to
            // write.
            if (!_editedItems.Any()) return;
            var firstItem = _editedItems.First();
            // If every item agrees, the box shows that common value; one item true and another
            // false leaves it indeterminate (null).
            if (_editedItems.All(i => RibItemProps.DirectedAlongQ(i) == RibItemProps.DirectedAlongQ(firstItem)))
                _cbAlongQ.IsChecked = RibItemProps.DirectedAlongQ(firstItem);
            else
                _cbAlongQ.IsChecked = null;
        }

        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedItems.Count; i++)
            {
                IRibItem item = _editedItems[i];
                // An indeterminate box writes nothing, so mixed values survive a save unchanged.
                if (_cbAlongQ.IsChecked.HasValue) RibItemProps.SetDirectedAlongQ(item, _cbAlongQ.IsChecked == true);
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
    }
}
