/*
 * Extension methods store gas concentrations on measurements, and journal settings on rib items,
 * as strings in each object's CustomFields under the constant keys below. Concentration getters
 * parse the stored text with the invariant culture and fall back to a default when the text is
 * empty. Setters write invariant-culture text and drop values outside 0–100. The rib-item helpers
 * keep a station's trimmed number and location text, plus a journal-usage flag that reads as set
 * when it is absent.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    public static class MeasurementProps
    {
        /// <summary>
        /// These strings are the keys into Measurement.CustomFields; renaming one makes values
        /// stored under the old key read back as the getter's default.
        /// </summary>
        public const string COField = "Journal.CO";
        public const string CO2Field = "Journal.CO2";
        public const string O2Field = "Journal.O2";
        public const string H2SField = "Journal.H2S";
        public const string SO2Field = "Journal.SO2";
        public const string NOxField = "Journal.NOx";
        public const string NOField = "Journal.NO";
        public const string NO2Field = "Journal.NO2";
        public const string CH4Field = "Journal.CH4";

        /// <summary>
        /// Объемная концентрация метана в процентах
        /// </summary>
        public static double CH4(this Measurement measurement) => measurement.PropertyValue(CH4Field, 0.0);

        /// <summary>
        /// Like every setter here, this goes through SetConcentration, so a value outside 0–100 is
        /// ignored and any earlier value stays.
        /// </summary>
        public static void SetCH4(this Measurement measurement, double value) => measurement.SetConcentration(CH4Field, value);

        /// <summary>
        /// Концентрация оксидов азота в мг/м3
        /// </summary>
        public static double NOx(this Measurement measurement) => measurement.PropertyValue(NOxField, 0.0);

        public static void SetNOx(this Measurement measurement, double value) => measurement.SetConcentration(NOxField, value);

        /// <summary>
        /// Концентрация оксида азота NO2 в мг/м3
        /// </summary>
        public static double NO2(this Measurement measurement) => measurement.PropertyValue(NO2Field, 0.0);

        public static void SetNO2(this Measurement measurement, double value) => measurement.SetConcentration(NO2Field, value);

        /// <summary>
        /// Концентрация оксида азота NO в мг/м3
        /// </summary>
        public static double NO(this Measurement measurement) => measurement.PropertyValue(NOField, 0.0);

        public static void SetNO(this Measurement measurement, double value) => measurement.SetConcentration(NOField, value);

        /// <summary>
        /// Концентрация диоксида серы в мг/м3
        /// </summary>
        public static double SO2(this Measurement measurement) => measurement.PropertyValue(SO2Field, 0.0);

        public static void SetSO2(this Measurement measurement, double value) => measurement.SetConcentration(SO2Field, value);

        /// <summary>
        /// Концентрация сероводорода в мг/м3
        /// </summary>
        public static double H2S(this Measurement measurement) => measurement.PropertyValue(H2SField, 0.0);

        public static void SetH2S(this Measurement measurement, double value) => measurement.SetConcentration(H2SField, value);

        /// <summary>
        /// Объемная концентрация кислорода в процентах
        /// </summary>
        public static double O2(this Measurement measurement) => measurement.PropertyValue(O2Field, 21);

        /// <summary>
        /// The O2 getter above is the only one whose default is 21 rather than 0, so a measurement
        /// with no stored O2 reads as 21.
        /// </summary>
        public static void SetO2(this Measurement measurement, double value) => measurement.SetConcentration(O2Field, value);

        /// <summary>
        /// Объемная концентрация диоксида углерода в процентах
        /// </summary>
        public static double CO2(this Measurement measurement) => measurement.PropertyValue(CO2Field, 0.0);

        public static void SetCO2(this Measurement measurement, double value) => measurement.SetConcentration(CO2Field, value);

        /// <summary>
        /// Концентрация окиси углерода в мг/м3
        /// </summary>
        public static double CO(this Measurement measurement) => measurement.PropertyValue(COField, 0.0);

        public static void SetCO(this Measurement measurement, double value) => measurement.SetConcentration(COField, value);

        /// <summary>
        /// Returns defaultValue when the field text is null or empty. Otherwise it parses with the
        /// invariant culture, so "0.5" reads as 0.5 whatever the user's locale. Text that is not a
        /// number makes double.Parse throw a FormatException.
        /// </summary>
        private static double PropertyValue(this Measurement measurement, string propertyName, double defaultValue)
        {
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));

            var valueText = measurement.CustomFields[propertyName];
            double result = defaultValue;
            if (!string.IsNullOrEmpty(valueText))
                result = double.Parse(valueText, CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>
        /// Writes invariant-culture text so that PropertyValue can parse it back. For example,
        /// SetCO(m, 150) returns without writing, leaving the old CO text in place. NaN fails both
        /// range comparisons, so it is stored as "NaN".
        /// </summary>
        private static void SetConcentration(this Measurement measurement, string propertyName, double value)
        {
            if (measurement == null)
                throw new ArgumentNullException(nameof(measurement));

            if (value > 100.0 || value < 0.0)
                return;

            measurement.CustomFields[propertyName] = value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Свойства ветвей важные для экспорта в журнах вентиляции
    /// </summary>
    public static class RibItemsProps
    {
        /// <summary>
        /// IsUsedInJournal treats a missing value as true, so an item is excluded only when a value
        /// other than "True" is stored.
        /// </summary>
        public const string IsUsedInJournalField = "VentJournal.IsUsed";

        public const string StationNumberField = "VentJournal.StationNumber";
        public const string StationLocationField = "VentJournal.StationLocation";


        public static string StationLocation(this IRibItem station)
        {
            if (station == null)
                throw new ArgumentNullException(nameof(station));

            // A missing location reads as an empty string, never null.
            return station.CustomFields[StationLocationField] ?? "";
        }

        public static void SetStationLocation(this IRibItem station, string value)
        {
            if (station == null)
                throw new ArgumentNullException(nameof(station));
            if (value == null)
                return;

            // Trimming stores "  12 " as "12". A null value returns early and cannot clear the
            // field, while an empty string does clear it.
            value = value.Trim();
            station.CustomFields[StationLocationField] = value;
        }


        public static string StationNumber(this IRibItem station)
        {
            if (station == null)
                throw new ArgumentNullException(nameof(station));

            // A missing number reads as an empty string, so callers such as search fields never
            // receive null.
            return station.CustomFields[StationNumberField] ?? "";
        }

        public static void SetStationNumber(this IRibItem station, string value)
        {
            if (station == null)
                throw new ArgumentNullException(nameof(station));
            if (value == null)
                return;

            value = value.Trim();
            station.CustomFields[StationNumberField] = value;
        }

        /// <summary>
        /// Используется ли данный объект в журнале
        /// </summary>
        public static bool IsUsedInJournal(this IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            var config = ribItem.CustomFields[IsUsedInJournalField];
            // An empty or missing value counts as used. Otherwise only the exact text "True"
            // counts, so "true" or "False" read as not used.
            return string.IsNullOrEmpty(config) || config == "True";
        }

        /// <summary>
        /// Установить признак используется ли данный объект в журнале
        /// </summary>
        public static void SetIsUsedInJournal(this IRibItem ribItem, bool value)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            // bool.ToString yields "True" or "False", which matches the case-sensitive comparison
            // in IsUsedInJournal.
            ribItem.CustomFields[IsUsedInJournalField] = value.ToString();
        }
    }
}
