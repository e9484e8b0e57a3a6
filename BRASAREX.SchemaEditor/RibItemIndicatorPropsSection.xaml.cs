/*
 * Lets the user choose which indicators are displayed on the selected rib items, as the first
 * section of the indicators tab. Initialize builds one three-state view model for each registered
 * indicator that applies to every selected item. Each model is checked or unchecked when all items
 * agree and null when they differ. Save sets, on every item in the snapshot, each indicator whose
 * state is not null, so null rows leave each item as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    // Панель настроек - индикаторы ленточного объекта
    partial class RibItemIndicatorPropsSection : IVisualObjectPropertiesSection
    {
        public RibItemIndicatorPropsSection()
        {
            InitializeComponent();
        }
        public Guid Id => new Guid("75873830-b727-41e9-9a03-0130fc3889e3");
        public double OrderIndex => 1;
        public string DisplayName => IoC.Language.Text(CommonUITextModule.DisplayedIndicatorsId);
        public Guid TabId => new Guid("44cf67bf-59f0-47b2-a1ca-9f624ce81457");
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.IndicatorsId);
        public double TabOrderIndex => 1000;            
        public bool IsApplicable(IVisualObject visualObject)
        {
            return (visualObject is IRibItem);
        }
        /// <summary>
        /// Unlike the font section, this takes rib items straight from the selection, with no
        /// expansion into inner nodes.
        /// </summary>
        public IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibItem>(); }
        }
        public FrameworkElement UI => this;
        public void RegisterEventHandlers()
        {
        }
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
        public void Initialize(IVisualObject visualObject)
        {
            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);
            if (!_editedRibItems.Any()) return;
            var firstRibItem = _editedRibItems.First();

            // Панель индикаторов
            _icIndicators.Items.Clear();
            // Indicators come from the Ninject kernel, ordered by OrderIndex; an indicator that
            // does not apply to every edited item gets no row at all.
            foreach (var ribItemIndicator in IoC.Default.GetAll<IRibItemIndicator>().OrderBy(i => i.OrderIndex))
            {
                if (_editedRibItems.All(i => ribItemIndicator.IsApplicable(i)))
                {
                    var indicatorVM = new RibItemIndicatorVM(ribItemIndicator);
                    // If two selected items disagree on an indicator, its row starts as null
                    // (indeterminate).
                    if (_editedRibItems.All(r => r.HasIndicator(ribItemIndicator.Id) == firstRibItem.HasIndicator(ribItemIndicator.Id)))
                    {
                        indicatorVM.IsChecked = firstRibItem.HasIndicator(ribItemIndicator.Id);
                    }
                    else
                    {
                        indicatorVM.IsChecked = null;
                    }
                    _icIndicators.Items.Add(indicatorVM);
                }
            }
        }
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedRibItems.Count; i++)
            {
                var editedRibItem = _editedRibItems[i];
                // Rows still null are skipped, so each item keeps its own setting for those
                // indicators.
                foreach (var indicatorVM in _icIndicators.Items.Cast<RibItemIndicatorVM>().Where(indicatorVM => indicatorVM.IsChecked.HasValue))
                {
                    editedRibItem.SetHasIndicator(indicatorVM.RibItemIndicator.Id, indicatorVM.IsChecked.Value);
                }
            }
            return null;
        }
        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;
    }

    /// <summary>
    /// View model for one indicator row. IsChecked raises PropertyChanged on every set, so a bound
    /// checkbox follows the value, null included.
    /// </summary>
    class RibItemIndicatorVM : ViewModelBase
    {
        public readonly IRibItemIndicator RibItemIndicator;
        public RibItemIndicatorVM(IRibItemIndicator indicator)
        {
            // A row cannot exist without its indicator, since DisplayName and Save both read it.
            if (indicator == null) throw new ArgumentNullException(nameof(indicator));
            RibItemIndicator = indicator;
        }
        public string DisplayName => RibItemIndicator.DisplayName;
        private bool? _isChecked;
        public bool? IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
            }
        }
    }
}
