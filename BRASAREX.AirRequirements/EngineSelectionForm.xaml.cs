/*
 * Window that lets the user choose a standard engine. Its view model serves as the DataContext,
 * and the window closes itself when the view model reports a selection; the caller then reads
 * SelectedEngine.
 */
using System.Windows;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Interaction logic for EngineSelectionForm.xaml
    /// </summary>
    internal partial class EngineSelectionForm : Window
    {
        public EngineSelectionForm()
        {
            InitializeComponent();
            ViewModel = new EngineSelectionFormVM();
            ViewModel.EngineSelected += (o, e) => Close();
        }

        private EngineSelectionFormVM ViewModel
        {
            get { return DataContext as EngineSelectionFormVM; }
            set { DataContext = value; }
        }

        public StandardEngine SelectedEngine
        {
            // Null when the DataContext is not this view model.
            get { return ViewModel?.SelectedEngine; }
        }
    }
}
