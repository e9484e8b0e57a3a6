/*
 * Places a heat source along a rib as fractions of the rib length. SourceStartAndEnd turns a
 * source length and a relative centre into a start and end fraction, pushing the interval back
 * inside 0..1 when it runs past either end. SourcePartLength then gives the share of a rib part
 * that this interval covers.
 */
namespace BRASAREX.Heat
{
    internal static class SourceHelpers
    {
        public static void SourceStartAndEnd(
            double ribLength,
            double sourceLength, 
            double sourceLocation,
            out double sourceStart, 
            out double sourceEnd)
        {
            sourceStart = 0;
            sourceEnd = 1.0;
            
            // sourceStart is still 0 here, so this tests ribLength > 0; otherwise the whole rib,
            // 0..1, is returned.
            if (sourceStart < ribLength)
            {
                // Example: rib 100, source 20, location 0.5 gives centre 50 and an interval of 0.4
                // to 0.6.
                double center = sourceLocation * ribLength;

                if (center - sourceLength / 2 < 0)
                {
                    // Pinned to the start: location 0.05 gives 0 to 20 / 100 = 0.2.
                    sourceEnd = sourceLength / ribLength;
                }
                else if (center + sourceLength / 2 > ribLength)
                {
                    // Pinned to the end: the interval keeps its length and ends at 1.
                    sourceStart = 1.0 - sourceLength / ribLength;
                }
                else
                {
                    sourceStart = sourceLocation - sourceLength / (2 * ribLength);
                    sourceEnd = sourceLocation + sourceLength / (2 * ribLength);
                }
            }
        }

        /// <summary>
        /// Gives 0 with no overlap and 1 when the part is fully covered. Example: part 0.3..0.5 and
        /// source 0.4..0.6 give (0.5 - 0.4) / 0.2 = 0.5.
        /// </summary>
        public static double SourcePartLength(
            double partStart,
            double partEnd,
            double sourceStart,
            double sourceEnd)
        {
            if (partEnd <= sourceStart)
                return 0;

            if (partStart >= sourceEnd)
                return 0;
            
            if (sourceStart <= partStart && partEnd <= sourceEnd)
                return 1;
            
            if (partStart <= sourceStart && sourceEnd <= partEnd)
                return (sourceEnd - sourceStart) / (partEnd - partStart);
            
            if (sourceEnd > partEnd)
                return (partEnd - sourceStart) / (partEnd - partStart);

            return (sourceEnd - partStart) / (partEnd - partStart);
        }
    }
}
