using System;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for VentModeSelector.xaml
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public partial class VentModeSelector : UserControl
    {
        /// <summary>
        /// The view model becomes the DataContext, so the XAML bindings to VentModes and
        /// CurrentVentModeId resolve against it.
        /// </summary>
        public VentModeSelector()
        {
            InitializeComponent();
            ViewModel = new VentModeSelectorVM();
        }

        // ReSharper disable once InconsitentNaming ConvertPropertyToExpressionBody
        private VentModeSelectorVM ViewModel
        {
            // Returns null if DataContext is later replaced with another type, and the members
            // below would then throw.
            get => DataContext as VentModeSelectorVM;
            set => DataContext = value;
        }

        public Guid CurrentVentModeId => ViewModel.CurrentVentModeId;

        public void PopulateVentModes()
        {
            ViewModel.PopulateVentModes();
        }
    }
}
