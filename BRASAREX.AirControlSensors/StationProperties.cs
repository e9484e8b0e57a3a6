/*
 * Extension methods that keep an optional database station id on a station item, as text in one
 * custom field, written and parsed with the invariant culture. Storing 42 writes "42" and reads
 * back 42. Storing null writes null, and an empty field reads back as null.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirControlSensors
{
    internal static class StationProperties
    {
        private const string DbStationIdCustomFieldName = "AirControlSensor.DbStationId";

        public static int? DbStationId(this IRibItem station)
        {
            if (station == null)
                throw new ArgumentNullException("station");

            var field = station.CustomFields[DbStationIdCustomFieldName];
            // Text that is not a whole number makes int.Parse throw FormatException.
            if (!string.IsNullOrEmpty(field))
                return int.Parse(field, CultureInfo.InvariantCulture);

            return null;
        }

        public static void SetDbStationId(this IRibItem station, int? dbStationId)
        {
            if (station == null)
                throw new ArgumentNullException("station");

            station.CustomFields[DbStationIdCustomFieldName] = dbStationId == null ? null : dbStationId.Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
