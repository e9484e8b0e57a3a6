/*
 * Properties section for inner nodes selected on ribs. It works like the end-node indicator
 * section, but without grouping: each registered inner-node indicator becomes an IndicatorVM added
 * directly to the items control, ordered by OrderIndex. Initialize gathers the selected inner
 * nodes across all selected ribs and sets a tri-state value per indicator. Save writes only the
 * determinate values back to those nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Interaction logic for RibInnerNodeIndicatorsProps.xaml
    /// </summary>
    partial class RibInnerNodeIndicatorsProps : IVisualObjectPropertiesSection
    {
        public Guid Id { get { return new Guid("0699f530-66cd-4674-8dc7-4b5ed1ace9e6"); } }
        public double OrderIndex { get { return 1; } }
        public string DisplayName { get { return IoC.Language.Text(CommonUITextModule.DisplayedIndicatorsId); } }
        public Guid TabId { get { return new Guid("44cf67bf-59f0-47b2-a1ca-9f624ce81457"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.IndicatorsId); } }
        public double TabOrderIndex { get { return 2; } }
        public System.Windows.FrameworkElement UI { get { return this; } }

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Non-rib objects, and ribs with no inner node selected, do not get this section.
            var rib = visualObject as IRib;
            if (rib == null)
                return false;
            return rib.HasInnerNodeSelected;
        }

        private readonly List<IRibInnerNode> _editedNodes = new List<IRibInnerNode>();

        public RibInnerNodeIndicatorsProps()
        {
            InitializeComponent();
        }

        private IEnumerable<IRibInnerNode> SelectedNodes
        {
            get
            {
                // Iterator that yields, in rib order then node order, each inner node with
                // IsSelected set, taken only from selected ribs whose HasInnerNodeSelected is
                // true. It is enumerated once, by AddRange in Initialize.
                var selectedRibs = IoC.Scene.SelectedObjects.OfType<IRib>().Where(r => r.HasInnerNodeSelected).ToList();
                for (int i = 0; i < selectedRibs.Count; i++)
                {
                    var rib = selectedRibs[i];
                    var innerNodes = rib.InnerNodes.ToList();
                    for (int j = 0; j < innerNodes.Count; j++)
                    {
                        var n = innerNodes[j];
                        if (n.IsSelected)
                            yield return n;
                    }
                }
            }
        }

        public void RegisterEventHandlers() { }

        public void Initialize(IVisualObject visualObject)
        {
            _editedNodes.Clear();
            _editedNodes.AddRange(SelectedNodes);
            if (!_editedNodes.Any())
                return;
            var firstNode = _editedNodes.First();
            // This section fills Items directly instead of binding ItemsSource. Without clearing,
            // a repeated Initialize would duplicate every row.
            _icIndicators.Items.Clear();
            IoC.Default.GetAll<IRibInnerNodeIndicator>().OrderBy(i => i.OrderIndex).ToList().
               ForEach(indicator =>
               {
                   var vm = new IndicatorVM(indicator);
                   // All nodes with the indicator give true, none give false, and a mix gives
                   // null.
                   if (_editedNodes.All(r => r.HasIndicator(indicator.Id) == firstNode.HasIndicator(indicator.Id)))
                       vm.IsChecked = firstNode.HasIndicator(indicator.Id);
                   else
                       vm.IsChecked = null;
                   _icIndicators.Items.Add(vm);
               });
        }

        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedNodes.Count; i++)
            {
                var node = _editedNodes[i];
                // Rows left null are skipped, so each node keeps its own value for those
                // indicators. The result is returned as no command.
                var indicators = _icIndicators.Items.Cast<IndicatorVM>().Where(indicatorVM => indicatorVM.IsChecked != null).ToList();
                indicators.ForEach(indicatorVM => node.SetHasIndicator(indicatorVM.Indicator.Id, indicatorVM.IsChecked.Value));
            }
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable { get { return false; } }
    }
}
