using System.Windows.Controls;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// TextBox whose whole text is selected when it gets the focus, by keyboard or by a click.
    /// </summary>
    public class SelectableTextBox : TextBox
    {
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            SelectAll();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The first click only focuses the box, so it doesn't move the caret off the selection.
            if (!IsKeyboardFocusWithin)
            {
                Focus();
                e.Handled = true;
            }

            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
