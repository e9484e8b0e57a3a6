/*
 * Base properties panel that shows and edits the X, Y and Z coordinates of the selected nodes
 * through three numeric boxes. Initialize builds an ObjectCoordinateViewModel from the scene
 * selection, stores it in DataContext and fills the boxes through ShowCoordinates. Save later
 * parses the boxes and passes the values to the view model's UpdateCoordinate, whose setters move
 * and re-render the objects directly. The three boxes and ObjectCodeValue can only be assigned by
 * derived classes, and the boxes must be set before Initialize or Save runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class BaseObjectWithRefMarks : UserControl, IVisualObjectPropertiesSection
    {
        public Guid Id { get; protected set; }
        public double OrderIndex { get; }
        public string DisplayName { get; protected set; }
        public Guid TabId { get; protected set; }
        public string TabDisplayName { get; protected set; }
        public double TabOrderIndex { get; protected set; }
        public FrameworkElement UI { get; protected set; }
        public bool PanelIsVisible { get; set; }
        public bool IsResizable { get; protected set; }

        /// <summary>
        /// Matches the text of DataContext.ToString() against the full names of the two coordinate
        /// view models. Every branch yields DataContext as a ViewModelBase, so a null DataContext,
        /// or one that is not a ViewModelBase, gives null.
        /// </summary>
        public ViewModelBase ViewModel
        {
            get
            {
                switch (DataContext?.ToString())
                {
                    case "BRASAREX.WelmeRen.Common.ObjectCoordinateViewModel":
                        return DataContext as ObjectCoordinateViewModel;
                    case "BRASAREX.WelmeRen.Common.RefMarksViewModel":
                        return DataContext as RefMarksViewModel;
                    default:
                        return DataContext as ViewModelBase;
                }
            }
           set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Calls ToString on ViewModel, so it throws when ViewModel is null; Save tests for null
        /// before reading it. The match ignores case.
        /// </summary>
        public bool IsSuitableModel => ViewModel.ToString().Equals("BRASAREX.WelmeRen.Common.ObjectCoordinateViewModel", StringComparison.InvariantCultureIgnoreCase) ||
                                       ViewModel.ToString().Equals("BRASAREX.WelmeRen.Common.RefMarksViewModel", StringComparison.InvariantCultureIgnoreCase);

        public NumericTextBox NodeZTextBox { get; protected set; }
        public NumericTextBox NodeXTextBox { get; protected set; }
        public NumericTextBox NodeYTextBox { get; protected set; }

        public int ObjectCodeValue { get; protected set; }

        protected BaseObjectWithRefMarks()
        {
            DisplayName = IoC.LanguageIsEnglish ? "Physical Coordinates" : "Физические координаты";
            TabDisplayName = IoC.LanguageIsEnglish ? "Coordinates" : "Координаты";
            OrderIndex = 0.5;
            IsResizable = false;
        }

        /// <summary>
        /// True only for an INode whose ItemCode equals ObjectCodeValue; ObjectCodeValue starts at
        /// 0 until a derived class sets it.
        /// </summary>
        public virtual bool IsApplicable(IVisualObject visualObject)
        {
            INode node = visualObject as INode;
            return node != null && node.ItemCode == ObjectCodeValue;
        }

        public virtual void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// Ignores visualObject and builds the view model from all selected nodes, and the boxes
        /// show its coordinates, which Save reads back. With no node selected, ViewModel keeps
        /// its previous value.
        /// </summary>
        public virtual void Initialize(IVisualObject visualObject)
        {
            var nodes = IoC.Scene.SelectedObjects.OfType<INode>().ToArray();

            if (nodes.Length != 0)
            {
                // The view model edits all selected nodes but displays the coordinates of the last
                // one in selection order.
                var viewModel = new ObjectCoordinateViewModel(nodes.ToArray());
                ViewModel = viewModel;
                ShowCoordinates(viewModel.StartNodeX, viewModel.StartNodeY, viewModel.StartNodeZ, viewModel.CoordinatesUnit, viewModel.CoordinatesDigitsAfterComma);
            }
        }

        /// <summary>
        /// The boxes show the coordinates that Save reads back. With its unit shown the text is no
        /// number, so Save reads the exact value.
        /// </summary>
        protected void ShowCoordinates(double x, double y, double z, string unit, int digitsAfterComma)
        {
            foreach (var (box, value) in new[] { (NodeXTextBox, x), (NodeYTextBox, y), (NodeZTextBox, z) })
            {
                box.Unit = unit;
                box.DigitsAfterComma = digitsAfterComma;
                box.SetSelectedValue(value);
            }
        }

        /// <summary>
        /// Flattens the RefMarks of every node in node order and keeps only marks whose IsSelected
        /// is true; the final Select drops the paired node.
        /// </summary>
        INodeRefMark[] GetSelectedRefMarksFromAllNodes(IEnumerable<INode> nodes)
            => nodes.SelectMany(node => node.RefMarks, // -> RefMark
                    (node, nodeRefMark) => new
                    {
                        node,
                        nodeRefMark
                    })
                .Where(a => a.nodeRefMark.IsSelected) // only nodeRefMarks with IsSelected == true
                .Select(a => a.nodeRefMark).ToArray();

        /// <summary>
        /// Empty text gives 0. Text that parses neither as an invariant-culture nor as a current-culture
        /// number falls back to SelectedValue, and a null SelectedValue gives 0.
        /// </summary>
        private double GetValueFromCoordinateTextBox(NumericTextBox box)
        {
            double value = 0;

            if (string.IsNullOrEmpty(box.Text))
                return value;

            // Invariant culture is tried first, so "1.5" always reads as 1.5. Under a culture with
            // a comma decimal separator, "1,5" fails that parse because Float allows no group
            // separators, and the current-culture parse then reads it as 1.5.
            if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) &&
                !double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                value = Convert.ToDouble(box.SelectedValue);

            return value;
        }

        public virtual ISceneCommand Save()
        {
            // Every path returns null, so Save takes effect only through the view model setters
            // moving the objects. A hidden panel or an unrecognised view model does nothing.
            if (!PanelIsVisible || ViewModel == null || !IsSuitableModel)
                return null;
            try
            {
                switch (ViewModel)
                {
                    // While the navigator reports the left mouse button held, neither case matches
                    // and nothing is written. Both view models receive X, Y and Z in display
                    // units.
                    case ObjectCoordinateViewModel node when !IoC.Navigator.IsLeftButtonDown:
                        node.UpdateCoordinate(GetCoordinates());
                        break;
                    case RefMarksViewModel refMarks when !IoC.Navigator.IsLeftButtonDown:
                        refMarks.UpdateCoordinate(GetCoordinates());
                        break;
                }
            }
            catch (FormatException)
            {
                // All three boxes are read before UpdateCoordinate is called, so a FormatException
                // while reading them leaves every coordinate unchanged.
                return null;
            }
            return null;
        }

        private (double, double, double) GetCoordinates()
        {
            double x = GetValueFromCoordinateTextBox(NodeXTextBox);
            double y = GetValueFromCoordinateTextBox(NodeYTextBox);
            double z = GetValueFromCoordinateTextBox(NodeZTextBox);
            return (x, y, z);
        }
    }
}
