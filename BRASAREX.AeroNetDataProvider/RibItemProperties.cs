/*
 * Extension setters that write bulkhead-related rib item settings into CustomFields as strings
 * under "Airflow." keys. Each call replaces the value stored under its key.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal static class RibItemProperties
    {
        public static void SetSealPermeabilityIsUserDefined(this IRibItem ribItem, bool value)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            // Stored as "True" or "False" from bool.ToString.
            ribItem.CustomFields["Airflow.BlindBulkheadPermeabilityIsUserDefined"] = value.ToString();
        }

        public static void SetSealUserDefinedPermeability(this IRibItem ribItem, double value)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            // Doubles are written in invariant culture, so 0.25 becomes "0.25" even where the
            // current culture uses a comma.
            ribItem.CustomFields["Airflow.BlindBulkheadUserDefinedPermeability"] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetVentWindowArea(this IRibItem ribItem, double value)
        {
            if (ribItem == null)
            {
                throw new ArgumentNullException("ribItem");
            }

            ribItem.CustomFields["Airflow.VentWindowArea"] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
