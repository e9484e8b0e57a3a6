/*
 * Tests the positioning system provider against its own ODBC database. Each test inserts devices,
 * object classes, workers and journal rows with plain parameterized statements, then reads them
 * back through DataProvider.Default. The constructor sets the connection string as an option, and
 * xUnit runs it before every test, so the test that blanks the string does not affect the others.
 * Rows are not removed, so each test uses its own device ids and filters or orders by them.
 */
using System;
using System.Data.Odbc;
using System.Linq;
using BRASAREX.MinerGeolocation.Data_Provider;
using Xunit;

namespace BRASAREX.Tests.MinerGeolocation
{
    /// <summary>
    /// The positioning system's database over ODBC: the data source PositioningSystem (database
    /// positioning, tables of BRASAREX.MinerGeolocation's schema.sql) that .ci/run sets up, named in the part's option.
    /// </summary>
    [Collection("IoC")]
    public class DataProviderTests
    {
        private const string ConnectionOption = "PositioningSystem.ConnectionString";
        private const string ConnectionString = "DSN=PositioningSystem;UID=brasarex;PWD=brasarex";
        /// <summary>
        /// Devices of this type are the ones SensorEntries lists; device 13 has another type and
        /// does not appear there.
        /// </summary>
        private const int SensorType = 2000000008;

        public DataProviderTests()
        {
            TestOptions.Default.SetOption(ConnectionOption, ConnectionString);
        }

        /// <summary>
        /// Rows as the positioning system writes them (one statement, values as parameters).
        /// </summary>
        private static void Insert(string table, string columns, params object[] values)
        {
            using (var connection = new OdbcConnection(ConnectionString))
            using (var command = new OdbcCommand(
                $"insert into {table} ({columns}) values ({string.Join(",", values.Select(v => "?"))})", connection))
            {
                foreach (var value in values)
                    command.Parameters.Add(new OdbcParameter { Value = value ?? DBNull.Value });
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void PositionsAndSensorsAreStoredAndReadBack()
        {
            Insert("objclass", "id,name", 1, "Тег");
            Insert("devices", "id,info,fk_objclas,fk_devtype", 11, " D1 ", 1, SensorType);
            Insert("devices", "id,info,fk_objclas,fk_devtype", 12, "Шлюз", null, SensorType);
            Insert("devices", "id,info,fk_objclas,fk_devtype", 13, "Считыватель", 1, 5);
            Insert("worker", "id,tabnomer,name,secondname,surrname", 21, "0042", "Иванов", "И", "П");
            var registered = new DateTime(2024, 7, 5, 14, 5, 0);
            // The date and the time of day go into separate columns and come back joined into one
            // DateTime.
            Insert("oper_devdata", "fk_devices,fk_worker,fk_objclass,mydate,mytime", 11, 21, 1, registered.Date, registered.TimeOfDay);
            // A device registered without a worker.
            Insert("oper_devdata", "fk_devices,fk_worker,fk_objclass,mydate,mytime", 12, null, null, registered.Date, registered.TimeOfDay);

            var entries = DataProvider.Default.CurrentJournalEntries().OrderBy(e => e.SensorId).ToList();

            // The sensor name is the trimmed device info followed by its object class name,
            // lowercased, in brackets. The object name is the worker's name followed by the
            // secondname and surrname values as initials with dots. Device 12 has no worker, so
            // its object name is empty.
            Assert.Equal(new[] { ("11", "D1 (тег)", "Иванов И. П.", registered), ("12", "Шлюз", "", registered) },
                entries.Select(e => (e.SensorId, e.SensorName, e.ObjectName, e.Date)));
            Assert.Equal(new[] { ("11", "D1 (тег)"), ("12", "Шлюз") },
                DataProvider.Default.SensorEntries().OrderBy(s => s.SensorId).Select(s => (s.SensorId, s.SensorName)));
        }

        [Fact]
        public void JournalForTodayReadsTheLastThreeDaysOnly()
        {
            Insert("devices", "id,info,fk_objclas,fk_devtype", 31, "D3", null, 5);
            foreach (var daysAgo in new[] { 0, 3, 4 })
                Insert("devdata", "fk_devices,fk_worker,fk_objclass,mydate,mytime", 31, null, null, DateTime.Today.AddDays(-daysAgo), new TimeSpan(6, 0, 0));

            // Entries from today and from three days ago are returned, but not the one from four
            // days ago; device 31 has a type other than the sensor type and still shows in the
            // journal.
            var dates = DataProvider.Default.JournalEntriesForToday().Where(e => e.SensorId == "31").Select(e => e.Date);

            Assert.Equal(new[] { DateTime.Today.AddDays(-3), DateTime.Today }, dates.Select(d => d.Date).OrderBy(d => d));
        }

        [Fact]
        public void NoConnectionStringIsRefused()
        {
            TestOptions.Default.SetOption(ConnectionOption, "");

            // With an empty connection string, both journal reads throw ArgumentException, while
            // the sensor list comes back empty instead.
            Assert.Throws<ArgumentException>(() => DataProvider.Default.CurrentJournalEntries());
            Assert.Throws<ArgumentException>(() => DataProvider.Default.JournalEntriesForToday());
            Assert.Empty(DataProvider.Default.SensorEntries());
        }
    }
}
