/*
 * Provides the hidden-cells section of a grid's property panel, which applies only to nodes whose
 * ItemCode equals VisualGrid.CodeValue. Initialize keeps the node and puts a new
 * GridHiddenCellsPropsVM in DataContext, so the XAML bindings work against that view model. Save
 * passes the edits to the view model and returns no scene command. Initialize must run before
 * Save, or Save does nothing.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Ninject;

namespace BRASAREX.Grid
{
    partial class GridHiddenCellsProps : IVisualObjectPropertiesSection
    {
        INode _node;

        public GridHiddenCellsProps()
        {
            InitializeComponent();
        }


        #region IVisualObjectPropertiesSection

        public Guid Id => new Guid("ecc795ab-d85b-4bf3-abab-6d6eb86bf8e3");
        public double OrderIndex => 2.0;

        public string DisplayName => IoC.LanguageIsEnglish ? "Hidden Cells" : "Скрытые ячейки";

        public Guid TabId => new Guid("25b0b6de-7c7f-450a-84c9-282183a07351");
        public string TabDisplayName => IoC.LanguageIsEnglish ? "Cells" : "Ячейки";

        public double TabOrderIndex => 4.0;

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

            // A visual object that is not an INode leaves _node null and does not replace the
            // existing view model.
            _node = visualObject as INode; if (_node == null) return;

            ViewModel = new GridHiddenCellsPropsVM(_node);
        }

        /// <summary>
        /// Held in DataContext rather than a field, so the XAML bindings see the same instance; the
        /// getter gives null if DataContext holds anything else.
        /// </summary>
        GridHiddenCellsPropsVM ViewModel
        {
            get => DataContext as GridHiddenCellsPropsVM;
            set => DataContext = value;
        }

        public ISceneCommand Save()
        {
            // Guards ViewModel.Save, since the view model exists only after Initialize received a
            // node.
            if (_node == null) return null;

            ViewModel.Save();

            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        #endregion
    }
}
