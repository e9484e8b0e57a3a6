/*
 * General properties section for rib items, editing scale, description, appearance (start) date
 * and disappearance (end) date. Initialize takes a snapshot of the selected rib items and fills
 * each editor with their shared value, or with a multi-value state where they differ. Save reads
 * the editors and applies them to every snapshotted item. Fields still in the multi-value state
 * are left unchanged, so each item keeps its own value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Interaction logic for RibItemGeneralPropsSection.xaml
    /// </summary>
    partial class RibItemGeneralPropsSection : IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Shown in the description box when items differ. In Save, text equal to this after
        /// trimming means "leave unchanged".
        /// </summary>
        public const string MultiValueStr = "...";

        public Guid Id { get { return new Guid("f8606916-b5de-4ed0-8796-be8103311135"); } }
        public double OrderIndex { get { return 10; } }
        public string DisplayName { get { return IoC.LanguageIsEnglish ? "General Properties" : "Общие свойства"; } }
        public Guid TabId { get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); } }
        public System.Windows.FrameworkElement UI { get { return this; } }

        public bool IsApplicable(IVisualObject visualObject) { return visualObject is IRibItem; }

        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

        public RibItemGeneralPropsSection()
        {
            InitializeComponent();
        }

        public IEnumerable<IRibItem> SelectedRibItems
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibItem>(); }
        }

        public string TabDisplayName { get { return IoC.Language.Text(CommonUITextModule.CommonId); } }
        public double TabOrderIndex { get { return 1; } }

        public void RegisterEventHandlers() { }

        public void Initialize(IVisualObject visualObject)
        {
            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);
            if (!_editedRibItems.Any())
                return;
            var firstRibItem = _editedRibItems.First();

            // Scales within 0.01 of the first count as equal; for example, 1.000 and 1.005 show
            // one value in screen units. Otherwise the box is emptied with null.
            if (_editedRibItems.All(i => Math.Abs(i.Scale - firstRibItem.Scale) < 0.01))
                _tbScale.SetSelectedValue(Conversions.ToScreenScale(firstRibItem.Scale));
            else
                _tbScale.SetSelectedValue(null);

            // When several items have differing descriptions, the box shows MultiValueStr.
            if (_editedRibItems.All(i => i.Description == firstRibItem.Description))
                _tbText.Text = firstRibItem.Description;
            else if (_editedRibItems.Count > 1)
                _tbText.Text = MultiValueStr;
            else
                _tbText.Text = "";

            // An empty start date is replaced by CommonUtils.GetFirstMonthDate() before comparing.
            // A single item with an empty StartDate then fails the comparison and reaches the last
            // branch, which shows that default date.
            var startDate = string.IsNullOrEmpty(firstRibItem.StartDate) ? CommonUtils.GetFirstMonthDate() : firstRibItem.StartDate;

            if (_editedRibItems.All(i => i.StartDate == startDate))
                _datetimePanelAppearance.SetDateTime(startDate, false);
            else if (_editedRibItems.Count > 1)
                _datetimePanelAppearance.SetDateTime(null, true);
            else
                _datetimePanelAppearance.SetDateTime(startDate, false);

            // End dates are compared as stored, with no default substituted.
            if (_editedRibItems.All(i => i.EndDate == firstRibItem.EndDate))
                _datetimePanelDisappearance.SetDateTime(firstRibItem.EndDate, false);
            else if (_editedRibItems.Count > 1)
                _datetimePanelDisappearance.SetDateTime(null, true);
            else
                _datetimePanelDisappearance.SetDateTime(string.Empty, false);
        }

        public ISceneCommand Save()
        {
            foreach (IRibItem item in _editedRibItems)
            {
                // The typed text is parsed before checking. The scale is written only when a value
                // is present and valid, so an empty or unparsable box leaves each item's scale
                // unchanged.
                _tbScale.ReadSelectedValueFromText();
                if (_tbScale.SelectedValue.HasValue && _tbScale.SelectedValueIsValid())
                    item.Scale = Conversions.FromScreenScale(_tbScale.SelectedValue.Value);
                // Example: the text "  abc " saves "abc", an empty box clears the description, and
                // "..." keeps each item's own description.
                if (!string.IsNullOrEmpty(_tbText.Text) && _tbText.Text.Trim() != MultiValueStr)
                    item.Description = _tbText.Text.Trim();
                else if (_tbText.Text.Trim() != MultiValueStr)
                    item.Description = "";

                // An empty appearance result falls back to the first-month date, matching how
                // Initialize shows an empty start date.
                var newStart = string.IsNullOrEmpty(_datetimePanelAppearance.ResultDateTime) ? CommonUtils.GetFirstMonthDate() : _datetimePanelAppearance.ResultDateTime;
                var startMulti = _datetimePanelAppearance.ResultIsMulti;

                var newEnd = _datetimePanelDisappearance.ResultDateTime;
                var endMulti = _datetimePanelDisappearance.ResultIsMulti;

                // A panel still in the multi state leaves that date unchanged on each item.
                if (!string.IsNullOrEmpty(newStart) && !startMulti)
                    item.StartDate = newStart;
                else if (!startMulti)
                    item.StartDate = string.Empty;
                if (!string.IsNullOrEmpty(newEnd) && !endMulti)
                    item.EndDate = newEnd;
                else if (!endMulti)
                    item.EndDate = string.Empty;
            }
            // Changes are written directly to the items, and no scene command is returned.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable { get { return false; } }
    }
}
