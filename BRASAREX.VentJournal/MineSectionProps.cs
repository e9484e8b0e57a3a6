/*
 * Extension methods store ventilation journal data on a MineSection. Numeric limits and the
 * responsible employee are kept as invariant-culture strings in CustomFields, and intake and
 * return stations as semicolon-separated Guid text. Each station field is parsed on first read,
 * and the parsed List<Guid> is cached in the section's indexer under the same key. Adds and
 * removes edit that cached list, then rewrite both the text and the cache through SetStationIds.
 * Readers resolve ids to scene items through IoC.Scene, so indicators see only stations that
 * currently exist.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    public static class MineSectionProps
    {
        /// <summary>
        /// The two station keys serve both as CustomFields names and as keys for the parsed-list
        /// cache in the section's indexer.
        /// </summary>
        public const string InStationsField = "VentJournal.InStations";
        public const string OutStationsField = "VentJournal.OutStations";
        public const string EmployeeInChargeField = "VentJournal.EmployeeInCharge";
        public const string MaxWorkersPerDayField = "VentJournal.MaxWorkersPerDay";
        public const string MaxMiningPerDayField = "VentJournal.MaxMiningPerDay";

        public static double MaxMiningPerDay(this MineSection section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // An absent or empty field reads as 0. Text that is not in invariant number format
            // makes double.Parse throw.
            var fieldValue = section.CustomFields[MaxMiningPerDayField];
            if (!string.IsNullOrEmpty(fieldValue))
                return double.Parse(fieldValue, CultureInfo.InvariantCulture);
            return 0;
        }

        public static void SetMaxMiningPerDay(this MineSection section, double value)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // A negative value is ignored silently and the stored value stays as it was. Invariant
            // culture stores 2.5 as "2.5" regardless of the UI locale, so it parses back
            // identically.
            if (value < 0) return;
            section.CustomFields[MaxMiningPerDayField] =
                value.ToString(CultureInfo.InvariantCulture);
        }

        public static int MaxWorkersPerDay(this MineSection section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // Same rules as for mining: empty reads as 0, and a malformed value throws from
            // int.Parse.
            var fieldValue = section.CustomFields[MaxWorkersPerDayField];
            if (!string.IsNullOrEmpty(fieldValue))
                return int.Parse(fieldValue, CultureInfo.InvariantCulture);
            return 0;
        }

        public static void SetMaxWorkersPerDay(this MineSection section, int value)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // Negatives leave the field unchanged, as with mining.
            if (value < 0) return;
            section.CustomFields[MaxWorkersPerDayField] =
                value.ToString(CultureInfo.InvariantCulture);
        }

        public static string EmployeeInCharge(this MineSection section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // A missing value reads as an empty string, so callers need not check for null.
            return section.CustomFields[EmployeeInChargeField] ?? "";
        }

        public static void SetEmployeeInCharge(this MineSection section, string value)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // Stored as given with no validation. A null stored here reads back as an empty
            // string.
            section.CustomFields[EmployeeInChargeField] = value;
        }

        public static List<IRibItem> InStations(this MineSection section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            return section.Stations(InStationsField);
        }

        public static List<IRibItem> OutStations(this MineSection section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            return section.Stations(OutStationsField);
        }

        private static List<IRibItem> Stations(
            this MineSection section, string fieldName)
        {
            // Builds a new list on each call. Ids the scene cannot resolve are skipped here but
            // remain in the stored id list.
            var stationIds = section.StationIds(fieldName);
            var stations = new List<IRibItem>();
            for (var i = 0; i < stationIds.Count; i++)
            {
                var stationId = stationIds[i];
                var station = IoC.Scene.RibItem(stationId);
                if (station != null)
                    stations.Add(station);
            }
            return stations;
        }

        private static List<Guid> StationIds(
            this MineSection section, string fieldName)
        {
            // The cached list is returned itself, not a copy, so a caller that changes it changes
            // the cache directly.
            if (section[fieldName] != null)
                return (List<Guid>)section[fieldName];
            var stationIdsCsv = section.CustomFields[fieldName];
            var stationIdsList = new List<Guid>();
            if (!string.IsNullOrEmpty(stationIdsCsv))
            {
                // Every entry must parse as a Guid. An empty entry, such as one from a trailing
                // ';', makes Guid.Parse throw FormatException.
                var stationIdTexts = stationIdsCsv.Split(';');
                for (var i = 0; i < stationIdTexts.Length; i++)
                {
                    var id = Guid.Parse(stationIdTexts[i]);
                    stationIdsList.Add(id);
                }
            }
            // The parsed list is cached even when it is empty, so the text is parsed again only if
            // the cache entry is cleared.
            section[fieldName] = stationIdsList;
            return stationIdsList;
        }

        public static void AddInStation(this MineSection section, Guid stationId)
        {
            // The null check on section happens inside AddStation.
            section.AddStation(InStationsField, stationId);
        }

        public static void AddOutStation(this MineSection section, Guid stationId)
        {
            section.AddStation(OutStationsField, stationId);
        }

        public static void RemoveInStation(this MineSection section, Guid stationId)
        {
            section.RemoveStation(InStationsField, stationId);
        }

        public static void RemoveOutStation(this MineSection section, Guid stationId)
        {
            section.RemoveStation(OutStationsField, stationId);
        }

        private static void AddStation(
            this MineSection section, string fieldName, Guid stationId)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var stationIds = section.StationIds(fieldName);
            // A duplicate id is ignored and nothing is written.
            if (!stationIds.Contains(stationId))
            {
                stationIds.Add(stationId);
                section.SetStationIds(fieldName, stationIds);
            }
        }

        private static void RemoveStation(
            this MineSection section, string fieldName, Guid stationId)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var stationIds = section.StationIds(fieldName);
            // Removing an id that is not present writes nothing.
            if (stationIds.Contains(stationId))
            {
                stationIds.Remove(stationId);
                section.SetStationIds(fieldName, stationIds);
            }
        }

        private static void SetStationIds(
            this MineSection section, string fieldName, List<Guid> idList)
        {
            // Guid's default text format is one Guid.Parse reads back, so two ids become "id1;id2"
            // and split into the same two ids. An empty list stores an empty string, which reads
            // back as no stations.
            var sb = new StringBuilder();
            for (var i = 0; i < idList.Count; i++)
            {
                var id = idList[i];
                if (i > 0) sb.Append(';');
                sb.Append(id);
            }
            var idString = sb.ToString();
            section.CustomFields[fieldName] = idString;
            // Refreshing the cache together with the text keeps later reads consistent with what
            // was just written.
            section[fieldName] = idList;
        }
    }
}
