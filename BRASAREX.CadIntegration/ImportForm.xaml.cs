/*
 * Hosts the import options dialog. It restores its saved size and binds an ImportFormVM built from
 * the given provider as its DataContext. It closes with a true dialog result once that view model
 * reports the import started, and it stores its size again while closing.
 */
using System;
using System.Windows;
using System.ComponentModel;

using BRASAREX.WelmeRen.Common;
using BRASAREX.CadIntegration.Properties;

namespace BRASAREX.CadIntegration
{
    internal partial class ImportForm : Window
    {
        public ImportForm(ICadSchemaProvider provider)
        {
            switch (provider)
            {
                case null:
                    throw new ArgumentNullException(nameof(provider));
            }

            InitializeComponent();

            ErrorHandler.TryReadSettings(() =>
            {
                Settings settings = Settings.Default;
                Width = settings.ImportOptionsFormWidth;
                Height = settings.ImportOptionsFormHeight;
            });

            ViewModel = new ImportFormVM(provider);

            // Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog
            // return true.
            ViewModel.SchemaImportStarted += (o, e) => DialogResult = true;
        }

        public ImportFormVM ViewModel
        {
            // Returns null when the DataContext holds anything other than an ImportFormVM.
            get => DataContext as ImportFormVM;
            set => DataContext = value;
        }

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            ErrorHandler.TrySaveSettings(() =>
            {
                Settings settings = Settings.Default;
                settings.ImportOptionsFormWidth = Width;
                settings.ImportOptionsFormHeight = Height;
                settings.Save();
            });
        }
    }
}
