using System;
using BRASAREX.AirflowProperties;
using BRASAREX.VentSurvey;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using Xunit;

namespace BRASAREX.Tests.VentSurvey
{
    /// <summary>
    /// Surface atmosphere of the survey (BRASAREX.VentSurvey): barometer readings are reduced by the atmosphere
    /// pressure measured at the surface when they were taken and by the air column between the
    /// reading's elevation and the surface. Pressures in kgf/m2 (= density kg/m3 * height m).
    /// </summary>
    [Collection("IoC")]
    public class AtmosphereTests : IDisposable
    {
        private static readonly DateTime Morning = new DateTime(2026, 3, 2, 8, 0, 0);

        private readonly AtmosphereService _atmosphere = AtmosphereService.Default;

        public AtmosphereTests()
        {
            IoC.SkipAssemblyLoading = true;
            IoC.Measurements = MeasurementService.Default;
            IoC.Measurements.RemoveAllMeasurements();
            _atmosphere.StandardPressure = 10332;
            _atmosphere.Elevation = 200;
            _atmosphere.Density = 1.2;
        }

        public void Dispose()
        {
            IoC.Measurements.RemoveAllMeasurements();
            IoC.Measurements = null;
        }

        private static void AtmospherePressure(DateTime date, double pressure)
        {
            var measurement = new Measurement { TypeId = AtmospherePMeasurementType.IdValue, Date = date };
            measurement.SetPressure(pressure);
            IoC.Measurements.AddMeasurement(measurement);
        }

        [Fact]
        public void BarometerReadingIsReducedToStandardAtmosphereAndSurface()
        {
            AtmospherePressure(Morning, 10300);
            AtmospherePressure(Morning.AddHours(2), 10320);

            // At 9:00 the surface reads 10310, 22 below the standard 10332.
            var reading = new Measurement { TypeId = CorrectedPMeasurementType.IdValue, Date = Morning.AddHours(1) };
            reading.SetPressure(10500);
            Assert.Equal(10522, new CorrectedPMeasurementType().MeasuredValue(reading), 6);

            // 500 m below the surface (elevation -300) the air column weighs 1.2 * 500 = 600.
            Assert.Equal(9922, _atmosphere.CorrectedPressure(10500, Morning.AddHours(1), -300), 6);
        }

        [Fact]
        public void AtmospherePressureOutsideTheMeasurementsIsTheNearestAndWithoutAnyTheStandard()
        {
            Assert.Equal(10332, _atmosphere.Pressure(Morning));

            AtmospherePressure(Morning.AddHours(2), 10320);
            AtmospherePressure(Morning, 10300);

            Assert.Equal(10300, _atmosphere.Pressure(Morning.AddHours(-1)));
            Assert.Equal(10320, _atmosphere.Pressure(Morning.AddHours(5)));
            Assert.Equal(10315, _atmosphere.Pressure(Morning.AddMinutes(90)), 6);
        }
    }
}
