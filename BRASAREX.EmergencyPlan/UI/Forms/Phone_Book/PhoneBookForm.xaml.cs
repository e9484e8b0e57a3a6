/*
 * Restores the window's size from user settings when it opens and saves the size back when it
 * closes, with Escape closing it; the data shown comes from the PhoneBookFormVM set as
 * DataContext.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Input;
using Settings = BRASAREX.EmergencyPlan.Properties.Settings;

namespace BRASAREX.EmergencyPlan.UI.Forms.Phone_Book
{
    /// <summary>
    /// Логика взаимодействия для PhoneBookForm.xaml
    /// </summary>
    internal partial class PhoneBookForm : Window
    {
        public PhoneBookForm()
        {
            InitializeComponent();
            this.DataContext = new PhoneBookFormVM();
            // Width and height are read inside the ErrorHandler callback instead of directly, so
            // the values set in XAML stay in place unless this callback assigns new ones.
            ErrorHandler.TryReadSettings(() =>
            {
                var settings = Settings.Default;
                Width = settings.PhoneBookFormWidth;
                Height = settings.PhoneBookFormHeight;
            });
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;

            Close();
            // Marking Escape handled stops it from reaching other key handlers once the window has
            // closed.
            e.Handled = true;
        }

        private void WindowClosing(object sender, RoutedEventArgs e)
        {
            ErrorHandler.TrySaveSettings(() =>
            {
                var settings = Settings.Default;
                settings.PhoneBookFormWidth = Width;
                settings.PhoneBookFormHeight = Height;
                settings.Save();
            });

            // Set after the size has been saved, so a caller of ShowDialog receives true.
            DialogResult = true;
            Close();
        }
    }
}
