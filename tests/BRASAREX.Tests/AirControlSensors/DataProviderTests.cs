/*
 * Checks DataProvider against a live ODBC database: each test inserts sensors, measurement
 * packages or measurements and reads them back through the provider's queries, comparing names,
 * dates and Q values. Tests pick out their rows by the ids of sensors they created or by date
 * windows around the dates they inserted.
 */
using System;
using System.Linq;
using BRASAREX.AirControlSensors;
using Xunit;

namespace BRASAREX.Tests.AirControlSensors
{
    /// <summary>
    /// The airflow monitoring database over ODBC: the database aircontrol with the tables of BRASAREX.AirControlSensors'
    /// schema.sql, reached through the data source BRASAREX that .ci/run sets up.
    /// </summary>
    public class DataProviderTests
    {
        private const string ConnectionString = "DSN=BRASAREX;Database=aircontrol;UID=brasarex;PWD=brasarex";

        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own DataProvider, but
        /// all of them work on the same database.
        /// </summary>
        private readonly DataProvider _db = new DataProvider(ConnectionString);

        [Fact]
        public void SensorsAndMeasurementsAreStoredAndReadBack()
        {
            var north = new AirControlSensor { DisplayName = "Север" };
            var south = new AirControlSensor { DisplayName = "Юг" };
            _db.InsertSensor(north);
            _db.InsertSensor(south);
            // Renaming and then calling UpdateAirControlSensor checks that the stored name is
            // replaced; south is never updated and keeps its first name.
            north.DisplayName = "Северный ствол";
            _db.UpdateAirControlSensor(north);
            var package = new MeasurementPackage { Date = new DateTime(2024, 3, 1, 8, 15, 30) };
            _db.InsertPackage(package);
            _db.InsertMeasurement(new AirControlMeasurement { SensorId = north.Id, Date = package.Date, Q = 52.75 });
            // Readings beyond the bound are stored cut to it.
            _db.InsertMeasurement(new AirControlMeasurement { SensorId = south.Id, Date = package.Date, Q = -2000000 });

            Assert.Equal("Северный ствол", _db.AirControlSensors().Single(s => s.Id == north.Id).DisplayName);
            Assert.Equal("Юг", _db.AirControlSensorById(south.Id).DisplayName);
            Assert.Equal(package.Date, _db.MeasurementPackages(package.Date.AddMinutes(-1), package.Date.AddMinutes(1)).Single().Date);
            // Sorting by Q descending fixes the order: 52.75 first, then the out-of-range
            // -2000000, expected back as -999999.99.
            Assert.Equal(new[] { (north.Id, 52.75), (south.Id, -999999.99) },
                _db.AirControlMeasurements(package.Date).OrderByDescending(m => m.Q).Select(m => (m.SensorId, m.Q)));
        }

        [Fact]
        public void PackagesAreReadWithinTheDateRangeOnly()
        {
            var start = new DateTime(2024, 4, 2, 10, 0, 0);
            foreach (var minutes in new[] { -1, 0, 30, 31 })
                _db.InsertPackage(new MeasurementPackage { Date = start.AddMinutes(minutes) });

            // Both bounds count, to the second.
            var read = _db.MeasurementPackages(start.AddMilliseconds(900), start.AddMinutes(30).AddMilliseconds(500));

            // Worked through: the window runs from start plus 0.9 s to start plus 30 min 0.5 s,
            // yet start and start plus 30 min are both returned, while the packages at minus 1 and
            // plus 31 minutes are not.
            Assert.Equal(new[] { start, start.AddMinutes(30) }, read.Select(p => p.Date).OrderBy(d => d));
        }

        [Fact]
        public void LatestReadingsOfASensorComeNewestFirstUpToTheLimit()
        {
            var sensor = new AirControlSensor();
            _db.InsertSensor(sensor);
            var first = new DateTime(2024, 5, 3, 12, 0, 0);
            for (var i = 0; i < 3; i++)
                _db.InsertMeasurement(new AirControlMeasurement { SensorId = sensor.Id, Date = first.AddMinutes(i), Q = i });

            // A limit of 2 gives the two newest readings, Q 2 then 1, and a limit of 0 gives none
            // rather than all.
            Assert.Equal(new[] { 2.0, 1.0 }, _db.AirControlMeasurements(sensor.Id, 2).Select(m => m.Q));
            Assert.Empty(_db.AirControlMeasurements(sensor.Id, 0));
        }

        [Fact]
        public void UnknownSensorGivesNothing()
        {
            var unknownId = new AirControlSensor().Id;
            var date = new DateTime(2024, 6, 4, 9, 0, 0);

            Assert.Null(_db.AirControlSensorById(unknownId));
            Assert.Null(_db.AirControlMeasurement(date, unknownId));
            Assert.Empty(_db.AirControlMeasurements(unknownId, 20));
        }
    }
}
