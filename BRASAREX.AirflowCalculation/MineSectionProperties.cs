/*
 * Extension methods that keep the air-model results of a mine section as strings in its
 * CustomFields, one key per quantity. Getters treat a missing or empty entry as a default value
 * and parse anything else with the invariant culture. Setters also write with the invariant
 * culture, so values round-trip whatever the user's locale. Recirculation and used air are stored
 * as fractions, not percentages.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Globalization;

namespace BRASAREX.AirflowCalculation
{
    static class MineSectionProperties
    {
        public static double ModelRecirculation(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            // A null entry becomes an empty string, so the single empty check below covers both
            // cases.
            var recirculation = mineSection.CustomFields["Air.Recirculation"] ?? "";

            if (!string.IsNullOrEmpty(recirculation))
            {
                // A stored "0.25" parses as 0.25 whatever the current locale, while text that is
                // not a number makes double.Parse throw.
                return double.Parse(recirculation, CultureInfo.InvariantCulture);
            }

            // A missing recirculation entry counts as none.
            return 0;
        }

        public static void SetModelRecirculation(this MineSection mineSection, double recirculation)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            // E.g. 0.125 is stored as "0.125", with a point even where the locale uses a comma.
            mineSection.CustomFields["Air.Recirculation"] = recirculation.ToString(CultureInfo.InvariantCulture);
        }

        public static double ModelUsedAir(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var usedAir = mineSection.CustomFields["Air.UsedAir"] ?? "";

            if (!string.IsNullOrEmpty(usedAir))
            {
                return double.Parse(usedAir, CultureInfo.InvariantCulture);
            }

            return 0;
        }

        public static void SetModelUsedAir(this MineSection mineSection, double usedAir)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            mineSection.CustomFields["Air.UsedAir"] = usedAir.ToString(CultureInfo.InvariantCulture);
        }

        public static double ModelLeaks(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var leaks = mineSection.CustomFields["Air.Leaks"] ?? "";

            if (!string.IsNullOrEmpty(leaks))
            {
                return double.Parse(leaks, CultureInfo.InvariantCulture);
            }

            return 0;
        }

        public static void SetModelLeaks(this MineSection mineSection, double value)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            // Unlike the leakage factor, leaks are written without a range check, so zero or
            // negative values are stored as given.
            mineSection.CustomFields["Air.Leaks"] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static double ModelLeakageFactor(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var leakageFactor = mineSection.CustomFields["Air.LeakageK"] ?? "";

            if (!string.IsNullOrEmpty(leakageFactor))
            {
                return double.Parse(leakageFactor, CultureInfo.InvariantCulture);
            }

            // Unlike the other getters, a missing factor defaults to 1, the no-leakage value,
            // which matches the floor the setter enforces.
            return 1;
        }

        public static void SetModelLeakageFactor(this MineSection mineSection, double leakageFactor)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            // A factor below 1 is rejected with ArgumentOutOfRangeException before anything is
            // written, so the stored field keeps its previous value.
            if (leakageFactor < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(leakageFactor));
            }

            mineSection.CustomFields["Air.LeakageK"] = leakageFactor.ToString(CultureInfo.InvariantCulture);
        }

        public static bool AirPollution(this MineSection mineSection)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            var airPollution = mineSection.CustomFields["Air.Pollution"] ?? "";

            // Only the exact text "True" counts, so "False", "true" or any other text reads as not
            // polluting.
            return !string.IsNullOrEmpty(airPollution) && airPollution == "True";
        }

        public static void SetAirPollution(this MineSection mineSection, bool airPollution)
        {
            if (mineSection == null)
            {
                throw new ArgumentNullException(nameof(mineSection));
            }

            // Writes "True" or "False", matching the exact comparison in AirPollution.
            mineSection.CustomFields["Air.Pollution"] = airPollution ? "True" : "False";
        }
    }
}
