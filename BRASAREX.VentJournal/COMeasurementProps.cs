/*
 * Edits one measurement's CO concentration in the _tbConcentration text box. Initialize records
 * the measurement and loads the box from MeasurementProps.CO. Save parses the box and passes the
 * result to MeasurementProps.SetCO for that same measurement. The stored Measurement links the two
 * calls, so Save depends on an earlier Initialize.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.VentJournal
    {
    /// <summary>
    /// Interaction logic for COMeasurementProps.xaml
    /// </summary>
    partial class COMeasurementProps : UserControl, IMeasurementPropsPanel
	    {
        /// <summary>
        /// Panel identity returned by Id. It is a separate value from COMeasurementType.IdValue.
        /// </summary>
        public static readonly Guid IdValue = new Guid( "5b141899-8655-4f90-9855-ca2148a13867" );

        //--------------------------------

        public COMeasurementProps()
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
            // Accepts only measurements whose TypeId equals the CO type id; a null argument throws
            // because TypeId is dereferenced directly.
            return measurement.TypeId == COMeasurementType.IdValue;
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

                // The gas-concentration quantity id matches the one Save reads with, keeping
                // display and parsing aligned.
                UIControlHelpers.Configure( _tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.CO( measurement ) );
            }

        //------------------------

        public void Save()
            {
            // The value is written to the Measurement recorded during Initialize, not to any
            // argument.
            UIControlHelpers.ReadValue( _tbConcentration, GasConcentrationQuantity.IdValue, false, value => { MeasurementProps.SetCO( Measurement, value.Value ); } );
            }

            //------------------------

        public IMeasurementPropsPanel CreateNew()
			    {
			    // A fresh, uninitialized panel that still needs Initialize.
			    return new COMeasurementProps();
			    }

		    #endregion
	    }
    }
