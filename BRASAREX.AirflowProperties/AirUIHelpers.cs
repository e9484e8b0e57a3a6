/*
 * Formats a calculation error for display as a positive number whose rounding precision grows as
 * the value shrinks, always printed with the invariant culture's dot separator.
 */
using System;
using System.Globalization;

namespace BRASAREX.AirflowProperties
{

    public static class AirUIHelpers
    {
        public static string ConvertResultErrorToString(this double resultError)
        {
            resultError = Math.Abs(resultError);
            // The thresholds are strict, so 1.0 falls to the next branch and is rounded to one
            // decimal. For example, -0.0234 becomes 0.0234, passes the 0.01 test and yields
            // "0.02". Values at or below 0.00001 are printed unrounded.
            if (resultError > 1)
                return Math.Round(resultError,0).ToString(CultureInfo.InvariantCulture);

            if (resultError > 0.1)
                return Math.Round(resultError, 1).ToString(CultureInfo.InvariantCulture);

            if (resultError > 0.01)
                return Math.Round(resultError, 2).ToString(CultureInfo.InvariantCulture);

            if (resultError > 0.001)
                return Math.Round(resultError, 3).ToString(CultureInfo.InvariantCulture);

            if (resultError > 0.0001)
                return Math.Round(resultError, 4).ToString(CultureInfo.InvariantCulture);

            if (resultError > 0.00001)
                return Math.Round(resultError, 5).ToString(CultureInfo.InvariantCulture);

            return resultError.ToString(CultureInfo.InvariantCulture);
        }

    }
}
