/*
 * Dialog that lets the user choose which heat results are saved into the model. It loads four
 * check boxes from the shared SavingResultsToModelOptions.Default instance when it is constructed
 * and writes them back only when OK is clicked, so closing it any other way leaves the options
 * unchanged.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.Heat
{
    internal partial class SavingResultsToModelParamsForm : Window
    {
        // Constructor

        public SavingResultsToModelParamsForm()
        {
            InitializeComponent();

            // Must follow InitializeComponent, since the check box fields exist only after it
            // runs.
            Initialize();
        }
        
        
        // Windows methods
        
        void Initialize()
        {
            SavingResultsToModelOptions options = SavingResultsToModelOptions.Default;

            _cbSavingNodeAirT.IsChecked = options.SavingNodeAirT;

            _cbSavingRibFrostbiteIndex.IsChecked = options.SavingRibFrostbiteIndex;

            _cbSavingRibQ.IsChecked = options.SavingRibQ;

            _cbSavingRibGasConcentration.IsChecked = options.SavingNodeGasConcentration;
        }

        void BtOkClick(object sender, RoutedEventArgs e)
        {
            SavingResultsToModelOptions options = SavingResultsToModelOptions.Default;

            // IsChecked is nullable; comparing with true maps an unset or indeterminate state to
            // false.
            options.SavingNodeAirT = _cbSavingNodeAirT.IsChecked == true;
            options.SavingRibFrostbiteIndex = _cbSavingRibFrostbiteIndex.IsChecked == true;
            options.SavingRibQ = _cbSavingRibQ.IsChecked == true;
            options.SavingNodeGasConcentration = _cbSavingRibGasConcentration.IsChecked == true;

            // Setting DialogResult closes a window shown with ShowDialog and reports true to the
            // caller.
            DialogResult = true;
        }
    }
}
