/*
 * Edits the CH4 concentration of one measurement via a single text box. Initialize saves the
 * measurement reference and populates _tbConcentration using MeasurementProps.CH4. Save converts
 * the box text back and applies it through MeasurementProps.SetCH4. Because Save writes into the
 * stored Measurement, Initialize has to run on the instance beforehand.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.VentJournal
    {
    /// <summary>
    /// Interaction logic for CH4MeasurementProps.xaml
    /// </summary>
    partial class CH4MeasurementProps : UserControl, IMeasurementPropsPanel
	    {
        /// <summary>
        /// Fixed id of this panel, not to be confused with CH4MeasurementType.IdValue checked in
        /// IsApplicable.
        /// </summary>
        public static readonly Guid IdValue = new Guid( "67157470-a360-41d9-8350-0ced7b27d091" );

        //--------------------------------

        public CH4MeasurementProps()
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
            // Compares only the type id; passing null throws, since TypeId is accessed with no
            // guard.
            return measurement.TypeId == CH4MeasurementType.IdValue;
            }

        //------------------------

        public Measurement Measurement
            {
            get;
            private set;
            }

        //------------------------

        public void Initialize( Measurement measurement )
            {
            if( measurement == null )
                throw new ArgumentNullException( "measurement" );

            Measurement = measurement;

            // Display uses the same quantity id that Save parses with, so values round-trip under
            // one quantity.
            UIControlHelpers.Configure( _tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.CH4( measurement ) );
            }

        //------------------------

        public void Save()
            {
            // The lambda hands value.Value to SetCH4 for the measurement captured by Initialize.
            UIControlHelpers.ReadValue( _tbConcentration, GasConcentrationQuantity.IdValue, false, value => { MeasurementProps.SetCH4( Measurement, value.Value ); } );
            }

            //------------------------

        public IMeasurementPropsPanel CreateNew()
			    {
			    // Returns a new panel without a measurement; Initialize is required before Save.
			    return new CH4MeasurementProps();
			    }

		    #endregion
	    }
    }
