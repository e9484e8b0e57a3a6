/*
 * Holds a fixed registry of barrier codes as plain DxfBarrier objects and supports lookup by code.
 * Barriers exposes the list, BarrierCodes projects its codes in declaration order, and
 * GetBarrierByCode searches it from the start.
 */
using BRASAREX.CadIntegration.Barriers;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.CadIntegration.Entities
{
    public static class BarrierTypes
    {
        /// <summary>
        /// Returns the shared static list itself rather than a copy, so adding or removing entries
        /// through it changes what BarrierCodes and GetBarrierByCode see.
        /// </summary>
        public static List<DxfBarrier> Barriers => _barriers;

        /// <summary>
        /// Builds a new list on every access, in declaration order, starting 93, 30, 94.
        /// </summary>
        public static List<int> BarrierCodes =>
            _barriers
                .Select(s => s.BarrierCode)
                .ToList();

        public static DxfBarrier GetBarrierByCode(int code)
        {
            // Returns null for a code not in the list. The 38 codes are distinct, so at most one
            // entry can match; for example, 97 finds the entry declared right after 110.
            return _barriers.FirstOrDefault(f => f.BarrierCode == code);
        }

        /// <summary>
        /// Every entry is a base DxfBarrier with only BarrierCode set, not a DxfBarrier93 or
        /// DxfBarrier97. The order here is the order BarrierCodes reports.
        /// </summary>
        private static readonly List<DxfBarrier> _barriers =
            new List<DxfBarrier>
            {
                new DxfBarrier() {BarrierCode = 93},
                new DxfBarrier() {BarrierCode = 30},
                new DxfBarrier() {BarrierCode = 94},
                new DxfBarrier() {BarrierCode = 95},
                new DxfBarrier() {BarrierCode = 61},
                new DxfBarrier() {BarrierCode = 102},
                new DxfBarrier() {BarrierCode = 103},
                new DxfBarrier() {BarrierCode = 104},
                new DxfBarrier() {BarrierCode = 105},
                new DxfBarrier() {BarrierCode = 106},
                new DxfBarrier() {BarrierCode = 8},
                new DxfBarrier() {BarrierCode = 67},
                new DxfBarrier() {BarrierCode = 68},
                new DxfBarrier() {BarrierCode = 66},
                new DxfBarrier() {BarrierCode = 114},
                new DxfBarrier() {BarrierCode = 72},
                new DxfBarrier() {BarrierCode = 74},
                new DxfBarrier() {BarrierCode = 115},
                new DxfBarrier() {BarrierCode = 75},
                new DxfBarrier() {BarrierCode = 116},
                new DxfBarrier() {BarrierCode = 113},
                new DxfBarrier() {BarrierCode = 40},
                new DxfBarrier() {BarrierCode = 9},
                new DxfBarrier() {BarrierCode = 107},
                new DxfBarrier() {BarrierCode = 108},
                new DxfBarrier() {BarrierCode = 109},

                new DxfBarrier() {BarrierCode = 110},
                new DxfBarrier() {BarrierCode = 97},
                new DxfBarrier() {BarrierCode = 98},
                new DxfBarrier() {BarrierCode = 99},
                new DxfBarrier() {BarrierCode = 100},
                new DxfBarrier() {BarrierCode = 101},
                new DxfBarrier() {BarrierCode = 29},

                new DxfBarrier() {BarrierCode = 90},
                new DxfBarrier() {BarrierCode = 89},
                new DxfBarrier() {BarrierCode = 91},
                new DxfBarrier() {BarrierCode = 92},
                new DxfBarrier() {BarrierCode = 135}
            };
    }
}
