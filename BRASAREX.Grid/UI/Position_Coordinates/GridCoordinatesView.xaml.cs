/*
 * Code-behind for a properties section that edits a node's X, Y and Z coordinates. The constructor
 * sets the section's id, tab id and tab order, makes the control its own UI, and exposes the inner
 * numeric boxes. Each box's focus-loss handler calls Save.
 */
namespace BRASAREX.Grid.UI.Position_Coordinates
{
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;

public partial class GridCoordinatesView : IVisualObjectPropertiesSection
{
    public GridCoordinatesView()
    {
        this.InitializeComponent();
        this.Id = new Guid("81a62dd7-4eb7-4f4f-bbc3-3251653d4b7a");
        this.TabId = new Guid("12b9a649-b42e-4975-bc35-acafdc3da693");
        this.TabOrderIndex = 10;
        // The section serves as its own visual content.
        this.UI = this;
        this.NodeXTextBox = NodeXTxtBox.NumericTextBox;
        this.NodeYTextBox = NodeYTxtBox.NumericTextBox;
        this.NodeZTextBox = NodeZTxtBox.NumericTextBox;
        this.ObjectCodeValue = VisualGrid.CodeValue;
    }

    /// <summary>
    /// Each of the three handlers only calls Save, so edits are acted on when a box loses focus.
    /// </summary>
    private void NodeZTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
    {
        this.Save();
    }

    private void NodeXTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
    {
        this.Save();
    }

    private void NodeYTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
    {
        this.Save();
    }
}
}
