/*
 * Code-behind for the note's coordinates section in the properties panel. The constructor sets the
 * section's fixed id, tab and tab position, and hands the inner numeric boxes of the three
 * composite inputs to the base class. Leaving any of the X, Y or Z fields calls `Save`.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Note.UI.Position_Coordinates
{
    public partial class NoteCoordinatesView : BaseObjectWithRefMarks
    {
        public NoteCoordinatesView()
        {
            InitializeComponent();

            Id = new Guid("7afb110d-feae-45f3-b815-8dfaea4ec11c");
            TabId = new Guid("8c4435ed-f21f-43b9-8cfa-1bc5a3b634a5");
            TabOrderIndex = 3;
            UI = this;
            // The base-class properties get the inner `NumericTextBox`, not the composite wrapper
            // control.
            NodeXTextBox = NodeXTxtBox.NumericTextBox;
            NodeYTextBox = NodeYTxtBox.NumericTextBox;
            NodeZTextBox = NodeZTxtBox.NumericTextBox;
            ObjectCodeValue = Note.CodeValue;
        }

        private void NodeXTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            // Saving on every focus loss commits an edit as soon as the user leaves the field.
            Save();
        }

        private void NodeYTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            Save();
        }

        private void NodeZTxtBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            Save();
        }
    }
}
