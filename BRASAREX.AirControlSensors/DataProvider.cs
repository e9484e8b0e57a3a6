/*
 * Reads and writes sensors, measurement packages and per-sensor discharge readings over one lazily
 * created ODBC connection. Each public query or command opens the connection and runs a
 * parameterized statement built from the entity classes' table and column constants. It closes the
 * connection in a finally block, so the connection is closed again after every call, even one that
 * throws. Dates go through ToDbDateTime so they carry whole seconds within a fixed range. A
 * process-wide instance is reachable through Default; its connection string comes from the module
 * options unless one is supplied.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace BRASAREX.AirControlSensors
{
    public class DataProvider
    {
        /// <summary>
        /// Backing field for Default; it is only created when first read.
        /// </summary>
        private static DataProvider _default;

        /// <summary>
        /// The first read creates an instance that uses the options connection string. Assigning
        /// replaces the shared instance, and assigning null makes the next read build a fresh one.
        /// </summary>
        public static DataProvider Default
        {
            get { return _default ?? (_default = new DataProvider()); }
            set { _default = value; }
        }

        /// <summary>
        /// Null means no connection string has been chosen yet; Connection then loads it from the
        /// module options.
        /// </summary>
        private string _connectionString;
        private OdbcConnection _connection;

        public OdbcConnection Connection
        {
            get
            {
                // Built on first access. The options string is read only here, so a later change
                // to the option has no effect until ConnectionString is assigned.
                if (_connection == null)
                {
                    if (_connectionString == null)
                    {
                        _connectionString = AirControlSensorsOptions.Default.DbConnectionString;
                    }

                    _connection = new OdbcConnection(_connectionString);
                }

                return _connection;
            }
        }

        public string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                // Assigning the same string keeps the current connection. A different string drops
                // it, so the next Connection access builds a new one with the new string.
                if (_connectionString == value)
                    return;

                _connectionString = value;
                _connection = null;
            }
        }

        /// <summary>
        /// Leaves the string unset so that it is taken from the module options on first connection
        /// use.
        /// </summary>
        public DataProvider()
        {
            _connectionString = null;
        }

        public DataProvider(string connectionString)
        {
            // An explicit string must be non-null, since null is reserved to mean "read from
            // options".
            if (connectionString == null)
                throw new ArgumentNullException("connectionString");
            _connectionString = connectionString;
        }

        /// <summary>
        /// Bounds used by ToDbDateTime; every date sent through it lands in this range.
        /// </summary>
        public static readonly DateTime MinDateTime = new DateTime(1900, 1, 1, 1, 1, 1);
        public static readonly DateTime MaxDateTime = new DateTime(2100, 1, 1, 1, 1, 1);

        /// <summary>
        /// Clamps to MinDateTime..MaxDateTime and drops fractions of a second, so 12:30:45.678
        /// becomes 12:30:45 and a date in 1850 becomes MinDateTime. The rebuilt value has
        /// DateTimeKind.Unspecified.
        /// </summary>
        public static DateTime ToDbDateTime(DateTime date)
        {
            if (date < MinDateTime)
            {
                date = MinDateTime;
            }

            if (date > MaxDateTime)
            {
                date = MaxDateTime;
            }

            return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
        }

        /// <summary>
        /// Maps the current reader row by column name, so every select that uses it must return
        /// both the id and the display name columns.
        /// </summary>
        private AirControlSensor CreateAirControlSensorFromDbReader(OdbcDataReader reader)
        {
            return new AirControlSensor
                       {
                           Id = Convert.ToInt32(reader[AirControlSensor.IdColumn]),
                           DisplayName = Convert.ToString(reader[AirControlSensor.DisplayNameColumn])
                       };
        }

        /// <summary>
        /// Returns every row of the sensors table as a list, which is empty when the table is
        /// empty.
        /// </summary>
        public IEnumerable<AirControlSensor> AirControlSensors()
        {
            var res = new List<AirControlSensor>();

            try
            {
                OpenConnection();

                var command = new OdbcCommand
                {
                    CommandText = string.Format(
                        "select {0},{1} from {2}",
                        AirControlSensor.IdColumn,
                        AirControlSensor.DisplayNameColumn,
                        AirControlSensor.TableName),

                    Connection = Connection
                };

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    res.Add(CreateAirControlSensorFromDbReader(reader));
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public AirControlSensor AirControlSensorById(int sensorId)
        {
            AirControlSensor res = null;

            try
            {
                OpenConnection();

                // Resolves to "select sensor_name,id from sensors where id=?": the format indices
                // put the id column second and in the filter.
                var command = new OdbcCommand
                {
                    CommandText = string.Format(
                        "select {0},{2} from {1} where {2}=?",
                        AirControlSensor.DisplayNameColumn,
                        AirControlSensor.TableName,
                        AirControlSensor.IdColumn),

                    Parameters =
                        {
                            new OdbcParameter(AirControlSensor.IdColumn, sensorId)
                        },

                    Connection = Connection
                };

                var reader = command.ExecuteReader();
                // Each matching row overwrites res, so the last row read wins, and null is
                // returned when the id is absent.
                while (reader.Read())
                {
                    res = CreateAirControlSensorFromDbReader(reader);
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public void InsertSensor(AirControlSensor sensor)
        {
            if (sensor == null)
                throw new ArgumentNullException("sensor");

            try
            {
                OpenConnection();

                // ODBC binds ? placeholders by position, not by parameter name, so the parameters
                // must stay in the same order as the columns listed in the statement.
                var command = new OdbcCommand
                {
                    Connection = Connection,

                    Parameters =
                        {
                            new OdbcParameter(AirControlSensor.IdColumn, sensor.Id),
                            new OdbcParameter(AirControlSensor.DisplayNameColumn, sensor.DisplayName),
                        },

                    CommandText = string.Format(
                        "insert into {0} ({1}, {2}) values(?,?)",
                        AirControlSensor.TableName,
                        AirControlSensor.IdColumn,
                        AirControlSensor.DisplayNameColumn)
                };

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        public void UpdateAirControlSensor(AirControlSensor sensor)
        {
            if (sensor == null)
                throw new ArgumentNullException("sensor");

            try
            {
                OpenConnection();

                // The display name parameter comes first because its placeholder comes before the
                // id placeholder in the statement.
                var command = new OdbcCommand
                {
                    Connection = Connection,

                    CommandText = string.Format(
                        "update {0} set {1}=? where {2}=?",
                        AirControlSensor.TableName,
                        AirControlSensor.DisplayNameColumn,
                        AirControlSensor.IdColumn),

                    Parameters =
                        {
                            new OdbcParameter(AirControlSensor.DisplayNameColumn, sensor.DisplayName),
                            new OdbcParameter(AirControlSensor.IdColumn, sensor.Id)
                        }
                };

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Deleting an id that does not exist affects no rows and raises no error here.
        /// </summary>
        public void DeleteAirControlSensor(int sensorId)
        {
            try
            {
                OpenConnection();

                var command = new OdbcCommand(
                    string.Format("delete from {0} where {1}=?", AirControlSensor.TableName, AirControlSensor.IdColumn))
                {
                    Connection = Connection,

                    Parameters =
                        {
                            new OdbcParameter(AirControlSensor.IdColumn, sensorId)
                        }
                };

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Only the date column is mapped; the Date setter normalizes it once more.
        /// </summary>
        private MeasurementPackage CreateMeasurementPackageFromDbReader(OdbcDataReader reader)
        {
            return new MeasurementPackage
                       {
                           Date = Convert.ToDateTime(reader[BRASAREX.AirControlSensors.MeasurementPackage.DateColumn])
                       };
        }

        /// <summary>
        /// Both bounds are inclusive and clamped with ToDbDateTime, so a start date in 1850 is sent
        /// as MinDateTime.
        /// </summary>
        public IEnumerable<MeasurementPackage> MeasurementPackages(DateTime startDate, DateTime endDate)
        {
            var res = new List<MeasurementPackage>();

            try
            {
                OpenConnection();

                // The date column name is wrapped in double quotes so SQL reads it as an
                // identifier and not as the DATE keyword; the other column names are left
                // unquoted.
                var command = new OdbcCommand
                {
                    CommandText = string.Format(
                        "select \"{0}\" from {1} where \"{0}\">=? and \"{0}\"<=?",
                        BRASAREX.AirControlSensors.MeasurementPackage.DateColumn,
                        BRASAREX.AirControlSensors.MeasurementPackage.TableName),

                    Connection = Connection,

                    Parameters =
                        {
                            new OdbcParameter("start_date", ToDbDateTime(startDate)),
                            new OdbcParameter("end_date", ToDbDateTime(endDate))
                        }
                };

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    res.Add(CreateMeasurementPackageFromDbReader(reader));
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public MeasurementPackage MeasurementPackage(DateTime date)
        {
            MeasurementPackage res = null;

            try
            {
                OpenConnection();

                var command = new OdbcCommand
                {
                    CommandText = string.Format(
                        "select \"{0}\" from {1} where \"{0}\"=?",
                        BRASAREX.AirControlSensors.MeasurementPackage.DateColumn,
                        BRASAREX.AirControlSensors.MeasurementPackage.TableName),

                    Parameters =
                        {
                            new OdbcParameter("date", date),
                        },

                    Connection = Connection
                };

                var reader = command.ExecuteReader();
                // The last matching row wins; null is returned when no package has this date.
                while (reader.Read())
                {
                    res = CreateMeasurementPackageFromDbReader(reader);
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public MeasurementPackage LastMeasurementPackage()
        {
            MeasurementPackage res = null;

            try
            {
                OpenConnection();

                // row_number numbers the rows newest first and the outer filter keeps number 1, so
                // at most one row, the latest date, comes back. An empty table leaves res null.
                var sql = string.Format(@"select ""date"" from (select ""date"", row_number() over(order by ""date"" desc) as rn from {0}) T where T.RN=1",
                    BRASAREX.AirControlSensors.MeasurementPackage.TableName);

                var command = new OdbcCommand(sql)
                {
                    Connection = Connection
                };

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    res = CreateMeasurementPackageFromDbReader(reader);
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public void InsertPackage(MeasurementPackage package)
        {
            if (package == null)
                throw new ArgumentNullException("package");

            try
            {
                OpenConnection();

                // package.Date has already passed through ToDbDateTime in the MeasurementPackage
                // setter.
                var command = new OdbcCommand
                {
                    Connection = Connection,

                    CommandText = string.Format(
                        "insert into {0} (\"{1}\") values(?)",
                        BRASAREX.AirControlSensors.MeasurementPackage.TableName,
                        BRASAREX.AirControlSensors.MeasurementPackage.DateColumn),

                    Parameters =
                        {
                            new OdbcParameter("date", package.Date)
                        }
                };

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        public void DeleteMeasurementPackage(DateTime date)
        {
            try
            {
                OpenConnection();

                var command = new OdbcCommand(
                    string.Format("delete from {0} where \"{1}\"=?", BRASAREX.AirControlSensors.MeasurementPackage.TableName, BRASAREX.AirControlSensors.MeasurementPackage.DateColumn))
                {
                    Connection = Connection,

                    Parameters =
                        {
                            new OdbcParameter("date", date)
                        }
                };

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Maps sensor id, date and discharge. Q goes through its setter, so a stored value beyond
        /// QMaxValue is clamped on read.
        /// </summary>
        private AirControlMeasurement CreateMeasurementFromDbReader(OdbcDataReader reader)
        {
            return new AirControlMeasurement
                       {
                           SensorId = Convert.ToInt32(reader[BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn]),
                           Date = Convert.ToDateTime(reader[BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn]),
                           Q = Convert.ToDouble(reader[BRASAREX.AirControlSensors.AirControlMeasurement.QColumn]),
                       };
        }

        public IEnumerable<AirControlMeasurement> AirControlMeasurements(DateTime date)
        {
            // The date is normalized to whole seconds within the allowed range before it is used
            // in the equality filter.
            date = ToDbDateTime(date);

            var res = new List<AirControlMeasurement>();

            try
            {
                OpenConnection();

                var command = new OdbcCommand();

                command.CommandText = string.Format(
                        "select {0},\"{1}\",{2} from {3} where \"{1}\"=?",
                        BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.QColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.TableName);

                command.Parameters.Add(new OdbcParameter("date", date));
                command.Connection = Connection;

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    res.Add(CreateMeasurementFromDbReader(reader));
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public AirControlMeasurement AirControlMeasurement(DateTime date, int sensorId)
        {
            AirControlMeasurement res = null;

            try
            {
                OpenConnection();

                var command = new OdbcCommand();

                command.CommandText = string.Format(
                        "select {0},\"{1}\",{2} from {3} where {0}=? and \"{1}\"=?",
                        BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.QColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.TableName);

                // Parameters follow the placeholder order: sensor id first, then the date.
                command.Parameters.Add(new OdbcParameter(BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn, sensorId));
                command.Parameters.Add(new OdbcParameter(BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn, date));
                command.Connection = Connection;

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    res = CreateMeasurementFromDbReader(reader);
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public IEnumerable<AirControlMeasurement> AirControlMeasurements(int sensorId, int maxRowCount)
        {
            var res = new List<AirControlMeasurement>();

            // A zero or negative limit returns an empty list without opening the connection.
            if (maxRowCount <= 0)
                return res;

            try
            {
                OpenConnection();

                var command = new OdbcCommand();

                command.CommandText = string.Format(
                        "select {0},\"{1}\",{2} from {3} where {0}=? order by \"{1}\" desc",
                        BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.QColumn,
                        BRASAREX.AirControlSensors.AirControlMeasurement.TableName,
                        maxRowCount);

                command.Parameters.Add(new OdbcParameter(BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn, sensorId));
                command.Connection = Connection;

                var reader = command.ExecuteReader();

                // Rows arrive newest first, and the loop stops after maxRowCount of them. With a
                // limit of 3 and ten stored rows, indices 0 to 2 are added and the fourth read
                // breaks out.
                for (var rowIndex = 0; reader.Read(); rowIndex++)
                {
                    if (rowIndex >= maxRowCount)
                    {
                        break;
                    }

                    res.Add(CreateMeasurementFromDbReader(reader));
                }
            }
            finally
            {
                CloseConnection();
            }

            return res;
        }

        public void InsertMeasurement(AirControlMeasurement measurement)
        {
            if (measurement == null)
                throw new ArgumentNullException("measurement");

            try
            {
                OpenConnection();

                var command = new OdbcCommand
                {
                   Connection = Connection,
                };

                command.CommandText = string.Format(
                    "insert into {0} ({1},\"{2}\",{3}) values(?,?,?)",
                    BRASAREX.AirControlSensors.AirControlMeasurement.TableName,
                    BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn,
                    BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn,
                    BRASAREX.AirControlSensors.AirControlMeasurement.QColumn);


                // Added in the order of the column list: sensor id, date, discharge.
                command.Parameters.Add(new OdbcParameter(BRASAREX.AirControlSensors.AirControlMeasurement.SensorIdColumn, measurement.SensorId));
                command.Parameters.Add(new OdbcParameter(BRASAREX.AirControlSensors.AirControlMeasurement.DateColumn, measurement.Date));
                command.Parameters.Add(new OdbcParameter(BRASAREX.AirControlSensors.AirControlMeasurement.QColumn, measurement.Q));

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        private void OpenConnection()
        {
            // Opens only when the connection is not already open, since opening an open
            // OdbcConnection throws.
            if (Connection.State != ConnectionState.Open)
            {
                Connection.Open();
            }
        }

        private void CloseConnection()
        {
            // Closes in any state other than Closed, including a broken connection.
            if (Connection.State != ConnectionState.Closed)
            {
                Connection.Close();
            }
        }
    }
}
