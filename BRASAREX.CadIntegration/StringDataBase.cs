/*
 * Stores the measurement units for coordinates and for rib, airflow, fan-pressure and
 * friction-factor values, starting from instances created by the field initializers. Every setter
 * ignores null, so each unit stays non-null from construction on. The setters assign the field
 * directly and raise no change notification, unlike the SetProperty-based properties of the
 * derived export classes.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
    public abstract class StringDataBase : NotifyObject
    {
        #region Свойства для юнитов

        public IPhysicalQuantityUnit CoordinatesUnit
        {
            get => _coordinatesUnit;
            set
            {
                // A null assignment is dropped without error and the previous unit is kept; the
                // same rule holds for every unit property below.
                if (value == null)
                {
                    return;
                }

                _coordinatesUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibCrossAreaUnit
        {
            get => _ribCrossAreaUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _ribCrossAreaUnit = value;
            }
        }


        public IPhysicalQuantityUnit RibLengthUnit
        {
            get => _ribLengthUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _ribLengthUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibPerimeterUnit
        {
            get => _ribPerimeterUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _ribPerimeterUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibQUnit
        {
            get => _ribQUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _ribQUnit = value;
            }
        }

        public IPhysicalQuantityUnit RibResistanceUnit
        {
            get => _ribResistanceUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _ribResistanceUnit = value;
            }
        }

        public IPhysicalQuantityUnit FanPressureUnit
        {
            get => _fanPressureUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _fanPressureUnit = value;
            }
        }

        public IPhysicalQuantityUnit KFactorUnit
        {
            get => _kFactorUnit;
            set
            {
                if (value == null)
                {
                    return;
                }

                _kFactorUnit = value;
            }
        }

        #endregion

        /// <summary>
        /// These initializers run for every new instance. Each export object, including one created
        /// on a mode change, starts with these units until they are overwritten.
        /// </summary>
        private IPhysicalQuantityUnit _ribPerimeterUnit = new RibPerimeterMeterUnit();
        private IPhysicalQuantityUnit _coordinatesUnit = new ElevationMeterUnit();
        private IPhysicalQuantityUnit _ribCrossAreaUnit = new RibCrossAreaM2Unit();
        private IPhysicalQuantityUnit _ribLengthUnit = new RibLengthMeterUnit();
        private IPhysicalQuantityUnit _ribQUnit = new AirQM3PerSecondUnit();
        private IPhysicalQuantityUnit _fanPressureUnit = new FanPressurePascalUnit();
        private IPhysicalQuantityUnit _kFactorUnit = new RibFrictionFactorKgPerM3Unit();
        private IPhysicalQuantityUnit _ribResistanceUnit = new AirResistanceNS2M8Unit();
    }
}
