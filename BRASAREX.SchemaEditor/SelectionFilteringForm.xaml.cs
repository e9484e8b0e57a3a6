/*
 * Shows the selection filtering rules window, restoring its saved width and height at construction
 * and writing them back when it closes. A SelectionFilteringFormVM is the data context, and its
 * SelectionFiltered event closes the window. Settings reads and writes both go through
 * ErrorHandler wrappers.
 */
using System.ComponentModel;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemaEditor.Properties;

namespace BRASAREX.SchemaEditor;

/// <summary>
/// Правила фильтрации для режима выделения объектов.
/// </summary>
internal partial class SelectionFilteringForm : Window
{
    public SelectionFilteringForm()
    {
        InitializeComponent();
        // Runs after InitializeComponent, so saved sizes override the sizes set in XAML.
        ErrorHandler.TryReadSettings(() =>
        {
            var settings = Settings.Default;
            Width = settings.SelectionFilteringFormWidth;
            Height = settings.SelectionFilteringFormHeight;
        });
        var vm = new SelectionFilteringFormVM();
        DataContext = vm;
        // Closing the window ends the form once filtering has been applied.
        vm.SelectionFiltered += (o, e) =>
        {
            Close();
        };
    }

    private void WindowClosing(object sender, CancelEventArgs e)
    {
        ErrorHandler.TrySaveSettings(() =>
        {
            var settings = Settings.Default;
            settings.SelectionFilteringFormWidth = Width;
            settings.SelectionFilteringFormHeight = Height;
            // Without Save, the new size would only live in memory and be lost after exit.
            settings.Save();
        });
    }

}
