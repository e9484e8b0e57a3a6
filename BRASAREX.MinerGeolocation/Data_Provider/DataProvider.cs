/*
 * Reads positioning-system data over ODBC, using the connection string held by
 * PositioningSystemOptions.Default. Each public method opens its own connection and runs one fixed
 * query with CommandTimeout 0, which ADO.NET treats as no time limit. It reads every row into
 * memory and returns the list once the connection is disposed. The two journal queries share
 * ParseEntry to turn a row into a PositioningSystemJournalEntry with display-ready names, while
 * SensorEntries builds SensorEntry objects inline. A missing connection string makes the journal
 * methods throw ArgumentException, whereas SensorEntries returns an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using BRASAREX.MinerGeolocation;

namespace BRASAREX.MinerGeolocation.Data_Provider
{
    class DataProvider
    {
        private static DataProvider _default;

        /// <summary>
        /// Shared instance, created on first access and reused afterwards; the class keeps no
        /// per-instance state, so all callers work through this one object.
        /// </summary>
        public static DataProvider Default
        {
            get
            {
                return _default ?? (_default = new DataProvider());
            }
        }
        /// <summary>
        /// Считывание последних показаний датчиков
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PositioningSystemJournalEntry> CurrentJournalEntries()
        {
            List<PositioningSystemJournalEntry> entries = new List<PositioningSystemJournalEntry>();
            // Если не задана строка подключения к СУБД системы позиционирования
            if (string.IsNullOrEmpty(PositioningSystemOptions.Default.ConnectionString))
            {
                // Thrown before any connection is attempted; the panel's reload catches
                // ArgumentException and shows its message.
                throw new ArgumentException("Не задана строка подключения к СУБД");
            }
            using (OdbcConnection connection = new OdbcConnection(PositioningSystemOptions.Default.ConnectionString))
            {
                // Подключиться к СУБД системы позиционирования
                connection.Open();
                using (OdbcCommand command = new OdbcCommand())
                {
                    command.Connection = connection;
                    // Команда для считывания последних позиций датчиков
                    command.CommandTimeout = 0;
                    // Left joins keep a row even when its worker, device or object class is
                    // missing, and those columns then arrive as DBNull, which ParseEntry checks.
                    // regdate is computed in SQL as mydate plus mytime. With no where clause, the
                    // whole oper_devdata table is returned.
                    command.CommandText = string.Format("select odd.fk_devices as sensorid, tabnomer, w.name as surname, secondname as firstname, surrname as secondname, (odd.mydate + odd.mytime) as regdate, oc.name as sensortype, d.info as sensorname from oper_devdata odd left join worker w on (w.id = odd.fk_worker) left join devices d on (d.id = odd.fk_devices) left join objclass oc on (oc.id = odd.fk_objclass)");
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // ParseEntry reads columns by alias, so the aliases in the query must
                            // match the names it looks up.
                            entries.Add(ParseEntry(reader));
                        }
                    }
                }
            }
            return entries;
        }
        /// <summary>
        /// Считывание показаний датчиков за сегодняшний день
        /// </summary>
        /// <returns></returns>
        public IEnumerable<PositioningSystemJournalEntry> JournalEntriesForToday()
        {
            List<PositioningSystemJournalEntry> entries = new List<PositioningSystemJournalEntry>();
            // Если не задана строка подключения к СУБД системы позиционирования
            if (string.IsNullOrEmpty(PositioningSystemOptions.Default.ConnectionString))
            {
                throw new ArgumentException("Не задана строка подключения к СУБД");
            }
            using (OdbcConnection connection = new OdbcConnection(PositioningSystemOptions.Default.ConnectionString))
            {
                // Подключиться к СУБД системы позиционирования
                connection.Open();
                using (OdbcCommand command = new OdbcCommand())
                {
                    command.Connection = connection;
                    // Команда для считывания показаний датчиков за сегодняшний день
                    command.CommandTimeout = 0;
                    // Same columns and joins as the current-positions query, but over devdata and
                    // limited to rows whose mydate is no earlier than the database's current date
                    // minus 3. The result therefore covers today and the three preceding days.
                    command.CommandText = string.Format("select odd.fk_devices as sensorid, tabnomer, w.name as surname, secondname as firstname, surrname as secondname, (odd.mydate + odd.mytime) as regdate, oc.name as sensortype, d.info as sensorname from devdata odd left join worker w on (w.id = odd.fk_worker) left join devices d on (d.id = odd.fk_devices) left join objclass oc on (oc.id = odd.fk_objclass) where odd.mydate >= cast ('Now' as date) - 3");
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            entries.Add(ParseEntry(reader));
                        }
                    }
                }
            }
            return entries;
        }

        /// <summary>
        /// Builds one entry from the reader's current row. sensorid must come back as an int and
        /// regdate as a DateTime, since both are cast directly. Name columns that are DBNull are
        /// skipped, leaving the constructor's empty strings.
        /// </summary>
        private PositioningSystemJournalEntry ParseEntry(OdbcDataReader reader)
        {
            PositioningSystemJournalEntry entry = new PositioningSystemJournalEntry()
            {
                SensorId = ((int)reader["sensorid"]).ToString(CultureInfo.InvariantCulture),
                Date = (DateTime)reader["regdate"],
            };
            if (reader["surname"] != DBNull.Value)
            {
                // The object name is built only when a surname exists. The other two parts are
                // trimmed and appended with a trailing period, e.g. surname 'X ', firstname 'Y',
                // secondname 'Z' gives 'X Y. Z.'.
                entry.ObjectName = ((string)reader["surname"]).Trim();
                if (reader["firstname"] != DBNull.Value)
                {
                    entry.ObjectName += " " + ((string)reader["firstname"]).Trim() + ".";
                }
                if (reader["secondname"] != DBNull.Value)
                {
                    entry.ObjectName += " " + ((string)reader["secondname"]).Trim() + ".";
                }
            }
            if (reader["sensorname"] != DBNull.Value)
            {
                // The type is added in lower case and in parentheses only after a name, e.g.
                // sensorname 'S1 ' with sensortype 'Tag' gives 'S1 (tag)'.
                entry.SensorName = ((string)reader["sensorname"]).Trim();
                if (reader["sensortype"] != DBNull.Value)
                {
                    entry.SensorName += " (" + ((string)reader["sensortype"]).Trim().ToLower() + ")";
                }
            }
            return entry;
        }

        /// <summary>
        /// Reads the devices restricted to the fk_devtype value in the query and keys them by id,
        /// so each SensorId appears once. Without a connection string it returns an empty sequence
        /// rather than throwing.
        /// </summary>
        public IEnumerable<SensorEntry> SensorEntries()
        {
            var result = new Dictionary<string, SensorEntry>();
            if(string.IsNullOrEmpty(PositioningSystemOptions.Default.ConnectionString))
                return result.Values;
            using (OdbcConnection connection = new OdbcConnection(PositioningSystemOptions.Default.ConnectionString))
            {
                // Подключиться к СУБД системы позиционирования
                connection.Open();
                using (OdbcCommand command = new OdbcCommand())
                {
                    command.Connection = connection;
                    // Команда для считывания записей датчиков
                    command.CommandTimeout = 0;
                    command.CommandText = string.Format("select d.id as sensorid, oc.name as sensortype, d.info as sensorname from devices d left join objclass oc on (oc.id = d.fk_objclas) where d.fk_devtype = 2000000008");
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            SensorEntry entry = new SensorEntry()
                            {
                                SensorId = ((int)reader["sensorid"]).ToString(CultureInfo.InvariantCulture),
                            };
                            if (reader["sensorname"] != DBNull.Value)
                            {
                                entry.SensorName = ((string)reader["sensorname"]).Trim();
                                if (reader["sensortype"] != DBNull.Value)
                                {
                                    entry.SensorName = entry.SensorName + " (" + ((string)reader["sensortype"]).Trim().ToLower() + ")";
                                }
                            }
                            // A repeated id is dropped, so the first row read for an id wins.
                            // Dictionary values come back in no defined order, and PopulateSensors
                            // sorts them by name.
                            if (!result.ContainsKey(entry.SensorId))
                            {
                                result.Add(entry.SensorId, entry);
                            }
                        }
                    }
                }
            }
            return result.Values;
        }
    }

    /// <summary>
    /// Device id and display name for one sensor; both start as empty strings, and ToString returns
    /// the name, so any text rendering of the entry shows it.
    /// </summary>
    class SensorEntry
    {
        public SensorEntry()
        {
            SensorId = string.Empty;
            SensorName = string.Empty;
        }

        public string SensorId { get; set; }
        public string SensorName { get; set; }

        public override string ToString()
        {
            return SensorName;
        }
    }

    /// <summary>
    /// One journal row: which sensor, what object it was registered with, and when. Date holds the
    /// construction time until ParseEntry overwrites it.
    /// </summary>
    class PositioningSystemJournalEntry
    {
        public PositioningSystemJournalEntry()
        {
            SensorId = string.Empty;
            SensorName = string.Empty;
            ObjectName = string.Empty;
            Date = DateTime.Now;
        }

        public string SensorId { get; set; }
        public string SensorName { get; set; }
        public string ObjectName { get; set; }
        public DateTime Date { get; set; }

        /// <summary>
        /// Day and month without the year, then the time, e.g. 5 March at 14:07 gives '05.03
        /// 14:07'.
        /// </summary>
        public string DateTimeString
        {
            get
            {
                return Date.ToString("dd.MM HH:mm");
            }
        }
    }
}
