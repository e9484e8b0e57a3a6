/*
 * Dialog window where the user picks measurement types for one object. It uses a
 * MeasurementCreatorVM as its data context. When that view model reports it has created
 * measurements, the window sets a true dialog result. After that, callers read the new
 * measurements through CreatedMeasurements.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Логика взаимодействия для MeasurementCreator.xaml
    /// </summary>
    internal partial class MeasurementCreator : Window
    {
        public MeasurementCreator(IVisualObject editedObject)
        {
            if (editedObject == null)
                throw new ArgumentNullException(nameof(editedObject));
            InitializeComponent();
            ViewModel = new MeasurementCreatorVM(editedObject);
            // Setting DialogResult closes a window shown with ShowDialog, so a successful create
            // ends the dialog.
            ViewModel.MeasurementCreated += (o, e) => { DialogResult = true; };
        }

        private MeasurementCreatorVM ViewModel
        {
            get { return DataContext as MeasurementCreatorVM; }
            set { DataContext = value; }
        }

        public IList<Measurement> CreatedMeasurements
        {
            // Null when the data context is not a MeasurementCreatorVM, and also before any create
            // has run.
            get { return ViewModel?.CreatedMeasurements; }
        }
    }
}
