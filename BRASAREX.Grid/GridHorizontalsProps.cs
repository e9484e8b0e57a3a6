/*
 * Edits the horizontal lines of a grid node: the azimuth, the cell width and where the text sits.
 * Initialize loads each value from GridProps into its control and sets a GridPropsVM in Horizontal
 * title mode as DataContext. Save writes back only the controls that hold a usable value, so an
 * empty or invalid entry keeps the stored value. It then lets the view model save its own part.
 * The changes go straight onto the node, and Save returns null in every path.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Ninject;

namespace BRASAREX.Grid
{
    partial class GridHorizontalsProps : IVisualObjectPropertiesSection
    {
        INode _node;

        public GridHorizontalsProps()
        {
            InitializeComponent();
        }


        #region IVisualObjectPropertiesSection

        public Guid Id => new Guid("353c1aaf-155a-45b3-8779-a7950068153f");
        public double OrderIndex => 1.0;

        public string DisplayName => IoC.LanguageIsEnglish ? "Horizontal Lines" : "Горизонтальные линии";

        public Guid TabId => new Guid("ee28847d-f675-4dcd-8a90-46acde7231b0");
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Horizontals" : "Горизонтали";

        public double TabOrderIndex => 2.0;

        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is INode node && node.ItemCode == VisualGrid.CodeValue;
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null) throw new ArgumentNullException(nameof(visualObject));

            _node = visualObject as INode; if (_node == null) return;

            _tbAzimuth.SetSelectedValue(GridProps.HorizontalAzimuth(_node));
            // The width is shown and parsed as a RibLengthQuantity value, so Save must read it
            // with the same quantity id.
            UIControlHelpers.Configure(_tbCellWidth, RibLengthQuantity.IdValue, GridProps.CellWidth(_node));
            // The combo index is cast to and from GridTextLocations, so the combo items must keep
            // the order of that enum.
            _cbTextLocation.SelectedIndex = (int)GridProps.HorizontalTextLocation(_node);

            ViewModel = new GridPropsVM(_node, GridPropsVM.TitleTypes.Horizontal);
        }

        GridPropsVM ViewModel
        {
            get => DataContext as GridPropsVM;
            set => DataContext = value;
        }

        public ISceneCommand Save()
        {
            if (_node == null) return null;

            // Parses text the user typed but never committed, so the validity check sees the
            // latest input.
            _tbAzimuth.ReadSelectedValueFromText();
            if (_tbAzimuth.SelectedValue != null && _tbAzimuth.SelectedValueIsValid()) GridProps.SetHorizontalAzimuth(_node, _tbAzimuth.SelectedValue.Value);

            // The lambda unwraps width.Value and writes it to the node through
            // GridProps.SetCellWidth.
            UIControlHelpers.ReadValue(_tbCellWidth, RibLengthQuantity.IdValue, false, width => GridProps.SetCellWidth(_node, width.Value));

            // An index of -1 means nothing is selected, and the stored location is kept.
            if (_cbTextLocation.SelectedIndex >= 0) GridProps.SetHorizontalTextLocation(_node, (GridTextLocations)_cbTextLocation.SelectedIndex);

            // Null-conditional, because DataContext holds a GridPropsVM only after Initialize got
            // a node.
            ViewModel?.Save();

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        #endregion
    }
}
