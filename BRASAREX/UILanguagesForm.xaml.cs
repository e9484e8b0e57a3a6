/*
 * A modal language picker window whose state lives in UILanguagesFormVM. The code-behind only
 * wires the view model and cancels on Escape.
 */
using System.Windows;
using System.Windows.Input;

namespace BRASAREX
{
    public partial class UILanguagesForm : Window
    {
        public UILanguagesForm()
        {
            this.InitializeComponent();
            this.ViewModel = new UILanguagesFormVM();
        }

        private UILanguagesFormVM ViewModel
        {
            // The cast yields null if DataContext is replaced with a different type.
            get => DataContext as UILanguagesFormVM;
            set => this.DataContext = value;
        }


        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.DialogResult = false;
            }
        }
    }
}
