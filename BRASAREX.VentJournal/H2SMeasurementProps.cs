/*
 * Edits one measurement's H2S concentration through one text box. Initialize holds on to the
 * measurement and puts MeasurementProps.H2S into _tbConcentration. Save reads the text box under
 * the same quantity and stores the result via MeasurementProps.SetH2S. The measurement kept by
 * Initialize is what Save writes to, so the calls must happen in that order.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.VentJournal
    {
    /// <summary>
    /// Interaction logic for H2SMeasurementProps.xaml
    /// </summary>
    partial class H2SMeasurementProps : UserControl, IMeasurementPropsPanel
        {
        /// <summary>
        /// This panel's own identity, exposed by Id; it is not the H2SMeasurementType id.
        /// </summary>
        public static readonly Guid IdValue = new Guid( "10f141f4-a9cb-4c81-8a85-ae31147aa5ee" );

        //--------------------------------

        public H2SMeasurementProps()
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
            // A null measurement throws here, because TypeId is read directly; only the H2S type
            // id matches.
            return measurement.TypeId == H2SMeasurementType.IdValue;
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

            // Uses the same quantity id as Save, so the shown text parses back consistently.
            UIControlHelpers.Configure( _tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.H2S( measurement ) );
            }

        //------------------------

        public void Save()
            {
            // The result goes into the Measurement saved by Initialize through SetH2S.
            UIControlHelpers.ReadValue( _tbConcentration, GasConcentrationQuantity.IdValue, false, value => { MeasurementProps.SetH2S( Measurement, value.Value ); } );
            }

            //------------------------

        public IMeasurementPropsPanel CreateNew()
            {
            // Produces an unbound instance; Initialize must be called on it before Save.
            return new H2SMeasurementProps();
            }

        #endregion
        }
    }
