/*
 * A property section for legend nodes: Initialize copies the current legend selection into a
 * private list, then fills the view, title font, item font, display flag, column and scale
 * controls, showing a value only where every copied legend agrees. Save walks that same list and
 * writes back each control whose value is not a "mixed" marker. The markers are a null or empty
 * value, Transparent, or no view selected. Font sizes round-trip between pixels and millimetres,
 * and the scale between stored and screen scale. Initialize must run before Save; with an empty
 * list, Save changes nothing. Save returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Legend
{
    internal partial class LegendTitlePropertiesSection : IVisualObjectPropertiesSection
    {
        /// <summary>
        /// A snapshot of the selection taken in Initialize. Save writes to these nodes even if the
        /// scene selection changes in between.
        /// </summary>
        private readonly List<INode> _editedLegends = new List<INode>();
        /// <summary>
        /// InitializeComponent creates the named XAML controls, so it must run before anything
        /// touches _cbViewFrame, _tbTitle or the other fields.
        /// </summary>
        public LegendTitlePropertiesSection()
        {
            InitializeComponent();
            PanelIsVisible = true;
        }

        #region Implementation of IPropertiesSection

        /// <summary>
        /// A new Guid object is built on each read, but always from the same string, so value
        /// comparisons of Id stay stable.
        /// </summary>
        public Guid Id
        {
            get { return new Guid("206732c5-bb9f-4d64-bc37-c297003c1147"); }
        }

        public double OrderIndex
        {
            get { return 1.0d; }
        }

        /// <summary>
        /// The cast relies on IsApplicable accepting only INode objects.
        /// </summary>
        private IEnumerable<INode> SelectedLegends
        {
            // The query is lazy, and each enumeration re-reads IoC.Scene.SelectedObjects, which is
            // why Initialize copies it into _editedLegends once with AddRange.
            get { return IoC.Scene.SelectedObjects.Where(o => IsApplicable(o)).Cast<INode>(); }
        }

        public string DisplayName
        {
            // DisplayName and TabDisplayName return the same localized text, so the section and
            // its tab share one caption.
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public FrameworkElement UI
        {
            // The section is itself the element shown in the properties panel.
            get { return this; }
        }

        public Guid TabId
        {
            get { return new Guid("409c242f-a256-4a23-875d-f8d742bfb552"); }
        }

        public string TabDisplayName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double TabOrderIndex
        {
            get { return 1.0d; }
        }

        /// <summary>
        /// Builds the view list with "everything" (Tag null) first. A view is preselected only when
        /// every legend targets that same view. When all legends target nothing, or share a view
        /// that is not listed, index 0 is selected. When they differ, nothing is selected.
        /// </summary>
        private void DisplayTargetViewFrame()
        {
            // Clearing first stops a repeated Initialize from appending a second copy of the list.
            _cbViewFrame.Items.Clear();

            // viewFrameId stays null both when legends disagree and when all target nothing;
            // viewFrameEncountered tells those apart, and itemFound records whether a shared id
            // matched a listed view.
            Guid? viewFrameId = null;
            bool viewFrameEncountered = false;
            bool itemFound = false;

            INode firstLegend = _editedLegends.FirstOrDefault();
            if (firstLegend == null)
            {
                return;
            }

            // The Guid? equality treats two nulls as equal, so legends that all target nothing
            // also pass this test, leaving viewFrameId null.
            if (_editedLegends.All(l => LegendProperties.TargetViewFrameId(l) == LegendProperties.TargetViewFrameId(firstLegend)))
            {
                viewFrameId = LegendProperties.TargetViewFrameId(firstLegend);
            }
            // Example: legends targeting null and null pass both tests and end on index 0; legends
            // targeting views A and B pass neither, match no item, and end on index -1.
            if (_editedLegends.All(l => LegendProperties.TargetViewFrameId(l) == null))
            {
                viewFrameEncountered = true;
            }

            // A null Tag stands for "everything"; Save turns it into a null target through the as
            // Guid? cast.
            _cbViewFrame.Items.Add(new ComboBoxItem { Content = (IoC.LanguageIsEnglish ? "Everything" : "Вся схема"), Tag = null });
            // Views are listed sorted by name, so a view's index depends on its name, not on scene
            // order.
            foreach (IViewFrame viewFrame in IoC.Scene.ViewFrames.OrderBy(f => f.Name))
            {
                _cbViewFrame.Items.Add(new ComboBoxItem { Content = viewFrame.Name, Tag = viewFrame.Id });
                // A null viewFrameId never equals a view's id, so when the legends disagree no
                // item is selected here.
                if (viewFrameId == viewFrame.Id)
                {
                    _cbViewFrame.SelectedIndex = _cbViewFrame.Items.Count - 1;
                    itemFound = true;
                }
            }
            // Example: all legends target view X, which is not in the scene; viewFrameId is X,
            // itemFound is false, index 0 is chosen, and a later Save writes null as their target.
            if (viewFrameEncountered || (!itemFound && viewFrameId != null))
            {
                _cbViewFrame.SelectedIndex = 0;
            }
            else if (!itemFound)
            {
                // Index -1 leaves SelectedItem null, which Save reads as "leave each legend's view
                // unchanged".
                _cbViewFrame.SelectedIndex = -1;
            }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// When several legends are selected, each control shows a shared value only if all legends
        /// agree. It shows null, empty or Transparent when they differ, and Save reads those as
        /// "leave unchanged".
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            // Clearing before AddRange makes a second Initialize replace the list rather than
            // extend it.
            _editedLegends.Clear();
            _editedLegends.AddRange(SelectedLegends);

            // With no applicable selection, the controls keep whatever they showed before, and
            // Save then loops over an empty list.
            INode firstLegend = _editedLegends.FirstOrDefault();
            if (firstLegend == null)
            {
                return;
            }

            // DisplayTargetViewFrame reads _editedLegends, so it has to run after the list is
            // filled.
            DisplayTargetViewFrame();

            // Each block compares every legend with the first, so a single legend always passes
            // and its own value is shown.
            if (_editedLegends.All(l => LegendProperties.Title(l) == LegendProperties.Title(firstLegend)))
            {
                _tbTitle.Text = LegendProperties.Title(firstLegend);
            }
            else
            {
                // An empty title is the mixed marker; Save writes it only when exactly one legend
                // is edited.
                _tbTitle.Text = "";
            }

            if (_editedLegends.All(l => LegendProperties.TitleFontFamily(l) == LegendProperties.TitleFontFamily(firstLegend)))
            {
                _fppTitle.TextFontFamily = LegendProperties.TitleFontFamily(firstLegend);
            }
            else
            {
                // A null family is skipped by the IsNullOrEmpty test in Save.
                _fppTitle.TextFontFamily = null;
            }

            if (_editedLegends.All(l => LegendProperties.TitleFontColor(l) == LegendProperties.TitleFontColor(firstLegend)))
            {
                _fppTitle.TextColor = LegendProperties.TitleFontColor(firstLegend);
            }
            else
            {
                // Transparent is the mixed marker for colours and is skipped in Save.
                _fppTitle.TextColor = System.Windows.Media.Colors.Transparent;
            }

            // Font sizes are compared with a 0.1 px tolerance instead of exact equality. The panel
            // shows them in millimetres, and Save converts them back to pixels.
            if (_editedLegends.All(l => Math.Abs(LegendProperties.TitleFontSize(l) - LegendProperties.TitleFontSize(firstLegend)) < 0.1))
            {
                // The tolerance is measured against the first legend only, so sizes 10.0, 10.09
                // and 9.92 all pass; the panel shows 10.0 in mm, and Save writes that one size to
                // all three.
                _fppTitle.TextFontSize = Conversions.FromPixelToMm(LegendProperties.TitleFontSize(firstLegend));
            }
            else
            {
                _fppTitle.TextFontSize = null;
            }

            if (_editedLegends.All(l => LegendProperties.TitleFontIsItalic(l) == LegendProperties.TitleFontIsItalic(firstLegend)))
            {
                _fppTitle.TextIsItalic = LegendProperties.TitleFontIsItalic(firstLegend);
            }
            else
            {
                _fppTitle.TextIsItalic = null;
            }

            if (_editedLegends.All(l => LegendProperties.TitleFontIsBold(l) == LegendProperties.TitleFontIsBold(firstLegend)))
            {
                _fppTitle.TextIsBold = LegendProperties.TitleFontIsBold(firstLegend);
            }
            else
            {
                _fppTitle.TextIsBold = null;
            }

            // These item font settings are the values LegendItem reads when it builds each row's
            // caption.
            if (_editedLegends.All(l => LegendProperties.ItemFontFamily(l) == LegendProperties.ItemFontFamily(firstLegend)))
            {
                _fppItem.TextFontFamily = LegendProperties.ItemFontFamily(firstLegend);
            }
            else
            {
                _fppItem.TextFontFamily = null;
            }

            // Item sizes use the same first-legend tolerance and mm conversion as the title size.
            if (_editedLegends.All(l => Math.Abs(LegendProperties.ItemFontSize(l) - LegendProperties.ItemFontSize(firstLegend)) < 0.1))
            {
                _fppItem.TextFontSize = Conversions.FromPixelToMm(LegendProperties.ItemFontSize(firstLegend));
            }
            else
            {
                _fppItem.TextFontSize = null;
            }

            if (_editedLegends.All(l => LegendProperties.ItemFontColor(l) == LegendProperties.ItemFontColor(firstLegend)))
            {
                _fppItem.TextColor = LegendProperties.ItemFontColor(firstLegend);
            }
            else
            {
                _fppItem.TextColor = System.Windows.Media.Colors.Transparent;
            }

            if (_editedLegends.All(l => LegendProperties.ItemFontIsItalic(l) == LegendProperties.ItemFontIsItalic(firstLegend)))
            {
                _fppItem.TextIsItalic = LegendProperties.ItemFontIsItalic(firstLegend);
            }
            else
            {
                _fppItem.TextIsItalic = null;
            }

            if (_editedLegends.All(l => LegendProperties.ItemFontIsBold(l) == LegendProperties.ItemFontIsBold(firstLegend)))
            {
                _fppItem.TextIsBold = LegendProperties.ItemFontIsBold(firstLegend);
            }
            else
            {
                _fppItem.TextIsBold = null;
            }

            // A null IsChecked marks legends that disagree; Save writes the flag only when it is
            // not null.
            if (_editedLegends.All(l => LegendProperties.DisplaysRibItems(l) == LegendProperties.DisplaysRibItems(firstLegend)))
            {
                _cbDisplayRibItems.IsChecked = LegendProperties.DisplaysRibItems(firstLegend);
            }
            else
            {
                _cbDisplayRibItems.IsChecked = null;
            }
            if (_editedLegends.All(l => LegendProperties.DisplayNodes(l) == LegendProperties.DisplayNodes(firstLegend)))
            {
                _cbDisplayNodes.IsChecked = LegendProperties.DisplayNodes(firstLegend);
            }
            else
            {
                _cbDisplayNodes.IsChecked = null;
            }
            if (_editedLegends.All(l => LegendProperties.DisplayRibLayers(l) == LegendProperties.DisplayRibLayers(firstLegend)))
            {
                _cbDisplayRibLayers.IsChecked = LegendProperties.DisplayRibLayers(firstLegend);
            }
            else
            {
                _cbDisplayRibLayers.IsChecked = null;
            }

            // Column counts are compared exactly, and null shows that they differ.
            if (_editedLegends.All(l => LegendProperties.ColumnCount(l) == LegendProperties.ColumnCount(firstLegend)))
            {
                _tbColumns.SetSelectedValue(LegendProperties.ColumnCount(firstLegend));
            }
            else
            {
                _tbColumns.SetSelectedValue(null);
            }

            // Scales are compared exactly with CompareTo, so legends whose scales differ by any
            // amount count as mixed.
            if (_editedLegends.All(l => LegendProperties.ItemsScale(l).CompareTo(LegendProperties.ItemsScale(firstLegend)) == 0))
            {
                // The stored scale is shown through ToScreenScale, and Save converts back with
                // FromScreenScale.
                _tbScale.SetSelectedValue(Conversions.ToScreenScale(LegendProperties.ItemsScale(firstLegend)));
            }
            else
            {
                _tbScale.SetSelectedValue(null);
            }
            // The bounds are set after the value is loaded. They are in screen-scale units, since
            // the value goes through ToScreenScale.
            _tbScale.Minimum = 10;
            _tbScale.Maximum = 500;
        }

        public ISceneCommand Save()
        {
            // Every control is read again for each legend, but the values are the same on each
            // pass, so all edited legends get identical settings.
            for (int i = 0; i < _editedLegends.Count; i++)
            {
                INode legend = _editedLegends[i];

                // The view choice is written when one is selected. With differing views nothing
                // is selected, and the views are left as they are.
                if (_cbViewFrame.SelectedItem != null)
                {
                    // The cast to ComboBoxItem holds because DisplayTargetViewFrame adds only
                    // ComboBoxItems; as Guid? yields null for the first entry and the view id for
                    // the rest.
                    LegendProperties.SetTargetViewFrameId(legend, ((ComboBoxItem)_cbViewFrame.SelectedItem).Tag as Guid?);
                }

                // An empty title clears the title only when a single legend is being edited. With
                // several, empty means the titles differed and they are left as they are.
                if (!string.IsNullOrEmpty(_tbTitle.Text))
                {
                    // A non-empty title replaces every edited legend's title, even titles that
                    // differed before.
                    LegendProperties.SetTitle(legend, _tbTitle.Text);
                }
                else if (_editedLegends.Count == 1)
                {
                    LegendProperties.SetTitle(legend, "");
                }

                // An empty family means mixed or unset, and the legends keep their own families.
                if (!string.IsNullOrEmpty(_fppTitle.TextFontFamily))
                {
                    LegendProperties.SetTitleFontFamily(legend, _fppTitle.TextFontFamily);
                }

                if (_fppTitle.TextFontSize != null)
                {
                    // The mm value from the panel is converted back to pixels, the unit that
                    // Initialize read.
                    LegendProperties.SetTitleFontSize(legend, Conversions.FromMmToPixel((double)_fppTitle.TextFontSize));
                }

                if (_fppTitle.TextIsBold != null)
                {
                    LegendProperties.SetTitleFontIsBold(legend, (bool)_fppTitle.TextIsBold);
                }

                if (_fppTitle.TextIsItalic != null)
                {
                    LegendProperties.SetTitleFontIsItalic(legend, (bool)_fppTitle.TextIsItalic);
                }

                // Transparent marks mixed colours, so a truly transparent font colour can never be
                // saved from this page.
                if (_fppTitle.TextColor != System.Windows.Media.Colors.Transparent)
                {
                    // Only a colour other than Transparent is written, so legends with mixed
                    // colours keep their own.
                    LegendProperties.SetTitleFontColor(legend, _fppTitle.TextColor);
                }

                if (!string.IsNullOrEmpty(_fppItem.TextFontFamily))
                {
                    LegendProperties.SetItemFontFamily(legend, _fppItem.TextFontFamily);
                }

                if (_fppItem.TextFontSize != null)
                {
                    LegendProperties.SetItemFontSize(legend, Conversions.FromMmToPixel((double)_fppItem.TextFontSize));
                }

                if (_fppItem.TextIsBold != null)
                {
                    LegendProperties.SetItemFontIsBold(legend, (bool)_fppItem.TextIsBold);
                }

                if (_fppItem.TextIsItalic != null)
                {
                    LegendProperties.SetItemFontIsItalic(legend, (bool)_fppItem.TextIsItalic);
                }

                if (_fppItem.TextColor != System.Windows.Media.Colors.Transparent)
                {
                    LegendProperties.SetItemFontColor(legend, _fppItem.TextColor);
                }

                if (_cbDisplayRibItems.IsChecked != null)
                {
                    // Comparing with true turns the bool? into a bool; null has already been
                    // excluded above.
                    LegendProperties.SetDisplayRibItems(legend, _cbDisplayRibItems.IsChecked == true);
                }
                if (_cbDisplayNodes.IsChecked != null)
                {
                    LegendProperties.SetDisplayNodes(legend, _cbDisplayNodes.IsChecked == true);
                }
                if (_cbDisplayRibLayers.IsChecked != null)
                {
                    LegendProperties.SetDisplayRibLayers(legend, _cbDisplayRibLayers.IsChecked == true);
                }

                // The pending text is re-parsed on each loop pass. Values outside the valid range,
                // or left empty, are skipped.
                _tbColumns.ReadSelectedValueFromText();
                // The null check comes first, so validity is only tested for a value that was
                // parsed.
                if (_tbColumns.SelectedValue != null && _tbColumns.SelectedValueIsValid())
                {
                    // The cast truncates the value, so 2.7 columns are stored as 2.
                    LegendProperties.SetColumnCount(legend, (int)(double)_tbColumns.SelectedValue);
                }

                _tbScale.ReadSelectedValueFromText();
                if (_tbScale.SelectedValue != null && _tbScale.SelectedValueIsValid())
                {
                    // The screen-scale value is converted back to stored scale, reversing the
                    // ToScreenScale used in Initialize.
                    LegendProperties.SetItemsScale(legend, Conversions.FromScreenScale((double)_tbScale.SelectedValue));
                }
            }
            // Changes are applied straight to the nodes, and no scene command is returned.
            return null;
        }

        /// <summary>
        /// The type test runs before the cast, so the cast never sees an object that is not a node;
        /// SelectedLegends depends on this filter for its Cast.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            // Only nodes with ItemCode 1003 are edited by this section.
            return visualObject is INode && ((INode)visualObject).ItemCode == Legend.CodeValue;
        }

        /// <summary>
        /// The constructor sets this to true.
        /// </summary>
        public bool PanelIsVisible { get; set; }

        /// <summary>
        /// The section is fixed in size.
        /// </summary>
        public bool IsResizable
        {
            get { return false; }
        }

        #endregion
    }
}
