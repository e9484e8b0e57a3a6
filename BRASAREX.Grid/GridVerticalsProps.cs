/*
 * A WPF property section that edits the vertical lines of a grid node: azimuth, cell height, label
 * position and the title settings held by GridPropsVM. Initialize must run first; it stores the
 * node, fills the controls from GridProps and sets the view model as DataContext. Save later
 * writes the control values back into that same node through GridProps setters and the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Grid
{
    /// <summary>
    /// Свойства для вертикальных линий сетки
    /// </summary>
    internal partial class GridVerticalsProps : UserControl, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Set by Initialize; stays null when the object passed in is not an INode, which turns
        /// Save into a no-op.
        /// </summary>
        BRASAREX.WelmeRen.Common.INode _node = null;

        public GridVerticalsProps()
        {
            InitializeComponent();
        }

        public Guid Id
        {
            // A fixed value, so every instance reports the same section identity.
            get { return new Guid("264f281e-e305-4b41-920b-ebc95bc43fc7"); }
        }

        public double OrderIndex
        {
            get { return 1.0d; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Vertical Lines" : "Вертикальные линии"; }
        }

        public Guid TabId
        {
            get { return new Guid("85547953-0e32-4a50-803d-d9ecac90c374"); }
        }

        public string TabDisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Verticals" : "Вертикали"; }
        }

        public double TabOrderIndex
        {
            get { return 3.0d; }
        }
        public FrameworkElement UI
        {
            get { return this; }
        }

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Only a node whose ItemCode equals VisualGrid.CodeValue gets this section.
            return (visualObject is BRASAREX.WelmeRen.Common.INode node && node.ItemCode == VisualGrid.CodeValue);
        }

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            // Null is rejected, but a non-INode object is accepted and leaves the controls
            // unfilled.
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            _node = visualObject as BRASAREX.WelmeRen.Common.INode;

            if (_node == null)
                return;

            _tbAzimuth.SetSelectedValue(GridProps.VerticalAzimuth(_node));
            UIControlHelpers.Configure(_tbCellHeight, RibLengthQuantity.IdValue, GridProps.CellHeight(_node));

            // The enum value is used directly as the item index, so the combo box items must
            // follow the GridTextLocations order; Save casts the index back the same way.
            _cbTextLocation.SelectedIndex = ((int)GridProps.VerticalTextLocation(_node));

            ViewModel = new GridPropsVM(_node, GridPropsVM.TitleTypes.Vertical);
        }

        /// <summary>
        /// Kept in DataContext so the control's bindings resolve against it.
        /// </summary>
        GridPropsVM ViewModel { get { return this.DataContext as GridPropsVM; } set { this.DataContext = value; } }

        /// <summary>
        /// Записывает данные из компонетов интерфейса в узел
        /// </summary>
        public BRASAREX.WelmeRen.Common.ISceneCommand Save()
        {
            if (_node == null)
                return null;

            _tbAzimuth.ReadSelectedValueFromText();
            // Without a value that passes validation, the node keeps its previous azimuth.
            if (_tbAzimuth.SelectedValue.HasValue && _tbAzimuth.SelectedValueIsValid())
                GridProps.SetVerticalAzimuth(_node, _tbAzimuth.SelectedValue.Value);

            UIControlHelpers.ReadValue(_tbCellHeight, RibLengthQuantity.IdValue, false, height => { GridProps.SetCellHeight(_node, height.Value); });

            if (_cbTextLocation.SelectedIndex >= 0)
                GridProps.SetVerticalTextLocation(_node, ((GridTextLocations)_cbTextLocation.SelectedIndex));

            // Null-conditional because DataContext is unset when Initialize returned early.
            ViewModel?.Save();
            // Changes are applied to the node directly, so no scene command is returned.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;
    }
}
