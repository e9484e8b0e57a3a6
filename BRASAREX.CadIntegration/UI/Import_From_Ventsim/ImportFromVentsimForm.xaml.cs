/*
 * Code-behind for the Ventsim import window. It builds the view model with the window as its
 * owner, closes the window on Escape or on the import click, and keeps non-digit text out of the
 * stage input.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.CadIntegration.UI.Import_From_Ventsim
{
    /// <summary>
    /// Interaction logic for ImportFromVentsimForm.xaml
    /// </summary>
    public partial class ImportFromVentsimForm 
    {
        public ImportFromVentsimForm()
        {
            this.InitializeComponent();
            // The view model gets this window as the owner for the units dialog it opens.
            var vm = new ImportFromVentsimVM( this );
            this.DataContext =  vm;
        }

        private void WindowKeyDown(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;

                Close();
            }
        }

        private void Import(Object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void StagesOnPreviewTextInput([NotNull] Object sender, [NotNull] TextCompositionEventArgs e)
        {
            if (sender == null) throw new ArgumentNullException( nameof( sender ) );
            if (e == null) throw new ArgumentNullException( nameof( e ) );
            // The typed text is kept only if it is a run of the digit string. For example, "5"
            // gives index 5 and is accepted, while "a" gives -1 and is rejected.
            e.Handled = "0123456789".IndexOf( e.Text, StringComparison.Ordinal ) < 0;
        }
    }

}
