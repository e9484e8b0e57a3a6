/*
 * Edits one measurement's CO2 concentration through a single text box. Initialize keeps the
 * measurement and fills _tbConcentration from MeasurementProps.CO2. Save reads the box back and
 * writes it with MeasurementProps.SetCO2. Save relies on the Measurement set by Initialize, so
 * Initialize must be called first.
 */
using BRASAREX.WelmeRen.Common;

using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.VentJournal
    {
    /// <summary>
    /// Interaction logic for CO2MeasurementProps.xaml
    /// </summary>
    partial class CO2MeasurementProps : UserControl, IMeasurementPropsPanel
        {
        /// <summary>
        /// Identity of this panel kind. It is distinct from the CO2MeasurementType id that
        /// IsApplicable matches against.
        /// </summary>
        public static readonly Guid IdValue = new Guid( "5be80407-e5f3-4401-9d9f-dd14aa622ea3" );

        //--------------------------------

        public CO2MeasurementProps()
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
            // TypeId is read without a check, so a null measurement throws NullReferenceException
            // here.
            return measurement.TypeId == CO2MeasurementType.IdValue;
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

            // Uses the same quantity id as Save, so the value shown here is read back under the
            // same quantity.
            UIControlHelpers.Configure( _tbConcentration, GasConcentrationQuantity.IdValue, MeasurementProps.CO2( measurement ) );
            }

        //------------------------

        public void Save()
            {
            // The callback stores value.Value into the measurement kept by Initialize.
            UIControlHelpers.ReadValue( _tbConcentration, GasConcentrationQuantity.IdValue, false, value => { MeasurementProps.SetCO2( Measurement, value.Value ); } );
            }

            //------------------------

        public IMeasurementPropsPanel CreateNew()
            {
            // The returned panel has no measurement yet; call Initialize before Save.
            return new CO2MeasurementProps();
            }

        #endregion
        }
    }
