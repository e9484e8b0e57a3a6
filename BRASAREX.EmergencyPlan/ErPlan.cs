/*
 * Static holder for emergency-plan view state shared across the module: the view mode, rescue
 * party and position, display switches, and the smoke and explosion source parameters. The static
 * constructor starts in Escapeways mode with zero smoke-spreading duration. Every other value
 * keeps its default (null, false or zero) until it is set.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan
{
    internal static class ErPlan
    {

        static ErPlan()
        {
            ViewMode = ViewModes.Escapeways;
            SmokeSpreadingDuration = 0;
        }

        public enum ViewModes
        {
            Escapeways, RescueRoutes
        }

        public static ViewModes ViewMode { get; set; }

        public static string RescuePartyId { get; set; }

        public static INode CurrentPosition { get; set; }

        public static bool DisplayFindingCriticalHeatPower { get; set; }

        public static bool DisplayExplosionWave { get; set; }

        public static double SmokeSpreadingDuration { get; set; }

        /// <summary>
        /// The smoke source is given as a segment plus an offset; the explosion source below uses
        /// the same pairing.
        /// </summary>
        public static IRibSegment SmokeSourceRibSegment { get; set; }
        public static double SmokeSourceRibSegmentOffset { get; set; }

        public static IRibSegment ExplosionWaveSourceRibSegment { get; set; }
        public static double ExplosionWaveSourceRibSegmentOffset { get; set; }

        public static double ExplosionRibOffset { get; set; }

        /// <summary>
        /// Давление взрыва
        /// </summary>
        public static double ExplosionPressure { get; set; }

    }
}
