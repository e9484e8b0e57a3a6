/*
 * Edits the thickness and colour of a grid's lines. It works directly on controls, with no view
 * model. GridProps stores the thickness in pixels, but the panel shows it in millimetres.
 * Initialize converts from pixels to millimetres, and Save converts back before writing. Save
 * writes each value only when the control holds a usable one. It changes the node in place and
 * returns null.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BRASAREX.Grid
{
    partial class GridLinesProps : IVisualObjectPropertiesSection
    {
        INode _node;

        public GridLinesProps()
        {
            InitializeComponent();
        }


        #region IVisualObjectPropertiesSection

        public Guid Id => new Guid("727c93b5-3200-427b-8b40-ebccc4c67256");
        public double OrderIndex => 1.0;

        public string DisplayName => IoC.LanguageIsEnglish ? "Lines" : "Линии";

        public Guid TabId => new Guid("409c242f-a256-4a23-875d-f8d742bfb552");
        /// <summary>
        /// Unlike the section name, the tab caption comes from the language text module and not
        /// from a fixed pair of strings.
        /// </summary>
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1.0;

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

            // The stored pixel thickness is converted to millimetres for display, and Save
            // converts it the other way.
            _tbThickness.SetSelectedValue(Conversions.FromPixelToMm(GridProps.LineThickness(_node)));
            _cpColor.SelectedColor = GridProps.LineColor(_node);
        }

        public ISceneCommand Save()
        {
            if (_node == null) return null;

            _tbThickness.ReadSelectedValueFromText();
            // An empty or invalid entry leaves the stored thickness as it is.
            if (_tbThickness.SelectedValue != null && _tbThickness.SelectedValueIsValid()) GridProps.SetLineThickness(_node, Conversions.FromMmToPixel(_tbThickness.SelectedValue.Value));
            // Transparent counts as "no colour chosen" and is skipped, so this panel cannot set a
            // transparent line colour.
            if (_cpColor.SelectedColor != Colors.Transparent) GridProps.SetLineColor(_node, _cpColor.SelectedColor);

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        #endregion
    }
}
