/*
 * Extension setters that record rib settings in the rib's CustomFields as strings under "Airflow."
 * keys, along with shared constants. The settings cover length, type ids, cross-section,
 * perimeter, resistance method and values, survey flow and depression delta. Each setter
 * overwrites its own key only. Doubles use invariant culture, bools become "True" or "False", and
 * Guid? values are stored as their string form or as null.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AeroNetDataProvider
{
    internal static class RibProperties
    {
        /// <summary>
        /// SetAirResistanceCalculationType stores these numbers rather than the names, so
        /// renumbering changes what any stored value maps to.
        /// </summary>
        public enum AirResistanceCalculationTypes
        {
            IsDefinedByDesign = 0,
            IsDefinedByVentSurvey = 1,
            IsUserDefined = 2
        }

        public const double MaxRibResistance = 1000000;

        public const string HasSmokeFieldName = "Airflow.HasSmoke";

        public const string NetRibFieldName = "AirflowNet.Rib";

        public static readonly int PlanPositionCodeValue = 1001;

        /// <summary>
        /// Writes only the flag key; the length itself goes through SetUserDefinedLength, which
        /// leaves this flag untouched.
        /// </summary>
        public static void SetRibLengthIsUserDefined(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.RibLengthIsUserDefined"] = value.ToString();
        }

        public static void SetUserDefinedLength(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // For example, 125.5 is stored as "125.5" whatever the current culture's decimal
            // separator is.
            rib.CustomFields["Airflow.UserDefinedRibLength"] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetRibTypeId(this IRib rib, Guid? ribTypeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // A null id assigns null to the key instead of a Guid string; a Guid is written in its
            // default hyphenated "D" format.
            rib.CustomFields["Airflow.RibTypeId"] = ribTypeId.HasValue ? ribTypeId.Value.ToString() : null;
        }

        public static void SetCrossSectionTypeId(this IRib rib, Guid? crossSectionTypeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.CrossSectionTypeId"] = crossSectionTypeId.HasValue ? crossSectionTypeId.Value.ToString() : null;
        }

        public static void SetCrossSectionArea(this IRib rib, double crossSectionArea)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // The key text, parentheses included, has to match exactly whatever code later reads
            // this field.
            rib.CustomFields["Airflow.CrossSectionArea()"] = crossSectionArea.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetUserDefinedPerimeter(this IRib rib, double perimeter)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.Perimeter"] = perimeter.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetAirResistanceCalculationType(this IRib rib, AirResistanceCalculationTypes type)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // The enum is cast to int before formatting, so IsUserDefined is stored as "2" rather
            // than its name.
            rib.CustomFields["Airflow.AirResistanceCalculationType"] = ((int)type).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetSurfaceTypeId(this IRib rib, Guid? surfaceTypeId)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.SurfaceTypeId"] = surfaceTypeId.HasValue ? surfaceTypeId.Value.ToString() : null;
        }

        public static void SetUserDefinedAlpha(this IRib rib, double alpha)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.Alpha"] = alpha.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetUserDefinedResistance(this IRib rib, double resistance)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            // The value is stored as given; MaxRibResistance is not applied here.
            rib.CustomFields["Airflow.UserDefinedResistance"] = resistance.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public static void SetVentSurveyQ(this IRib rib, double q)
        {
            rib.CustomFields["Airflow.DepressionSurveyDischarge"] = q.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Flag counterpart of SetUserDefinedDepressionDelta; the two keys are written
        /// independently.
        /// </summary>
        public static void SetDepressionDeltaIsUserDefined(this IRib rib, bool value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.DepressionDeltaIsUserDefined"] = value.ToString();
        }

        public static void SetUserDefinedDepressionDelta(this IRib rib, double value)
        {
            if (rib == null)
            {
                throw new ArgumentNullException("rib");
            }

            rib.CustomFields["Airflow.UserDefinedDepressionDelta"] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
