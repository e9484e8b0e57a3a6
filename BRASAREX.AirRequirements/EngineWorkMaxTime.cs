/*
 * Holds the maximum engine work times for CO and NOx, each of which may be absent, and reduces
 * them to one limit. MinValue is positive infinity when neither time is set. Otherwise it is the
 * smaller set time, or the only set time, rounded to 3 decimals.
 */
namespace BRASAREX.AirRequirements
{
    using System;

    /// <summary>
    /// Максимальное время работы ДВС по газам CO и NOx
    /// </summary>
    public sealed class EngineWorkMaxTime
    {
        public EngineWorkMaxTime(Tuple<double?, double?> gasValues)
        {
            // A null tuple leaves both times null, so MinValue reports infinity.
            if (gasValues != null)
            {
                CoMaxTime = gasValues.Item1;
                NoxMaxTime = gasValues.Item2;
            }
        }

        public double? CoMaxTime { get; }

        public double? NoxMaxTime { get; }

        /// <summary>
        /// Наименьшее из допустимых времен (бесконечность, если ни одно не задано)
        /// </summary>
        public double? MinValue
        {
            get
            {
                if (CoMaxTime == null && NoxMaxTime == null)
                {
                    return double.PositiveInfinity;
                }

                if (CoMaxTime != null && NoxMaxTime != null)
                {
                    // For example, CO 12.34567 and NOx 20 give 12.346.
                    return Math.Round(Math.Min(CoMaxTime.Value, NoxMaxTime.Value), 3);
                }

                if (CoMaxTime != null)
                {
                    return Math.Round(CoMaxTime.Value, 3);
                }

                // Reached only when NOx alone is set, since the earlier branches cover both-null,
                // both-set and CO-only.
                return Math.Round(NoxMaxTime.Value, 3);
            }
        }
    }
}
