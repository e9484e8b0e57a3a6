/*
 * Properties-panel section for rib end nodes that shows every registered end-node indicator as a
 * checkbox, grouped by group name. Initialize takes a snapshot of the selected end nodes and
 * builds one IndicatorVM per indicator. A checkbox is checked or unchecked when all snapshotted
 * nodes agree, and null (indeterminate) when they differ. Save writes only the determinate values
 * back to every snapshotted node. IndicatorVM is also used by RibInnerNodeIndicatorsProps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Interaction logic for RibEndNodeIndicatorProps.xaml
    /// </summary>
    partial class RibEndNodeIndicatorProps : IVisualObjectPropertiesSection
    {
        public Guid Id { get { return new Guid("22ea3efe-9638-4e60-bf3e-88cd96f01a8c"); } }
        public double OrderIndex { get { return 1; } }
        public string DisplayName { get { return IoC.Language.Text(CommonUITextModule.DisplayedIndicatorsId); } }
        /// <summary>
        /// Same TabId value that RibInnerNodeIndicatorsProps returns.
        /// </summary>
        public Guid TabId { get { return new Guid("44cf67bf-59f0-47b2-a1ca-9f624ce81457"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.IndicatorsId); } }
        public double TabOrderIndex { get { return 10; } }
        public System.Windows.FrameworkElement UI { get { return this; } }

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRibEndNode;
        }

        /// <summary>
        /// Nodes captured at Initialize time. Save edits these, not whatever is selected when Save
        /// runs.
        /// </summary>
        private readonly List<IRibEndNode> _editedNodes = new List<IRibEndNode>();

        public RibEndNodeIndicatorProps()
        {
            InitializeComponent();
        }

        private IEnumerable<IRibEndNode> SelectedNodes
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibEndNode>(); }
        }

       public void RegisterEventHandlers() { }

        public void Initialize(IVisualObject visualObject)
        {
            // Clearing first keeps repeated Initialize calls from accumulating nodes. With no
            // selected end nodes, the method returns early and leaves the previous ItemsSource in
            // place.
            _editedNodes.Clear();
            _editedNodes.AddRange(SelectedNodes);
            if (!_editedNodes.Any())
                return;
            var firstNode = _editedNodes.First();
            var cvs = new System.Windows.Data.CollectionViewSource();
            var indicatorsVMs = new List<IndicatorVM>();
            cvs.Source = indicatorsVMs;
            // Sorting by GroupIndex, then OrderIndex, fixes the order of the groups and of the
            // items inside each group.
            foreach (var nodeIndicator in
                IoC.Default.GetAll<IRibEndNodeIndicator>().OrderBy(i => i.GroupIndex).ThenBy(i => i.OrderIndex))
            {
                var vm = new IndicatorVM(nodeIndicator);
                // Example: three nodes, two with the indicator and one without, give null. If all
                // three lack it, the value is false.
                if (_editedNodes.All(r => r.HasIndicator(nodeIndicator.Id) == firstNode.HasIndicator(nodeIndicator.Id)))
                    vm.IsChecked = firstNode.HasIndicator(nodeIndicator.Id);
                else
                    vm.IsChecked = null;
                indicatorsVMs.Add(vm);
            }
            // Groups the view by the IndicatorVM.GroupName property. The string must match that
            // property name.
            cvs.View.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription
            {
                PropertyName = "GroupName",
            });
            _icIndicators.ItemsSource = cvs.View;
        }

        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedNodes.Count; i++)
            {
                var node = _editedNodes[i];
                // Indicators left indeterminate are skipped, so each node keeps its own value for
                // them. Example: a null row that the user never touched leaves a mix of true and
                // false unchanged.
                var indicators = _icIndicators.Items.Cast<IndicatorVM>().Where(indicatorVM => indicatorVM.IsChecked != null).ToList();
                indicators.ForEach(indicatorVM => node.SetHasIndicator(indicatorVM.Indicator.Id, indicatorVM.IsChecked.Value));
            }
            // Changes are applied directly to the nodes, and no scene command is returned.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable { get { return false; } }
    }

    /// <summary>
    /// Wraps one indicator for binding. Display and group names come from the indicator, and the
    /// checkbox state is held here.
    /// </summary>
    class IndicatorVM : ViewModelBase
    {
        public readonly IObjectIndicator Indicator;
        public IndicatorVM(IObjectIndicator indicator)
        {
            if (indicator == null)
                throw new ArgumentNullException("indicator");
            Indicator = indicator;
        }

        public string DisplayName
        {
            get { return Indicator.DisplayName; }
        }

        public string GroupName
        {
            get { return Indicator.GroupName; }
        }

        /// <summary>
        /// Null means the edited nodes disagree (indeterminate).
        /// </summary>
        private bool? _isChecked;

        public bool? IsChecked
        {
            get { return _isChecked; }

            set
            {
                _isChecked = value;
                // Raising the notification lets a bound checkbox follow values set from code.
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
