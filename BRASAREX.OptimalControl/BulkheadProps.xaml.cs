/*
 * Provides an Optimal Control section of the properties panel for rib items that AirControlTask
 * accepts as bulkheads for control. Initialize collects every applicable selected object and shows
 * their shared under-control flag, or an indeterminate checkbox when they differ, along with their
 * minimum flow. Save writes the flag and the minimum flow back to each collected item and returns
 * null instead of a scene command. The minimum-flow fields are shown only while the checkbox is
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CSharpWarnings::CS1591

namespace BRASAREX.OptimalControl
{
    internal partial class BulkheadProps : IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Filled by Initialize and written by Save, so Save acts on the selection as it was at
        /// Initialize time.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

        public BulkheadProps()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new Guid is built on each call, but from the same constant string, so the value never
        /// changes.
        /// </summary>
        public Guid Id { get { return new Guid("9969FA37-83D8-440D-939F-52F25B465A02"); } }
        public double OrderIndex { get { return 1.4; } }
        public string DisplayName { get { return "Оптимальное управление".English("Optimal Control", IoC.LanguageIsEnglish); } }
        public Guid TabId { get { return new Guid("625D4B52-9CAD-457A-8D07-2078C2BA4645"); } }
        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 3; } }
        public FrameworkElement UI { get { return this; } }

        /// <summary>
        /// Null and any object that is not an IRibItem give false, as does any item that
        /// BulkheadCanBeUsedForControl rejects.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var bulkheadItem = visualObject as IRibItem;
            return bulkheadItem != null && AirControlTask.BulkheadCanBeUsedForControl(bulkheadItem);
        }

        /// <summary>
        /// Filters the whole scene selection, not only the object passed to Initialize.
        /// </summary>
        private IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>(); }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The list is rebuilt from the current selection; if nothing applies, the method returns
        /// and leaves the controls as they were.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);
            if (!_editedRibItems.Any())
                return;

            var firstBulkhead = _editedRibItems.First();

            // For example, three items all under control give a checked box, while one differing
            // item makes it null, the indeterminate state.
            if (_editedRibItems.All(b => b.IsUnderControl() == firstBulkhead.IsUnderControl()))
            {
                _cbUsedForControl.IsChecked = firstBulkhead.IsUnderControl();
            }
            else
            {
                _cbUsedForControl.IsChecked = null;
            }
            // Called directly so the visibility of the minimum-flow fields matches the value just
            // set, including null.
            CbUsedForControlChecked(this, null);

            // Configure receives all edited items and a selector for each item's minimum flow.
            _tbMinQ.Configure(AirQQuantity.IdValue, _editedRibItems, i => i.BulkheadMinQ(), 0.01);
        }

        /// <summary>
        /// An indeterminate checkbox leaves each item's flag untouched, and the minimum flow is
        /// applied to each item only through the ReadValue callback.
        /// </summary>
        public ISceneCommand Save()
        {
            for (var i = 0; i < _editedRibItems.Count; i++)
            {
                var bulkhead = _editedRibItems[i];

                if (_cbUsedForControl.IsChecked != null) bulkhead.SetIsUnderControl(_cbUsedForControl.IsChecked == true);

                _tbMinQ.ReadValue(AirQQuantity.IdValue, false, q => bulkhead.SetBulkheadMinQ(q.Value));
            }

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable { get { return false; } }

        private void CbUsedForControlChecked(object sender, RoutedEventArgs e)
        {
            // Both unchecked and indeterminate hide the minimum-flow label and field.
            var newVisibility = _cbUsedForControl.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            _tbMinQ.Visibility = newVisibility;
            _tMinQ.Visibility = newVisibility;
        }
    }
}
