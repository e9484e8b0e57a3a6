/*
 * Options page for how far a station's air quantity may deviate (relative in percent, or absolute
 * in air-quantity units) and for whether airflow directions are ignored. InitializeForm first has
 * the view model populate its options, then copies them into the controls. Save copies the
 * controls back and calls SaveOptions. The inaccuracy type travels between the combo box and the
 * view model as a cast between the selected index and InaccuracyTypes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Interaction logic for VentSurveyOptionsForm.xaml: how far a station's measured air quantity
    /// may differ from the calculated one.
    /// </summary>
    internal partial class VentSurveyOptionsForm : UserControl, IOptionsForm
    {
        public static readonly Guid IdValue = new Guid("ee12630d-ec8e-42a4-ba4e-243df960aaa2");

        private readonly VentSurveyOptionsFormVM _viewModel = new VentSurveyOptionsFormVM();

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Ventilation survey" : "Воздушно-депрессионная съемка";

        public double OrderIndex => 3.6;

        public FrameworkElement UI => this;

        public VentSurveyOptionsForm()
        {
            InitializeComponent();
            // Items follow the order of InaccuracyTypes, so the index is the type.
            _cbInaccuracyType.ItemsSource = new[] { VentSurveyOptionsFormText.RelativeId, VentSurveyOptionsFormText.AbsoluteId }
                .Select(id => IoC.Language.Text(id)).ToList();
            DataContext = _viewModel;
        }

        public void InitializeForm()
        {
            // Runs before any control is filled, so the controls read the freshly populated
            // view-model values.
            _viewModel.PopulateOptions();
            _cbInaccuracyType.SelectedIndex = (int)_viewModel.SelectedType;
            _tbWrongQPercent.SelectedValue = _viewModel.WrongQPercent;
            UIControlHelpers.Configure(_tbWrongQAbsolute, AirQQuantity.IdValue, _viewModel.WrongQAbsolute);
            _cbIgnoreRibsDirections.IsChecked = _viewModel.IgnoreRibsDirections;
        }

        public void Save()
        {
            // The percent is stored only when the box holds a value and passes its validation.
            // Otherwise the view model keeps its previous percent.
            if (_tbWrongQPercent.SelectedValue.HasValue && _tbWrongQPercent.SelectedValueIsValid())
                _viewModel.WrongQPercent = _tbWrongQPercent.SelectedValue.Value;
            // The absolute limit is read back in air-quantity units, the same quantity used to
            // configure the box in InitializeForm.
            UIControlHelpers.ReadValue(_tbWrongQAbsolute, AirQQuantity.IdValue, false, value => _viewModel.WrongQAbsolute = value.Value);
            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked.
            _viewModel.IgnoreRibsDirections = _cbIgnoreRibsDirections.IsChecked == true;
            // Called last so that all three values copied above are included when the options are
            // saved.
            _viewModel.SaveOptions();
        }

        private void CbInaccuracyTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the view model in step with every selection change, so Save never needs to
            // read the combo box.
            _viewModel.SelectedType = (InaccuracyTypes)_cbInaccuracyType.SelectedIndex;
        }
    }
}
