using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Point = System.Windows.Point;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Edits the coordinates of a node.
    /// </summary>
    public partial class PositionCoordinatesProps : BaseObjectWithRefMarks
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PositionCoordinatesProps"/> class.
        /// </summary>
        public PositionCoordinatesProps()
        {
            InitializeComponent();
            // These fixed IDs identify this panel and its tab, and must stay stable for as long as
            // they are used as lookup keys.
            Id = new Guid("d0ee9517-bae2-4101-8511-f0354187b125");
            TabId = new Guid("12b9a649-b42e-4975-bc35-acafdc3da693");
            TabOrderIndex = 8;
            UI = this;
            // Stores the inner text boxes in the base class fields.
            NodeZTextBox = NodeZTxtBox.NumericTextBox;
            NodeXTextBox = NodeXTxtBox.NumericTextBox;
            NodeYTextBox = NodeYTxtBox.NumericTextBox;
        }

        /// <summary> Returns true if this instance is applicable to the specified <see cref="IVisualObject" />. </summary>
        public override bool IsApplicable(IVisualObject visualObject)
        {
            // Applies only to nodes with item code 1001 or 1006.
            return visualObject is INode node && (node.ItemCode == Position.CodeValue || node.ItemCode == PositionCopy.CodeValue);
        }

        private void NodeZTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            // Each coordinate is committed when its box loses focus, not on every keystroke.
            Save();
        }

        private void NodeXTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void NodeYTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            Save();
        }
    }
}
