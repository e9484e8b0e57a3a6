/*
 * Edits the NO2 concentration of a measurement in a single text box. Initialize stores the
 * measurement and shows MeasurementProps.NO2 in _tbConcentration. Save parses the box and writes
 * the value back via MeasurementProps.SetNO2. Save uses the stored Measurement, so Initialize has
 * to precede it.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.VentJournal
    {
    /// <summary>
    /// Interaction logic for NO2MeasurementProps.xaml
    /// </summary>
    partial class NO2MeasurementProps : UserControl, IMeasurementPropsPanel
        {
        /// <summary>
        /// Panel id returned by Id, separate from NO2MeasurementType.IdValue.
        /// </summary>
        public static readonly Guid IdValue = new Guid( "426a0b39-adc9-4ae3-bfad-4069d1f95255" );

        //--------------------------------

        public NO2MeasurementProps()
            {
            InitializeComponent();
            }

        //--------------------------------

        #region IMeasurementPropsPanel

        public Guid Id
            {
            get
                {
                return IdValue;
                }
            }

        //------------------------

        public double OrderIndex
            {
            get
                {
                return 1;
                }
            }

        //------------------------

        public bool IsApplicable( Measurement measurement )
            {
            // Matches by type id alone; a null measurement throws, since TypeId is read unguarded.
            return measurement.TypeId == NO2MeasurementType.IdValue;
            }

        //------------------------

        public Measurement Measurement { get; private set; }

        //------------------------

        public void Initialize( Measurement measurement )
            {
            // The ?? throws before assignment, so a null argument leaves Measurement untouched and
            // skips configuring the box.
            Measurement = measurement ?? throw new ArgumentNullException( nameof(measurement) );

            // Uses the same quantity id that Save reads with, so the value round-trips.
            UIControlHelpers.Configure( _tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.NO2( measurement ) );
            }

        //------------------------

        public void Save()
            {
            // Writes value.Value into the measurement set by Initialize.
            UIControlHelpers.ReadValue( _tbConcentration, GasConcentrationQuantity.IdValue, false, value => { MeasurementProps.SetNO2( Measurement, value.Value ); } );
            }

            //------------------------

        public IMeasurementPropsPanel CreateNew()
            {
            // The new panel needs Initialize before Save.
            return new NO2MeasurementProps();
            }

        #endregion
        }
    }
