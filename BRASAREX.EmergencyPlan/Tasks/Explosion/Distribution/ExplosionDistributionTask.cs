/*
 * Computes how blast overpressure spreads from an explosion point along a chain of ribs. Calculate
 * finds the combustion-zone length, takes the zone pressure from the input or from a quadratic fit
 * chosen by mixture type, then walks the track. It records the peak pressure per node and, per
 * bulkhead, whether its pressure reaches its destruction energy. GetServiceRibObjects turns the
 * ribs into ordered ExplodedNetRib segment records (skipped, inside the zone, beyond it) with
 * bulkheads and junction angles. The overpressure walks then feed each segment's outlet pressure
 * into the next one's inlet. The static direction flag and ErPlan hold state shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Media3D;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.AirflowProperties;
using static BRASAREX.WelmeRen.Common.CommonUtils;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution
{
    /// <summary>
    ///   <para>Выполняет расчет распределений давления в горных выработках вследствие взрыва.</para>
    /// </summary>
    public sealed class ExplosionDistributionTask
    {
        /// <summary>
        /// Direction of travel through the first rib of the track: true means its segments are
        /// walked from FromNode towards ToNode, false means in reverse. It is static, so the last
        /// value set by SetRibsTrackStartWithFromNode or FindRibTrack applies to every later call
        /// on any instance. CalculateRibsTrackLength, GetDimensionlessLengthByPath,
        /// GetServiceRibObjects and both overpressure walks read it instead of taking it as an
        /// argument.
        /// </summary>
        private static bool _ribsTrackStartWithFromNode;

        /// <summary>
        /// A bulkhead whose looked-up destruction energy compares exactly equal to this value gets
        /// no entry in the construction result of CalculateOverpressure; every other value is
        /// compared against the pressure before the bulkhead.
        /// </summary>
        private const double MinBulkheadEnergyOfDestruction = 1e-6;

        /// <summary>
        /// Максимальное давление во фронте фазы "горение" в тракте, анапази до 1.6 МПа.
        /// </summary>
        public const double MaxExplosionPressure = 1.6;

        /// <summary>
        /// Безопасное давление разрушения выработки.
        /// </summary>
        public const double SafeExplosionPressureBreak = 0.006;

        [DllImport("Kernel32")]
        private static extern void AllocConsole();

        /// <summary>
        /// Returns false, so every block it guards, including console output, colour changes and
        /// AddLogInFile calls, is skipped; the calculated values do not depend on it.
        /// </summary>
        private static bool IsDebugMode => false;

        /// <summary>
        /// Выполняет расчет распределения давления при взрыве.
        /// </summary>
        /// <param name="explosionDistributionParams">Параметры взрыва.</param>
        /// <param name="startWithFromNode">Если равно true, значит алгоритм начинает отсчет с FromNode</param>
        /// <returns>Рассчитанные значения.</returns>
        public (IDictionary<Guid, double> Overpressure, IDictionary<Guid, bool> ConstructionPressure) Calculate(
            [NotNull] ExplosionDistributionParams explosionDistributionParams, bool startWithFromNode = false)
        {
            #region Подзадача 1. Опредление тракта выработок.

            if (explosionDistributionParams == null) throw new ArgumentNullException(nameof(explosionDistributionParams));

            // The track must hold at least one rib, because First and Last throw on an empty
            // sequence; endTrackRib and startTrackRibLength feed only the debug output.
            var ribTrack = explosionDistributionParams.ExplosionPath;
            var startTrackRib = ribTrack.First();
            var endTrackRib = ribTrack.Last();
            // Must run before every step below, since the dimensionless-length and overpressure
            // methods read the static direction flag, not the startWithFromNode argument.
            SetRibsTrackStartWithFromNode(startWithFromNode);

            // The offset is in metres from the start rib's FromNode; GetServiceRibObjects converts
            // it to the distance walked before the explosion point when the flag is false.
            double explodedRibOffset = explosionDistributionParams.ExplodedRibOffset; // Смещение точки взрыва от начальной точки 
            var explosiveMixtureType = explosionDistributionParams.ExplosiveMixtureType ?? throw new ArgumentNullException("explosionDistributionParams.ExplosiveMixtureType");
            // The same distance is computed again inside GetCalculatedExplosionParams from the
            // same inputs, so the value used for the zone pressure matches the one passed to
            // CalculateOverpressure below.
            double combustibleMixtureAirDistance = CalculateCombustibleMixtureAirDistance(explosionDistributionParams); // Считаем расстояние до границы раздела "горючая смесь - воздух"

            double startTrackRibLength = startTrackRib.RealLength();

            if (IsDebugMode)
            {
                Console.WriteLine();
                Console.WriteLine("Отладочная консоль алгоритма расчёта избыточного давления при распространении ударных волн в горных выработках.");
                Console.WriteLine($"Время начала: {DateTime.Now:u}");
                Console.WriteLine();

                Console.WriteLine("Входные параметры:");
                Console.ForegroundColor = ConsoleColor.Yellow;
                Console.WriteLine(
                    $"    Выработка, где начинается тракт (со взрывом): {startTrackRib}" +
                    $" (длина - {startTrackRibLength} м.)");

                Console.WriteLine($"    Начальный узел выработки со взрывом, от которого указано смещение: {startTrackRib.FromNode}");
                Console.WriteLine($"    Смещение взрыва(начальной точки тракта) от начального узла начальной выработки: {Math.Round(explodedRibOffset, 3)} м.");

                Console.WriteLine($"    Выработка, где кончается тракт: {endTrackRib}");
                Console.WriteLine($"    Тип взрывающейся смеси: {explosiveMixtureType.Name}");
                Console.WriteLine($"    Расстояние до границы раздела \"горючая смесь-воздух\": {combustibleMixtureAirDistance} м.");
                Console.ForegroundColor = ConsoleColor.White;
            }

            #region Подзадача 1.1 Постоение графа

            if (IsDebugMode) Console.ForegroundColor = ConsoleColor.White;

            #endregion Подзадача 1.1 Постоение графа

            #endregion Подзадача 1. Опредление тракта выработок.

            #region Подзадача 4. Опредление давления в зоне горения

            if (IsDebugMode)
            {
                Console.WriteLine();
                Console.WriteLine("Подзадача 1: Определение давления в зоне горения.");
                Console.ForegroundColor = ConsoleColor.Yellow;
            }

            var distributionParams = GetCalculatedExplosionParams(explosionDistributionParams);

            // The zone pressure is written to the static ErPlan.ExplosionPressure and then read
            // back for the overpressure walk, so anything reading ErPlan afterwards sees the value
            // of the latest calculation.
            ErPlan.ExplosionPressure = CalculateExplosionPressure(distributionParams);

            #endregion

            #region Подзадача 5. Опредление давлений УВ в горных выработках после прекращения горения

            if (IsDebugMode)
            {
                Console.ForegroundColor = ConsoleColor.White;
                Console.WriteLine();
                Console.WriteLine("Подзадача 2: Определение давлений УВ в горных выработках после прекращения горения.");
                Console.ForegroundColor = ConsoleColor.Yellow;
            }

            // The track is copied to an array so the walk can index it; the first dictionary is
            // keyed by node Id, the second by bulkhead Id with true when the pressure before the
            // bulkhead reached its destruction energy.
            var (overpressure, constructionPressure) = CalculateOverpressure(ribTrack.ToArray(),
                ErPlan.ExplosionPressure, explodedRibOffset, combustibleMixtureAirDistance);

            if (IsDebugMode)
            {
                // Выводим результат
                Console.WriteLine("    Итоговый массив значений:");
                foreach (var pair in overpressure)
                {
                    Console.WriteLine($"        Id выработки: {pair.Key} , давление {pair.Value} Па");
                }
            }

            #endregion

            if (IsDebugMode) Console.ForegroundColor = ConsoleColor.White;
            return (overpressure, constructionPressure);
        }

        /// <summary>
        ///   <para>Устанавливает направление алгоритма отсчета.</para>
        /// </summary>
        /// <param name="startWithFromNode">Если равно true, значит алгоритм начинает отсчет с FromNode</param>
        public static void SetRibsTrackStartWithFromNode(bool startWithFromNode = false) => _ribsTrackStartWithFromNode = startWithFromNode;

        /// <summary>
        ///   <para>Возвращает расстояние в метрах до границы раздела "горючая смесь-воздух".</para>
        /// </summary>
        public double CalculateCombustibleMixtureAirDistance(
            [NotNull] ExplosionDistributionParams explosionDistributionParams)
        {
            // Only the first rib of ExplosionPath is used here, for its cross-section area in the
            // explosive-matter case.
            var explosionRib = explosionDistributionParams.ExplosionPath.First();

            var isInitialEnergy = explosionDistributionParams.ExplosionSetupType is StandartAlgorithmExplosionEnergySetupType;
            var isExplosiveMatter = explosionDistributionParams.ExplosionSetupType is StandartAlgorithmExplosionMatterSetupType;

            // Half of the supplied distance is the default, kept when the setup type is neither of
            // the two checked below. Example: a supplied 80 m gives 40 m.
            double combustibleMixtureAirDistance = explosionDistributionParams.CombustibleMixtureAirDistance / 2;

            double explosionRibCrossSectionArea = BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(explosionRib);
            // The energy setup type zeroes the distance; CalculateExplosionPressure then returns
            // ExplosionInitialPressure before checking the distance, because IsCalculateByHand is
            // true for that same setup type.
            if (isInitialEnergy)
                combustibleMixtureAirDistance = 0;

            // For the explosive-matter setup type the distance is mass times heat of combustion
            // divided by 1.752 times the first rib's cross-section area. Example: mass 2, heat
            // 4000 and area 10 give 8000 / 17.52 ≈ 456.6. A zero area yields infinity or NaN
            // rather than an exception.
            if (isExplosiveMatter)
                combustibleMixtureAirDistance = explosionDistributionParams.ExplosivesMass *
                                                explosionDistributionParams.HeatOfCombustion /
                                                (1.752 * explosionRibCrossSectionArea);

            return combustibleMixtureAirDistance;
        }

        /// <summary>
        ///   <para>Производит расчет зоны взрыва для каждого сегмента тракта.</para>
        /// </summary>
        private void CalculateExplosionZonePath(ExplodedNetRib[] ribTrack, IRib startRib, double explodedRibOffsetPercent, double explosionPressure, bool ribsTrackStartWithFromNode)
        {
            // Если тракт начинатся со стороны FromNode, то уравниваем начальное положение зоны взрыва с положением взрыва.
            // В противном случое, конечное положение зоны взрыва с положением взрыва.
            var explosionZoneStart = RibProperties.ExplosionZoneStart(startRib);
            // Zone start and end are fractions of the rib length measured from FromNode, from 0 to
            // 1, kept in RibProperties; explodedRibOffsetPercent uses the same scale. Min and Max
            // only widen the stored zone, so a larger zone already on the start rib is kept.
            var explosionZoneEnd = RibProperties.ExplosionZoneEnd(startRib);
            if (ribsTrackStartWithFromNode)
            {
                explosionZoneStart = Math.Min(explosionZoneStart, explodedRibOffsetPercent);
            }
            else
            {
                explosionZoneEnd = Math.Max(explosionZoneEnd, explodedRibOffsetPercent);
            }

            RibProperties.SetExplosionZoneStart(startRib, explosionZoneStart);
            RibProperties.SetExplosionZoneEnd(startRib, explosionZoneEnd);

            // previousRib starts as the start rib, so the first segments belonging to it are not
            // treated as a change of rib.
            var previousRib = startRib;
            ExplodedNetRib previousSegmentInfo = null;

            // originalLength sums the lengths of non-skipped segments and, after the first of
            // them, is corrected to count from the explosion point. distance sums every segment,
            // skipped ones included, in the finally block.
            double originalLength = 0;
            bool firstSegment = false;
            double distance = 0;

            // i is incremented only after the try block finishes normally, so the continue for a
            // skipped segment and the final break both bypass it; it counts the non-skipped
            // segments handled so far and is compared with the full track length below.
            int i = 0;

            foreach (var segmentInfo in ribTrack)
            {
                var rib = segmentInfo.OriginalRibSegment.Rib;

                try
                {
                    if (segmentInfo.IsSkipped)
                        continue;

                    originalLength += segmentInfo.Length;

                    if (!firstSegment)
                    {
                        // diff is the distance from the first non-skipped segment's start to the
                        // explosion point: the explosion position along the travel direction (pct,
                        // or 1 − pct when reversed, times the rib length) minus the skipped length
                        // already passed. Example: rib 100 m, pct 0.3, forward, 20 m skipped gives
                        // diff 10. originalLength then holds only the part after the explosion.
                        var diff = startRib.RealLength()
                                   * (segmentInfo.IsReversedDirection
                                       ? 1 - explodedRibOffsetPercent
                                       : explodedRibOffsetPercent) - distance;

                        if (Math.Abs(diff) < 0)
                        {
                            throw new Exception("Math.Abs(diff) < 0");
                        }

                        originalLength -= diff;

                        firstSegment = true;
                    }

                    // A StartSegmentInfo of (0, 0) marks a segment lying wholly inside the
                    // combustion zone; GetServiceRibObjects sets a nonzero value only on the
                    // segment where the zone ends, which is handled in the else branch.
                    if (segmentInfo.StartSegmentInfo.length == 0 && segmentInfo.StartSegmentInfo.pressure == 0)
                    {
                        // On entering a new rib, the previous rib's zone is extended to its far
                        // end and the new rib's zone begins at its entry end. The entry node's
                        // AccidentExplosionPressure is raised to the zone pressure if lower, so a
                        // node reached by several tracks keeps the largest value.
                        var isSameRib = rib == previousRib;
                        if (!isSameRib)
                        {
                            var endNode = rib.FromNode;
                            if (!segmentInfo.IsReversedDirection)
                            {
                                RibProperties.SetExplosionZoneEnd(previousRib, 1);
                                RibProperties.SetExplosionZoneStart(rib, 0);
                            }
                            else
                            {
                                endNode = rib.ToNode;
                                RibProperties.SetExplosionZoneStart(previousRib, 0);
                                RibProperties.SetExplosionZoneEnd(rib, 1);
                            }

                            var explosionPressureFromNode = RibEndNodeProperties.AccidentExplosionPressure(endNode);
                            RibEndNodeProperties.SetAccidentExplosionPressure(endNode, Math.Max(explosionPressure, explosionPressureFromNode));
                        }
                        previousRib = rib;
                        previousSegmentInfo = segmentInfo;
                        // At the track's last segment by the i count the zone is extended to the
                        // rib's far end and that far node gets the zone pressure too. For an
                        // unchanged rib the direction comes from the flag argument; for a newly
                        // entered rib it comes from the segment's IsReversedDirection.
                        if (i >= ribTrack.Length - 1)
                        {
                            var remainingFactEndNode = ribsTrackStartWithFromNode ? rib.ToNode : rib.FromNode;
                            if (isSameRib)
                            {
                                if (ribsTrackStartWithFromNode)
                                {
                                    RibProperties.SetExplosionZoneEnd(rib, 1);
                                }
                                else
                                {
                                    RibProperties.SetExplosionZoneStart(rib, 0);
                                }
                            }
                            else
                            {
                                if (!segmentInfo.IsReversedDirection)
                                {
                                    remainingFactEndNode = rib.ToNode;
                                    RibProperties.SetExplosionZoneEnd(rib, 1);
                                }
                                else
                                {
                                    remainingFactEndNode = rib.FromNode;
                                    RibProperties.SetExplosionZoneStart(rib, 0);
                                }
                            }
                            var explosionPressure2 = RibEndNodeProperties.AccidentExplosionPressure(remainingFactEndNode);
                            RibEndNodeProperties.SetAccidentExplosionPressure(remainingFactEndNode, Math.Max(explosionPressure, explosionPressure2));
                        }
                    }
                    else
                    {
                        // This is the segment where the zone ends; previousSegmentInfo falls back
                        // to it when no in-zone segment came before, so the direction test below
                        // has a value to read.
                        if (previousSegmentInfo == null)
                            previousSegmentInfo = segmentInfo;

                        // When the zone ends in a rib other than the previous one, the previous
                        // rib is filled to its far end, judged by the previous segment's
                        // direction, and the new rib's zone is opened at its entry end, mirroring
                        // the in-zone branch.
                        if (rib != previousRib)
                        {
                            if (!previousSegmentInfo.IsReversedDirection)
                            {
                                RibProperties.SetExplosionZoneEnd(previousRib, 1);
                            }
                            else
                            {
                                RibProperties.SetExplosionZoneStart(previousRib, 0);
                            }

                            var endNode = rib.FromNode;
                            if (!segmentInfo.IsReversedDirection)
                            {
                                RibProperties.SetExplosionZoneStart(rib, 0);
                            }
                            else
                            {
                                endNode = rib.ToNode;
                                RibProperties.SetExplosionZoneEnd(rib, 1);
                            }

                            var explosionPressureFromNode = RibEndNodeProperties.AccidentExplosionPressure(endNode);
                            RibEndNodeProperties.SetAccidentExplosionPressure(endNode, Math.Max(explosionPressure, explosionPressureFromNode));
                        }

                        // segmentInfoDistance starts as the combustion-zone length from the
                        // explosion point; segmentIfoSegments are all track segments of this rib
                        // in track order, and their summed length is the denominator of the zone
                        // fraction.
                        var segmentInfoDistance = segmentInfo.StartSegmentInfo.length;
                        var segmentIfoSegments = ribTrack.Where(r => r.OriginalRibSegment.Rib == rib).ToList();
                        var segmentRibInfoLength = segmentIfoSegments.Sum(s => s.Length);

                        // On the start rib the fraction combines the rib's track length,
                        // originalLength, the lengths of this rib's later segments and the zone
                        // length, then is mirrored when reversed. Example: one 100 m segment,
                        // explosion at 0.3, zone 20 m: originalLength is 70, so (100 − 70 + 20) /
                        // 100 = 0.5, which is 30 m plus 20 m.
                        if (rib == startRib)
                        {
                            var prevSegmentInfoIndex = segmentIfoSegments.IndexOf(segmentInfo);
                            var prevSegmentInfoLength = 0D;

                            if (segmentIfoSegments.Count != 0)
                                prevSegmentInfoLength = segmentIfoSegments.Skip(prevSegmentInfoIndex + 1).Sum(r => r.Length);

                            var endZoneCalculatingPercent = (segmentRibInfoLength - (originalLength + prevSegmentInfoLength) + segmentInfoDistance) / segmentRibInfoLength;
                            if (segmentInfo.IsReversedDirection)
                            {
                                endZoneCalculatingPercent = 1 - endZoneCalculatingPercent;
                            }

                            // A fraction outside 0..1 means the track lengths and the zone length
                            // disagree, and the exception stops the walk before any zone bound is
                            // written for this rib.
                            if (endZoneCalculatingPercent > 1 || endZoneCalculatingPercent < 0)
                            {
                                throw new Exception("percent > 1 || percent < 0");
                            }
                            var ribExplosionZoneStart = RibProperties.ExplosionZoneStart(rib);
                            var ribExplosionZoneEnd = RibProperties.ExplosionZoneEnd(rib);
                            if (!segmentInfo.IsReversedDirection)
                            {
                                RibProperties.SetExplosionZoneEnd(rib, Math.Max(ribExplosionZoneEnd, endZoneCalculatingPercent));
                            }
                            else
                            {
                                RibProperties.SetExplosionZoneStart(rib, Math.Min(ribExplosionZoneStart, endZoneCalculatingPercent));
                            }
                        }
                        else
                        {
                            // For other ribs, subtracting the track length before this segment
                            // leaves how far into this segment the zone ends; adding this rib's
                            // earlier segments turns it into a distance from the entry end.
                            // Example: segments 30 m and 40 m, zone ending 10 m into the second:
                            // (10 + 30) / 70 ≈ 0.571, or 0.429 from FromNode when reversed.
                            segmentInfoDistance -= originalLength - segmentInfo.Length;
                            if (segmentInfoDistance < 0)
                            {
                                throw new Exception("endExplosionZoneLength < 0");
                            }

                            var line = segmentIfoSegments.IndexOf(segmentInfo);
                            // Если текущий сегмент не первый. К текущей длине начала взрывной зоны "добавляем" длину предыдущих сегментов
                            if (line != 0)
                            {
                                var time = segmentIfoSegments.Take(line).Sum(r => r.Length);
                                segmentInfoDistance += time;
                            }

                            var endZoneCalculatingPercent = segmentInfoDistance / segmentRibInfoLength;
                            if (segmentInfo.IsReversedDirection)
                            {
                                endZoneCalculatingPercent = 1 - endZoneCalculatingPercent;
                            }

                            if (endZoneCalculatingPercent > 1 || endZoneCalculatingPercent < 0)
                            {
                                throw new Exception("percent > 1 || percent < 0");
                            }

                            if (!segmentInfo.IsReversedDirection)
                            {
                                RibProperties.SetExplosionZoneEnd(rib, endZoneCalculatingPercent);
                            }
                            else
                            {
                                RibProperties.SetExplosionZoneStart(rib, endZoneCalculatingPercent);
                            }
                        }

                        // Only one segment ends the combustion zone, so the walk stops here; the
                        // finally block still adds its length to distance.
                        break;
                    }
                }
                finally
                {
                    distance += segmentInfo.Length;
                }

                i++;
            }
        }

        #region Вспомогательные методы

        /// <summary>
        ///   <para>Вычисляет суммарную длину тракта с учётом смещения положения точки взрыва</para>
        /// </summary>
        /// <param name="ribTrack">Тракт распространения ударной волны</param>
        /// <param name="explodedRibOffset">Смещение точки взрыва</param>
        public static double CalculateRibsTrackLength(
            [NotNull] IRib[] ribTrack,
            double explodedRibOffset)
        {
            if (ribTrack == null)
                throw new ArgumentNullException(nameof(ribTrack));

            // Total real length of all ribs minus the part of the first rib lying behind the
            // explosion point, rounded to three decimals. Example: ribs 100 m and 50 m, offset 30
            // m: with the flag true 150 − 30 = 120; with it false 150 − (100 − 30) = 80.
            double ribTrackLength = ribTrack.Sum(r => r.RealLength());

            if (_ribsTrackStartWithFromNode)
            {
                ribTrackLength -= explodedRibOffset;
            }
            else
            {
                var length = ribTrack[0].RealLength();
                ribTrackLength -= length - explodedRibOffset;
            }

            ribTrackLength = Math.Round(ribTrackLength, 3);

            if (IsDebugMode) Console.WriteLine($"    Длина тракта с учётом смещения точки взрыва: {ribTrackLength} м.");

            return ribTrackLength;
        }

        /// <summary>
        ///   <para>
        ///     Устанавливает точку взрыва(ударной волны), выбранную курсором мыши и подсчитывает положение точки взрыва на
        ///     выработке.
        ///   </para>
        /// </summary>
        public static void SetExplosionLocation(IRib explosionRib, Point mousePosition)
        {
            // ClosestSegment returns the segment nearest the clicked point and, through the out
            // argument, the nearest point on it; the offset inside that segment is the distance
            // from the segment's FromNode location to that point. Both are stored in ErPlan first
            // because CalculateExplosionRibOffset reads them from there.
            var closestSegment = explosionRib.ClosestSegment(mousePosition, out Point closestSegmentPoint4D);
            ErPlan.ExplosionWaveSourceRibSegment = closestSegment;
            ErPlan.ExplosionWaveSourceRibSegmentOffset = closestSegment.FromNode.Location.DistanceTo(closestSegmentPoint4D);

            var explosionRibOffset = CalculateExplosionRibOffset(explosionRib);
            // The offset is stored only when it fits within the rib's real length; when it does
            // not, the exception leaves ErPlan.ExplosionRibOffset unchanged while the source
            // segment and its offset have already been updated.
            if (explosionRibOffset > explosionRib.RealLength())
            {
                throw new Exception("explosionRibOffset exceeds rib length");
            }

            ErPlan.ExplosionRibOffset = explosionRibOffset;
        }

        /// <summary>
        /// Нахождение безразмерной длины активного участка горения.
        /// </summary>
        /// <param name="distributionParams">Параметры для распределения давлений УВ.</param>
        /// <returns>Безразмерная длина активного участка горения.</returns>
        private double GetDimensionlessLengthByPath([NotNull] CalculateExplosionParams distributionParams)
        {
            if (distributionParams == null)
                throw new ArgumentNullException(nameof(distributionParams));

            var ribTrack = distributionParams.RibTrack;
            var explodedRibOffset = distributionParams.ExplodedRibOffset;
            var combustibleMixtureAirDistance = distributionParams.CombustibleMixtureAirDistance;

            // waveFrontDynamicPressure holds the running sum of dimensionless lengths, not a
            // pressure; distance is the part of the combustion length already covered.
            double waveFrontDynamicPressure = 0;
            double distance = 0;

            if (IsDebugMode) Console.WriteLine("    Нахождение безразмерной длины активного участка горения:");

            var ribs = ribTrack ?? ribTrack.ToArray();
            for (int index = 0; index < ribs.Length; index++)
            {
                // Ribs are consumed only until the covered length reaches the combustion-zone
                // distance, so a zero distance gives a result of 0 and later ribs add nothing.
                if (distance >= combustibleMixtureAirDistance)
                    break;

                var rib = ribs[index];
                var ribLength = rib.RealLength();

                double explosionLength;

                if (index == 0)
                {    /* Задача выполняется для только части выработки(участка).
                      * Значит используем такое значение, как смещение точки взрыва от начала выработки.
                      * so mean we got just part of the rib(cut).
                      * So we use that value which allows us to get offset from the begining of the rib to the location point of explosion.
                     */
                    if (_ribsTrackStartWithFromNode)
                    {
                        // With the flag true the segment walk runs from FromNode, so the part of
                        // the first rib beyond the explosion point is its length minus the offset;
                        // otherwise it is the offset itself.
                        explosionLength = ribLength - explodedRibOffset;
                    }
                    else
                    {
                        explosionLength = explodedRibOffset;
                    }
                }
                else
                {
                    explosionLength = ribLength;
                }

                // The last contributing rib is cut at the zone boundary. Example: zone 50 m, first
                // rib 100 m, offset 30 m, flag true: the 70 m piece is cut to 50 m.
                if (distance + explosionLength > combustibleMixtureAirDistance)
                {
                    explosionLength = combustibleMixtureAirDistance - distance;
                }

                distance += explosionLength;

                // Each piece is divided by the hydraulic diameter 4 × area / perimeter. Continuing
                // the example with area 12 and perimeter 14: diameter 48 / 14 ≈ 3.43, so about
                // 14.6 is added to the sum.
                var hydraulicDiameter = 4 * BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(rib) / BRASAREX.AirflowProperties.RibProperties.CalculatePerimeter(rib);
                var ribDimensionlessLength = explosionLength / hydraulicDiameter;

                if (IsDebugMode)
                {
                    Console.WriteLine($"        Участок зоны взрыва(выработка): {rib}");
                    Console.WriteLine($"            Длина L(числитель): {explosionLength} м.");
                    Console.WriteLine($"            Приведенный диаметр dпр(знаменатель): {hydraulicDiameter} м.");
                    Console.WriteLine($"            L участка: {ribDimensionlessLength}");
                }

                // Складывалим безразмерные длины участков.
                // Add distance of different segments.
                waveFrontDynamicPressure += ribDimensionlessLength;
            }

            if (IsDebugMode) Console.WriteLine($"    Безразмерная длина, L: {waveFrontDynamicPressure}");

            return waveFrontDynamicPressure;
        }

        /// <summary>
        /// Извлечение необходимых параметров для распределений давлений УВ.
        /// </summary>
        /// <param name="explosionParams">Параметры взрыва.</param>
        /// <returns>Параметры для распределений давлений УВ.</returns>
        public CalculateExplosionParams GetCalculatedExplosionParams(ExplosionDistributionParams explosionParams)
        {
            // The energy setup type maps to IsCalculateByHand and the matter setup type to
            // IsCalculateByMass; the combustion distance is recomputed so the params object
            // carries the same value Calculate passes on.
            var isCalculateByHand = explosionParams.ExplosionSetupType is StandartAlgorithmExplosionEnergySetupType;
            var isCalculateByMass = explosionParams.ExplosionSetupType is StandartAlgorithmExplosionMatterSetupType;

            var combustibleMixtureAirDistance = CalculateCombustibleMixtureAirDistance(explosionParams);

            var distributionParams = new CalculateExplosionParams
            {
                RibTrack = explosionParams.ExplosionPath,
                ExplodedRibOffset = explosionParams.ExplodedRibOffset,
                ExplosiveMixtureType = explosionParams.ExplosiveMixtureType,
                CombustibleMixtureAirDistance = combustibleMixtureAirDistance,
                HeatOfCombustion = explosionParams.HeatOfCombustion,
                ExplosivesMass = explosionParams.ExplosivesMass,
                IsCalculateByMass = isCalculateByMass,
                IsCalculateByHand = isCalculateByHand,
                ExplosionInitialPressure = explosionParams.ExplosionInitialPressure
            };

            return distributionParams;
        }
        /// <summary>
        /// Определение избыточного давления в зоне взрыва по номограмме 1.1.
        /// </summary>
        /// <param name="distributionParams">Параметры для распределения давлений УВ.</param>
        /// <returns>Избыточное давление в зоне взрыва.</returns>
        public double CalculateExplosionPressure([NotNull] CalculateExplosionParams distributionParams)
        {
            if (distributionParams == null) throw new ArgumentNullException(nameof(distributionParams));

            var ribTrack = distributionParams.RibTrack;
            var explosiveMixtureType = distributionParams.ExplosiveMixtureType;
            var combustibleMixtureAirDistance = distributionParams.CombustibleMixtureAirDistance;

            // Вычисляем избыточное давление ударной волны в зоне взрыва

            if (ribTrack == null) throw new ArgumentNullException(nameof(ribTrack));

            // The energy setup type returns the supplied pressure unchanged and before the
            // distance check, which matters because CalculateCombustibleMixtureAirDistance sets
            // the distance to 0 for that type.
            if (distributionParams.IsCalculateByHand)
            {
                return distributionParams.ExplosionInitialPressure;
            }

            // Every other setup type needs a positive distance; zero or a negative value throws
            // before the dimensionless length is computed.
            if (combustibleMixtureAirDistance <= 0)
            {
                throw new Exception("Расстояние до границы раздела \"горючая смесь - воздух\" задано неправильно");
            }

            var length = GetDimensionlessLengthByPath(distributionParams);

            return GetExplosionPressure(length, explosiveMixtureType);
        }

        /// <summary>
        /// Определение давления путем аппроксимации значений давлений с номограммы 1.1.
        /// </summary>
        /// <param name="length">Дистанция между зоной взрыва и границей горючей смеси( Безразмерная длина активного участка горения).</param>
        /// <param name="explosiveMixtureType">Тип взрывной смеси.</param>
        /// <returns>Давление в зоне взрыва.</returns>
        private double GetExplosionPressure(double length, ExplosiveMixtureTypeBase explosiveMixtureType)
        {
            // Dimensionless lengths of 65 or more return MaxExplosionPressure directly; shorter
            // ones use the quadratic for the mixture type. Example: length 10 on the methane curve
            // gives 0.0139854 + 0.10029102 + 0.147994542 ≈ 0.262.
            if (length >= 65)
            {
                if (IsDebugMode) Console.WriteLine("    Приблизительное избыточное давление в зоне взрыва (по графику 1.1): 1.6 МПа");

                return MaxExplosionPressure;
            }

            double pressure;
            // Methane with coal dust has its own curve, while methane and explosives share the
            // methane curve; any other type, and a null type because no type pattern matches null,
            // falls to the default and throws ArgumentOutOfRangeException.
            switch (explosiveMixtureType)
            {
                case MethaneAndCoalDustExplosiveMixtureType _:
                    pressure = PressureByLWhenMethaneAndCoal(length);
                    break;

                case MethaneExplosiveMixtureType _:
                case ExplosivesMixtureType _:
                    pressure = PressureByLWhenMethane(length);
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(explosiveMixtureType));
            }

            if (IsDebugMode) Console.WriteLine($"    Приблизительное избыточное давление в зоне взрыва (по графику 1.1): {pressure} МПа");
            return pressure;
        }

        /// <summary>
        /// Quadratic in the dimensionless length; at length 0 it returns its constant term,
        /// 0.147994542.
        /// </summary>
        private static double PressureByLWhenMethane(double length)
            => 0.000139854 * length * length + 0.010029102 * length + 0.147994542;

        /// <summary>
        /// Coal-dust curve of the same form. Example: length 10 gives 0.0183389 + 0.14076536 +
        /// 0.164436924 ≈ 0.3235.
        /// </summary>
        private static double PressureByLWhenMethaneAndCoal(double length)
            => 0.000183389 * length * length + 0.014076536 * length + 0.164436924;

        /// <summary>
        ///   <para>Производит распредление давлений п выработкам для тракта.</para>
        /// </summary>
        /// <param name="ribTrack">Тракт</param>
        /// <param name="explosionPressure">Давление во фронте взрывного процесса</param>
        /// <param name="explodedRibOffset">Смещение взрыва</param>
        /// <param name="combustibleMixtureAirDistance">Расстояние до границы раздела "горючая смесь - воздух"</param>
        private static (IDictionary<Guid, double> Overpressure, Dictionary<Guid, bool> ConstructionPressure) CalculateOverpressure(
            IReadOnlyList<IRib> ribTrack,
            double explosionPressure,
            double explodedRibOffset,
            double combustibleMixtureAirDistance)
        {
            if (IsDebugMode)
            {
                var builder = new List<string> { "===================================================", $"Проверяемый маршрут:" };
                foreach (var rib in ribTrack)
                {
                    var ribName = !string.IsNullOrEmpty(rib.DisplayName) ? rib.DisplayName : "Не задано";

                    builder.Add("     " + ribName);
                }

                AddLogInFile(builder, true);
            }
            // serviceRibObjects holds one record per segment of every rib in travel order, skipped
            // ones before the explosion point included; the loop depends on that order, because
            // each handled record writes its outlet pressure into the next one.
            var serviceRibObjects = GetServiceRibObjects(ribTrack, explosionPressure, explodedRibOffset, combustibleMixtureAirDistance);
            var result = new Dictionary<Guid, double>();
            var constructionTightnessResult = new Dictionary<Guid, bool>();
            var firstRib = ribTrack.FirstOrDefault();
            // ribEndNode starts at the first rib's entry node and, from the first segment on,
            // points at the far end of the rib being walked, which is where that rib's results are
            // written. An empty track never gets here, since GetServiceRibObjects calls First on
            // it.
            var ribEndNode = _ribsTrackStartWithFromNode
                ? firstRib?.FromNode
                : firstRib?.ToNode;

            IRib prevRib = null;
            for (int index = 0; index < serviceRibObjects.Length; index++)
            {
                var serviceRibObject = serviceRibObjects[index];
                if (!serviceRibObject.IsSkipped)
                {
                    // Считаем падение давления на участке
                    var ribSegmentPressure = Math.Abs(serviceRibObject.StartPressure.Pressure) < 0.0001 ? 0 : serviceRibObject.CalculatePressureOverRibSegmentAndGetPressureAfterLinking();
                    var nextIndex = index + 1;
                    // Both the next record's start pressure and its StartExplosionPressure are set
                    // here, so the next iteration begins from this segment's result.
                    if (nextIndex != serviceRibObjects.Length)
                    {
                        var nextSegment = serviceRibObjects[nextIndex];
                        nextSegment.StartPressure.Pressure = ribSegmentPressure;
                        nextSegment.StartExplosionPressure = ChangeStartExplosionPressure(serviceRibObject, ribSegmentPressure);
                    }

                    serviceRibObject.IsProcessed = true;

                    // Дальше пишем результат в массив
                    var ribSegmentStartPoint = serviceRibObject.OriginalRibSegment.FromNode.Id;
                    var ribSegmentEndPoint = serviceRibObject.OriginalRibSegment.ToNode.Id;

                    var startPressure = serviceRibObject.StartPressure.Pressure;
                    var endPressure = serviceRibObject.EndPressure.Pressure;

                    /* Если enedNode и текущая выработка не смежные, значит мы находимся в повороте, 
                     * и в таком случае записываем максимальное значение, которое было до первого конца
                     * Они у нас зациклены и поэтому мы по очереди проверяем начало и конец. */
                    if (prevRib != serviceRibObject.OriginalRibSegment.Rib)
                    {
                        // On entering a new rib, the node shared with the previous rib gets this
                        // segment's start pressure, kept as the maximum of any earlier value; the
                        // first rib has no previous rib and records nothing at this point.
                        if (prevRib != null)
                        {
                            if (ribEndNode.Id == ribSegmentStartPoint)
                            {
                                if (result.ContainsKey(ribSegmentStartPoint))
                                    result[ribSegmentStartPoint] = Math.Max(startPressure, result[ribSegmentStartPoint]);
                                else result.Add(ribSegmentStartPoint, startPressure);
                            }

                            if (ribEndNode.Id == ribSegmentEndPoint)
                            {
                                if (result.ContainsKey(ribSegmentEndPoint))
                                    result[ribSegmentEndPoint] = Math.Max(startPressure, result[ribSegmentEndPoint]);
                                else result.Add(ribSegmentEndPoint, startPressure);
                            }
                        }

                        prevRib = serviceRibObject.OriginalRibSegment.Rib;
                        // Flipping by Id keeps ribEndNode at the far end in travel direction.
                        // Example: a first rib walked from FromNode A to ToNode B starts with A
                        // and becomes B; on the next rib B is the entry node and flips to that
                        // rib's other end.
                        ribEndNode = ribEndNode.Id == prevRib.FromNode.Id ? prevRib.ToNode : prevRib.FromNode;
                    }

                    // Only a segment touching the far node writes to it, so each rib contributes
                    // the end pressure of its last segment there, again as a maximum over visits.
                    if (ribEndNode.Id == ribSegmentStartPoint)
                    {
                        if (result.ContainsKey(ribSegmentStartPoint))
                            result[ribSegmentStartPoint] = Math.Max(endPressure, result[ribSegmentStartPoint]);
                        else result.Add(ribSegmentStartPoint, endPressure);
                    }

                    if (ribEndNode.Id == ribSegmentEndPoint)
                    {
                        if (result.ContainsKey(ribSegmentEndPoint))
                            result[ribSegmentEndPoint] = Math.Max(endPressure, result[ribSegmentEndPoint]);
                        else result.Add(ribSegmentEndPoint, endPressure);
                    }

                    // Each bulkhead recorded on the segment is looked up by item code; its result
                    // is kept per bulkhead Id and combined with OR, so one visit reaching the
                    // destruction energy is enough for true.
                    foreach (var bulkhead in serviceRibObject.Bulkheads)
                    {
                        var bulkheadEnergy = BulkheadEnergyOfDestructionService.Default.EnergyOfDestruction(bulkhead.RibItemCode);

                        // Only an exact match with MinBulkheadEnergyOfDestruction is excluded;
                        // otherwise true means PressureBefore is greater than or equal to the
                        // destruction energy.
                        if (bulkheadEnergy.EnergyOfDestruction.CompareTo(MinBulkheadEnergyOfDestruction) != 0)
                        {
                            //Если давление на перемычке больше чем давление разрушения
                            var constructionTightness = bulkhead.PressureBefore.CompareTo(bulkheadEnergy.EnergyOfDestruction) >= 0;
                            if (constructionTightnessResult.ContainsKey(bulkhead.Id))
                                constructionTightnessResult[bulkhead.Id] = constructionTightnessResult[bulkhead.Id] || constructionTightness;
                            else
                                constructionTightnessResult.Add(bulkhead.Id, constructionTightness);
                        }
                    }
                    if (IsDebugMode)
                    {
                        var ribName = !string.IsNullOrEmpty(serviceRibObject.OriginalRibSegment.Rib.DisplayName)
                            ? serviceRibObject.OriginalRibSegment.Rib.DisplayName
                            : "Не задано";
                        var segmentParams = serviceRibObject.ToString();
                        var debugData = new List<string> { $"Отладочная информация для выработки {ribName} сегмент {serviceRibObject.OriginalRibSegment.Index.ToString(CultureInfo.InvariantCulture)}:", segmentParams };
                        debugData.Add("Падение давления:");
                        foreach (var pressure in serviceRibObject.ResultPressures)
                        {
                            debugData.Add($"     {pressure.Key.ToString(CultureInfo.InvariantCulture)} м - {(pressure.Value * 1000).ToString(CultureInfo.InvariantCulture)} КПа");
                        }
                        AddLogInFile(debugData, true);
                    }
                }
            }

            if (IsDebugMode)
            {
                Console.WriteLine("    Расчёты сегментов по пути тракта:");
                Console.WriteLine();
                var color = Console.ForegroundColor;
                Console.ForegroundColor = ConsoleColor.DarkYellow;
                foreach (var segmentConstructionTightnessResult in serviceRibObjects)
                {
                    Console.WriteLine(segmentConstructionTightnessResult);
                }
                Console.ForegroundColor = color;
            }

            return (result, constructionTightnessResult);
        }
        /// <summary>
        ///   <para>Производит распредление давлений п выработкам для тракта.</para>
        /// </summary>
        /// <param name="ribTrack">Тракт</param>
        /// <param name="explosionPressure">Давление во фронте взрывного процесса</param>
        /// <param name="explodedRibOffset">Смещение взрыва</param>
        /// <param name="combustibleMixtureAirDistance">Расстояние до границы раздела "горючая смесь - воздух"</param>
        public static (ExplodedNetRib[] SegmentInfos, IDictionary<string, Tuple<Guid, double>> Overpressure) CalculateOverpressureByPath(
            IReadOnlyList<IRib> ribTrack,
            double explosionPressure,
            double explodedRibOffset,
            double combustibleMixtureAirDistance)
        {
            // Same walk as CalculateOverpressure without bulkhead results, but keyed by node and
            // rib pair: node Id, previous rib Id and following rib Id joined by hyphens, with a
            // value pairing the node Id and the maximum pressure. The segment records come back
            // too, with pressures already filled in.
            var serviceRibObjects = GetServiceRibObjects(ribTrack, explosionPressure, explodedRibOffset, combustibleMixtureAirDistance);
            var result = new Dictionary<string, Tuple<Guid, double>>();
            var firstRib = ribTrack.FirstOrDefault();
            var ribEndNode = _ribsTrackStartWithFromNode
                ? firstRib?.FromNode
                : firstRib?.ToNode;

            IRib prevRib = null;
            for (int index = 0; index < serviceRibObjects.Length; index++)
            {
                var serviceRibObject = serviceRibObjects[index];
                if (!serviceRibObject.IsSkipped)
                {
                    // Считаем падение давления на участке
                    var ribSegmentPressure = Math.Abs(serviceRibObject.StartPressure.Pressure) < 0.0001 ? 0 : serviceRibObject.CalculatePressureOverRibSegmentAndGetPressureAfterLinking();
                    var nextIndex = index + 1;
                    // Holds the Id of the rib owning the next record, which is the same rib for
                    // inner segments; it stays empty for the last record, giving a key that ends
                    // in a hyphen.
                    var nextOriginalRibSegment = string.Empty;
                    if (nextIndex != serviceRibObjects.Length)
                    {
                        var nextSegment = serviceRibObjects[nextIndex];
                        nextSegment.StartPressure.Pressure = ribSegmentPressure;
                        nextOriginalRibSegment = nextSegment.OriginalRibSegment.Rib.Id.ToString();
                        nextSegment.StartExplosionPressure = ChangeStartExplosionPressure(serviceRibObject, ribSegmentPressure);
                    }
                    serviceRibObject.IsProcessed = true;

                    // Дальше пишем результат в массив
                    var segment = serviceRibObject.OriginalRibSegment;
                    var originalRib = segment.Rib;
                    var ribSegmentStartPoint = segment.FromNode.Id;
                    var ribSegmentEndPoint = segment.ToNode.Id;
                    //Начало и конец
                    var startPressure = serviceRibObject.StartPressure.Pressure;
                    var endPressure = serviceRibObject.EndPressure.Pressure;

                    /* Если enedNode и текущая выработка не смежные, значит мы находимся в повороте, 
                     * и в таком случае записываем максимальное значение, которое было до первого конца
                     * Они у нас зациклены и поэтому мы по очереди проверяем начало и конец. */
                    if (prevRib != originalRib)
                    {
                        if (prevRib != null)
                        {
                            if (ribEndNode.Id == ribSegmentStartPoint)
                            {
                                // At a junction the key uses the rib left and the rib entered, so
                                // one node reached from different ribs gets separate entries.
                                // Example: node N between ribs R1 and R2 gives the key N-R1-R2.
                                var segmentResultKey = ribSegmentStartPoint.ToString() + "-" + prevRib.Id + "-" + originalRib.Id;
                                if (result.ContainsKey(segmentResultKey))
                                    result[segmentResultKey] = new Tuple<Guid, double>(ribSegmentStartPoint, Math.Max(startPressure, result[segmentResultKey].Item2));
                                else result.Add(segmentResultKey, new Tuple<Guid, double>(ribSegmentStartPoint, startPressure));
                            }

                            if (ribEndNode.Id == ribSegmentEndPoint)
                            {
                                var segmentResultKey = ribSegmentEndPoint.ToString() + "-" + prevRib.Id + "-" + originalRib.Id;
                                if (result.ContainsKey(segmentResultKey))
                                    result[segmentResultKey] = new Tuple<Guid, double>(ribSegmentEndPoint, Math.Max(startPressure, result[segmentResultKey].Item2));
                                else result.Add(segmentResultKey, new Tuple<Guid, double>(ribSegmentEndPoint, startPressure));
                            }
                        }

                        prevRib = originalRib;
                        ribEndNode = ribEndNode.Id == prevRib.FromNode.Id ? prevRib.ToNode : prevRib.FromNode;
                    }

                    if (ribEndNode.Id == ribSegmentStartPoint)
                    {
                        // Far-end entries are keyed with the next record's rib, so a rib's exit
                        // node is stored under the pair it leads into.
                        var segmentResultKey = ribSegmentStartPoint.ToString() + "-" + prevRib.Id + "-" + nextOriginalRibSegment;
                        if (result.ContainsKey(segmentResultKey))
                            result[segmentResultKey] = new Tuple<Guid, double>(ribSegmentStartPoint, Math.Max(endPressure, result[segmentResultKey].Item2));
                        else result.Add(segmentResultKey, new Tuple<Guid, double>(ribSegmentStartPoint, endPressure));
                    }

                    if (ribEndNode.Id == ribSegmentEndPoint)
                    {
                        var segmentResultKey = ribSegmentEndPoint.ToString() + "-" + prevRib.Id + "-" + nextOriginalRibSegment;
                        if (result.ContainsKey(segmentResultKey))
                            result[segmentResultKey] = new Tuple<Guid, double>(ribSegmentEndPoint, Math.Max(endPressure, result[segmentResultKey].Item2));
                        else result.Add(segmentResultKey, new Tuple<Guid, double>(ribSegmentEndPoint, endPressure));
                    }
                }
            }

            return (serviceRibObjects, result);
        }
        /// <summary>
        /// Records flagged IsDefaultACalculation or IsContinueACalculation hand on the last
        /// bulkhead's NextPressure, or their own StartExplosionPressure when they have no bulkhead;
        /// all others hand on the pressure after linking.
        /// </summary>
        private static double ChangeStartExplosionPressure(ExplodedNetRib serviceRibObject, double pressureAfterLink)
            => serviceRibObject.IsDefaultACalculation || serviceRibObject.IsContinueACalculation
                ? serviceRibObject.Bulkheads.LastOrDefault()?.NextPressure ?? serviceRibObject.StartExplosionPressure
                : pressureAfterLink;

        /// <summary>
        /// Merges each non-skipped record's ResultCoalDustConcentration into one map keyed by
        /// distance, keeping the largest concentration for a distance seen more than once, and
        /// marks those records processed.
        /// </summary>
        private static IDictionary<double, double> CalculateCoalDustConcentration(ExplodedNetRib[] serviceRibObjects)
        {
            var result = new Dictionary<double, double>();
            for (int index = 0; index < serviceRibObjects.Length; index++)
            {
                var serviceRibObject = serviceRibObjects[index];
                if (!serviceRibObject.IsSkipped)
                {
                    serviceRibObject.IsProcessed = true;
                    foreach (var coalConc in serviceRibObject.ResultCoalDustConcentration)
                    {
                        if (result.ContainsKey(coalConc.Key))
                            result[coalConc.Key] = Math.Max(coalConc.Value, result[coalConc.Key]);
                        else result.Add(coalConc.Key, coalConc.Value);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// расчт скорости волны
        /// </summary>
        /// <param name="pressureByLength">Расчитанный наконец-то массив давлений</param>
        /// <returns>Значения скоростей волн в точках в порядке возрастания расстояний от взрыва</returns>
        private static IDictionary<double, double> CalculatePercussionWaveVelocity(IDictionary<double, double> pressureByLength) =>
            pressureByLength.ToDictionary(pair => pair.Key, pair => 340.0 * Math.Sqrt((Math.Pow(10, 5) + 0.86 * pair.Value * Math.Pow(10, 6)) / Math.Pow(10, 5)));

        /// <summary>
        /// Concentrations below 7.3 give 0; from 7.3 up the velocity grows with the logarithm of
        /// concentration / 7.3. Example: 14.6 gives 67.4 × ln 2 ≈ 46.7, and exactly 7.3 gives 0.
        /// </summary>
        private static IDictionary<double, double> CalculateFireVelocity(IDictionary<double, double> coalDustConcentrationByLength) =>
            coalDustConcentrationByLength.ToDictionary(pair => pair.Key, pair => pair.Value < 7.3 ? 0 : 67.4 * Math.Log(pair.Value / 7.3));

        /// <summary>
        /// Builds one ExplodedNetRib per segment of every rib in travel order and classifies it.
        /// Segments before the explosion point are skipped, and those up to the combustion boundary
        /// carry the zone pressure. Later ones carry their distance from the explosion with
        /// pressure 0 for the overpressure walk to fill. Consecutive ribs must share a node,
        /// otherwise an exception is thrown.
        /// </summary>
        private static ExplodedNetRib[] GetServiceRibObjects(IReadOnlyList<IRib> ribTrack, double explosionZonePressure, double explodedRibOffset, double combustibleMixtureAirDistance)
        {
            var explodedRibOffsetRecorded = false;

            double previousSegmentLength = 0;
            var firstRib = ribTrack.First();

            // Converts the offset from a distance measured from FromNode into the distance walked
            // before reaching the explosion point when the first rib is walked in reverse.
            // Example: rib 100 m, offset 30 m gives 70 m.
            if (!_ribsTrackStartWithFromNode)
                explodedRibOffset = firstRib.RealLength() - explodedRibOffset;

            var result = new List<ExplodedNetRib>();

            // idxDistInExpZone is the distance from the explosion point to the end of the current
            // segment while inside the zone, and 0 until the explosion segment is found.
            // distOverall sums segment lengths before that, and combustibleMixtureDistance
            // continues the distance beyond the zone. fristSegmentOchExpZoneRecorded turns true
            // once the zone-ending segment is recorded.
            double idxDistInExpZone = 0;
            double distOverall = 0;
            bool fristSegmentOchExpZoneRecorded = false;
            double combustibleMixtureDistance = 0;
            bool cmarRecorded = false;
            IRibEndNode lastRibFactEndNode = null;

            for (int index = 0; index < ribTrack.Count; index++)
            {
                var rib = ribTrack[index];
                bool nodeWasReversed = false;
                IEnumerable<IRibSegment> segments;

                // выработка со взрывом
                if (rib == firstRib && !cmarRecorded)
                {
                    try
                    {
                        if (_ribsTrackStartWithFromNode)
                        {
                            segments = rib.Segments.ToArray();
                        }
                        else
                        {
                            segments = rib.Segments.Reverse().ToArray();
                            nodeWasReversed = true;
                        }
                    }
                    finally
                    {
                        cmarRecorded = true;
                    }
                }
                //Если начальный узел(точка взрыва) выработки равен FromNode предыдущей выработки
                else if (lastRibFactEndNode == rib.FromNode)
                {
                    segments = rib.Segments.ToArray();
                }
                //Если начальный узел(точка взрыва) выработки равен ToNode предыдущей выработки
                else if (lastRibFactEndNode == rib.ToNode)
                {
                    segments = rib.Segments.Reverse().ToArray();
                    nodeWasReversed = true;
                }
                else
                {
                    throw new Exception("lastRibFactEndNode != rib.FromNode && lastRibFactEndNode != rib.ToNode");
                }

                foreach (var segment in segments)
                {
                    double segmentLength = segment.RealLength();

                    var segmentSeviceInfo = new ExplodedNetRib(segment, combustibleMixtureAirDistance);

                    // Если выработка со взрывом. explodedRibOffset - смещение точки взрыва от начальной точки 

                    //Вход тракта и вход взрывной выработки совпадают.
                    //Начальное положение взрыва уже расчитано.
                    //Расчитаем коненое положение для зоны взрыва .
                    if (idxDistInExpZone != 0)
                    {
                        // Избыточное давление рассчитано выше.
                        // Теперь у нас есть зона воздействия для текущей выработки.
                        // Будем считать ее от старта до окончания текущей выработки.
                        if (fristSegmentOchExpZoneRecorded)
                        {
                            // Beyond the combustion zone each record's start and end are its
                            // distances from the explosion point, with pressure 0 that
                            // CalculateOverpressure replaces with the previous segment's outlet
                            // pressure.
                            segmentSeviceInfo.StartPressure = new TwoValue<double, double>(combustibleMixtureDistance, 0);
                            segmentSeviceInfo.EndPressure = new TwoValue<double, double>(combustibleMixtureDistance + segmentLength, 0
                            );
                            combustibleMixtureDistance += segmentLength;
                        }

                        else
                        {
                            // Still inside the zone: the segment starts at the zone pressure and
                            // idxDistInExpZone advances to its end.
                            segmentSeviceInfo.StartPressure = new TwoValue<double, double>(idxDistInExpZone, explosionZonePressure);
                            idxDistInExpZone += segmentLength;

                            // When the zone length fits within the distance reached, the boundary
                            // falls in this segment. It gets StartSegmentInfo, an end with
                            // pressure 0, and BeforeExplosionSegmentsLength, the length of earlier
                            // zone segments. Otherwise the segment lies wholly in the zone, keeps
                            // the zone pressure at both ends and is marked processed, which
                            // excludes it from the outlet links built below.
                            if (combustibleMixtureAirDistance <= idxDistInExpZone)
                            {
                                if (!explodedRibOffsetRecorded)
                                {
                                    segmentSeviceInfo.ExplodedRibOffset = explodedRibOffset;
                                    explodedRibOffsetRecorded = true;
                                }
                                // Мы не можем расчитать конечное избыточное давление, так как нам неизвестно какие давления будут на перемычках.
                                // Поэтому ждем пока будет работать алгоритм распространения ударных волн.
                                segmentSeviceInfo.BeforeExplosionSegmentsLength = previousSegmentLength;
                                segmentSeviceInfo.StartSegmentInfo = (combustibleMixtureAirDistance, explosionZonePressure);
                                fristSegmentOchExpZoneRecorded = true;

                                combustibleMixtureDistance = idxDistInExpZone;
                                segmentSeviceInfo.EndPressure = new TwoValue<double, double>(combustibleMixtureDistance, 0);
                            }
                            else
                            {
                                explodedRibOffsetRecorded = true;
                                segmentSeviceInfo.EndPressure = new TwoValue<double, double>(idxDistInExpZone, explosionZonePressure);
                                //Мы закончим на этом сегменте
                                segmentSeviceInfo.IsProcessed = true;

                                previousSegmentLength += segmentSeviceInfo.Length;
                            }
                        }
                    }
                    else
                    {
                        // Взрыв не на этой выработки выработки, ее расчиаем обычным методом, то есть считаем сколько потеряем по дороге, увеличивается дистанция горения в тракте.
                        distOverall += segmentLength;
                        // The explosion segment is the first whose cumulative end reaches the
                        // converted offset, and idxDistInExpZone becomes the part of it beyond the
                        // explosion point. Example: segments 40 m and 60 m, offset 70 m: the
                        // second is chosen with 30 m beyond. An offset exactly on a segment end
                        // gives 0, which keeps the next segment in this branch too.
                        if (idxDistInExpZone == 0 && explodedRibOffset <= distOverall)
                        {
                            // Пришли ко взрыв. выработки.
                            // Определяем стартовое давление.
                            segmentSeviceInfo.StartPressure = new TwoValue<double, double>(0, explosionZonePressure);
                            idxDistInExpZone = distOverall - explodedRibOffset;

                            // With a zone no longer than that remainder, which always holds for
                            // the energy setup type whose zone distance is 0, the boundary lies in
                            // the explosion segment itself.
                            if (combustibleMixtureAirDistance <= idxDistInExpZone)
                            {
                                // explodedRibOffsetRecorded is already true once an in-zone
                                // segment has passed, so ExplodedRibOffset is stored only when the
                                // zone ends in the explosion segment.
                                if (!explodedRibOffsetRecorded)
                                {
                                    segmentSeviceInfo.ExplodedRibOffset = explodedRibOffset;
                                    explodedRibOffsetRecorded = true;
                                }

                                segmentSeviceInfo.BeforeExplosionSegmentsLength = previousSegmentLength;
                                segmentSeviceInfo.StartSegmentInfo = (combustibleMixtureAirDistance, explosionZonePressure);
                                fristSegmentOchExpZoneRecorded = true;

                                var pressure = new TwoValue<double, double>(idxDistInExpZone, 0
                                );
                                combustibleMixtureDistance = idxDistInExpZone;
                                segmentSeviceInfo.EndPressure = pressure;
                            }
                            else
                            {
                                explodedRibOffsetRecorded = true;
                                var pressure = new TwoValue<double, double>(idxDistInExpZone, explosionZonePressure);
                                segmentSeviceInfo.EndPressure = pressure;
                                segmentSeviceInfo.IsProcessed = true;

                                previousSegmentLength += segmentSeviceInfo.Length;
                            }
                        }
                        else
                        {
                            // Если мы не дошли до взрывной выработки, то переходим к следующему сегменту.
                            segmentSeviceInfo.IsProcessed = true;
                            segmentSeviceInfo.IsSkipped = true;
                        }
                    }

                    // Direction is copied onto every record, skipped ones included, because
                    // CalculateExplosionZonePath reads IsReversedDirection per segment.
                    segmentSeviceInfo.IsReversedDirection = nodeWasReversed;
                    // Outlet links are built only for records still open, that is the zone-ending
                    // segment and the segments beyond the zone.
                    if (!segmentSeviceInfo.IsSkipped && !segmentSeviceInfo.IsProcessed)
                    {
                        // The last segment of a rib in travel direction links to every other rib
                        // at the rib's far node; any other segment links only to the next segment
                        // of the same rib.
                        if ((nodeWasReversed && segment.IsFirst) || (!nodeWasReversed && segment.IsLast))
                        {
                            //если проверяемая выработка не последняя
                            if (index != ribTrack.Count - 1)
                            {
                                var ribFactEndNode = !nodeWasReversed ? rib.ToNode : rib.FromNode;
                                var temp = !nodeWasReversed ? segment.ToNode : segment.FromNode;
                                // The segment's far node must match the rib's far node by Id,
                                // otherwise an exception without a message is thrown.
                                if (ribFactEndNode.Id != temp.Id)
                                    throw new Exception();
                                var nextRib = ribTrack[index + 1];
                                var adjacentRibs =
                                    ribFactEndNode.AdjacentRibs.Where(r => r != rib)
                                                                  .Select(r =>
                                                                  {
                                                                      // For each adjacent rib the segment touching the
                                                                      // shared node is taken: its first segment if the
                                                                      // node is its FromNode, its last if its ToNode.
                                                                      // isContinue marks the rib that comes next on the
                                                                      // track.
                                                                      var adjacentRibSegment = ribFactEndNode == r.FromNode
                                                                          ? r.Segments.First()
                                                                          : ribFactEndNode == r.ToNode
                                                                              ? r.Segments.Last()
                                                                              : throw new Exception();
                                                                      var endRibSeviceInfo = new ExplodedNetRib(adjacentRibSegment, combustibleMixtureAirDistance);
                                                                      var isContinue = nextRib == r;
                                                                      var segmentRibAngle = CalculateRibAngle(segmentSeviceInfo, endRibSeviceInfo, nodeWasReversed);
                                                                      return (endRibSeviceInfo, segmentRibAngle, isContinue);
                                                                  }).ToList();

                                // EndOutRibs is assigned only when exactly one adjacent rib is the
                                // next track rib; otherwise it is not assigned here.
                                if (adjacentRibs.Count(r => r.isContinue) == 1)
                                    segmentSeviceInfo.EndOutRibs = adjacentRibs.ToArray();
                            }
                        }
                        else
                        {
                            // Выход для случаем когда "сбоку" есть еще выработки. Они были зациклены до выхода из выработки
                            var segments1 = segments.ToList();
                            var currentSegmentIndex = segments1.IndexOf(segment);
                            // segments is already ordered in travel direction, so the element
                            // after the current one is the next segment walked.
                            var nextEndRibSegment = segments1[currentSegmentIndex + 1];

                            var nextEndRibSeviceInfo = new ExplodedNetRib(nextEndRibSegment, combustibleMixtureAirDistance);

                            var ribsAngle = CalculateRibAngle(segmentSeviceInfo, nextEndRibSeviceInfo, nodeWasReversed);
                            segmentSeviceInfo.EndOutRibs = new[] { (nextEndRibSeviceInfo, ribsAngle, true) };
                        }
                    }

                    if (!segmentSeviceInfo.IsSkipped)
                    {
                        // Bulkheads are gathered for every non-skipped record but attached only
                        // once the zone-ending segment has been recorded, which may be this
                        // record; records wholly inside the zone keep none.
                        var skippedBulkheads = DefineAllBulkheadsOnSegment(segment, segmentLength, nodeWasReversed, segmentSeviceInfo, combustibleMixtureAirDistance);

                        if (fristSegmentOchExpZoneRecorded && skippedBulkheads.Count != 0)
                        {
                            segmentSeviceInfo.Bulkheads = skippedBulkheads.ToArray();
                        }
                    }

                    result.Add(segmentSeviceInfo);
                }

                // The far node in travel direction becomes the entry node that the next rib must
                // share.
                lastRibFactEndNode = nodeWasReversed ? rib.FromNode : rib.ToNode;
            }

            return result.ToArray();
        }

        private static List<BulkheadInfo> DefineAllBulkheadsOnSegment(IRibSegment segment, double segmentLength, bool nodeWasReversed, ExplodedNetRib explodedNetRib, double explodedZoneLength)
        {
            var skippedBulkheads = new List<BulkheadInfo>();
            // Items count as bulkheads by the template's IsBulkheadProperty; they are ordered by
            // relative offset ascending when walking forward and descending when reversed, so the
            // list follows travel direction.
            var bulkheads = segment.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty));
            var bulkheadItems = !nodeWasReversed ? bulkheads.OrderBy(b => b.RibSegmentRelativeOffset) : bulkheads.OrderByDescending(b => b.RibSegmentRelativeOffset);
            foreach (var bulkhead in bulkheadItems)
            {
                // Позиция на выработке - длина сегмента зная проценты позиции перемычки.
                double bulkheadPositionOnSegment = bulkhead.RibSegmentRelativeOffset * segmentLength;

                // The relative offset is measured from the segment's FromNode; in reverse it is
                // mirrored to a distance from the entry end. Example: offset 0.25 on a 40 m
                // segment is 10 m forward and 30 m reversed.
                if (nodeWasReversed)
                {
                    bulkheadPositionOnSegment = segmentLength - bulkheadPositionOnSegment;
                }

                //нужно проверить смещение(остаток после точки взрыва).
                if (explodedNetRib.StartSegmentInfo != (0, 0))
                {
                    // For the zone-ending segment, EndPressure.Length minus the zone length is the
                    // part beyond the boundary, so realLength is where the boundary lies inside
                    // the segment. Example: a segment covering 30–70 m with a 50 m zone has 20 m
                    // beyond, so bulkheads within its first 20 m are skipped.
                    var length = explodedNetRib.StartSegmentInfo.length;
                    var pressureLength = explodedNetRib.EndPressure.Length - length;
                    var realLength = segmentLength - pressureLength;
                    // Перемычка находится в зоне горения
                    if (bulkheadPositionOnSegment <= realLength) continue;
                }
                else
                {
                    // Any other segment is passed over entirely when both its start and end
                    // distances lie inside the zone.
                    var startPressure = explodedNetRib.StartPressure.Length;
                    var endPressure = explodedNetRib.EndPressure.Length;

                    // Сегмент целиком находится в зоне горения
                    if (startPressure < explodedZoneLength && endPressure < explodedZoneLength)
                        continue;
                }

                // position is the bulkhead's distance from the explosion point along the track:
                // the segment's end distance minus its length plus the position inside it. It is
                // stored as Length and must exceed the zone length for the bulkhead to be kept.
                var position = explodedNetRib.EndPressure.Length - segmentLength + bulkheadPositionOnSegment;
                //Если перемычка находится в зоне горения, то пропускаем ее
                if (position <= explodedZoneLength) continue;

                bool isSeal = false;
                double square = 0;
                // Seals get no window area; other bulkheads take their VentWindowArea, since
                // GetBulkheadVentWindowArea throws for seals.
                if (BulkheadIsSeal(bulkhead))
                {
                    isSeal = true;
                }
                else
                {
                    square = GetBulkheadVentWindowArea(bulkhead);
                }

                var bulkheadInfo = new BulkheadInfo
                {
                    Id = bulkhead.Id,
                    RibItemCode = bulkhead.ItemCode,
                    IsSeal = isSeal,
                    SegmentLength = bulkheadPositionOnSegment,
                    Length = position,
                    Square = square
                };
                skippedBulkheads.Add(bulkheadInfo);
            }

            return skippedBulkheads;
        }

        /// <summary>
        /// Рассчёт площади окна проветривания перемычки
        /// </summary>
        /// <returns>площадь окна проветривания перемычки</returns>
        private static double GetBulkheadVentWindowArea(IRibItem bulkhead)
        {
            var square = 0.0;
            // Seals, which need both the bulkhead and the seal property, are rejected with
            // InvalidOperationException; otherwise the result is 0 unless the template has
            // IsBulkheadProperty.
            if (BulkheadIsSeal(bulkhead))
            {
                throw new InvalidOperationException("Bulkhead is seal");
            }

            if (bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
            {
                square = BulkheadProperties.VentWindowArea(bulkhead);
            }

            return square;
        }

        private static bool BulkheadIsSeal(IRibItem bulkhead) 
            => bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty) &&
               bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty);

        /// <summary>
        /// Рассчёт площади окна проветривания перемычки-перегородки
        /// </summary>
        /// <returns>площадь окна проветривания перемычки-перегородки</returns>
        private static double GetSealBulkheadVentWindowArea(IRibItem bulkhead)
        {
            // The value from CalculateBulkheadR is passed as the second argument of
            // CalculateBulkheadVentWindowCrossArea, whose result is returned.
            double r = BulkheadProperties.CalculateBulkheadR(bulkhead);
            double windowCrossArea = BulkheadProperties.CalculateBulkheadVentWindowCrossArea(bulkhead, r);
            return windowCrossArea;
        }

        /// <summary>
        /// Рассчёт угла примыкания одной выработки к другой
        /// </summary>
        /// <returns>угол примыкания одной выработки к другой</returns>
        private static (double Angle, double AngleByAlgorithm) CalculateRibAngle(ExplodedNetRib mainNetRib, ExplodedNetRib secondNetRib, bool nodeWasReversed)
        {
            var mainSegment = mainNetRib.OriginalRibSegment;
            var secondSegment = secondNetRib.OriginalRibSegment;

            // The main segment is oriented by travel direction. The second is oriented to start at
            // the node matching the main segment's end by Id; when neither of its nodes matches,
            // its ToNode is taken as the start.
            IRibNode mainFromRib = !nodeWasReversed ? mainSegment.FromNode : mainSegment.ToNode;
            IRibNode mainToRib = !nodeWasReversed ? mainSegment.ToNode : mainSegment.FromNode;
            IRibNode nextFromRib = secondSegment.FromNode.Id == mainToRib.Id ? secondSegment.FromNode : secondSegment.ToNode;
            IRibNode nextToRib = secondSegment.FromNode.Id == mainToRib.Id ? secondSegment.ToNode : secondSegment.FromNode;

            // Node locations are projected through IoC.Geolocation.NorthEast with their elevation,
            // and elevation is reused as Z for the 3D angle; the planar angle appears only in the
            // debug log.
            var geolocation = IoC.Geolocation;
            var mainFromLocation = geolocation.NorthEast(mainFromRib.Location, mainFromRib.Elevation);
            var mainToLocation = geolocation.NorthEast(mainToRib.Location, mainToRib.Elevation);
            var nextFromLocation = geolocation.NorthEast(nextFromRib.Location, nextFromRib.Elevation);
            var nextToLocation = geolocation.NorthEast(nextToRib.Location, nextToRib.Elevation);
            var angle = AngleBetween2Lines(mainFromLocation, mainToLocation, nextFromLocation, nextToLocation);
            var angle3d = AngleBetween2Lines3d(new Point3D(mainFromLocation.X, mainFromLocation.Y, mainFromRib.Elevation),
                new Point3D(mainToLocation.X, mainToLocation.Y, mainToRib.Elevation),
                new Point3D(nextFromLocation.X, nextFromLocation.Y, nextFromRib.Elevation),
                new Point3D(nextToLocation.X, nextToLocation.Y, nextToRib.Elevation));

            // Angles within 3 degrees of 0, 90, 180, 270 or 360 are snapped to that value for the
            // algorithm, and the raw 3D angle is returned alongside. Example: 88.5 becomes 90,
            // while 86 and exactly 93 stay as they are.
            var angleByAlgorithm = angle3d;
            if (angle3d > 0 && angle3d < 3)
                angleByAlgorithm = 0;
            else if (angle3d > 87 && angle3d < 93)
                angleByAlgorithm = 90;
            else if (angle3d > 177 && angle3d < 183)
                angleByAlgorithm = 180;
            else if (angle3d > 267 && angle3d < 273)
                angleByAlgorithm = 270;
            else if (angle3d > 357 && angle3d < 360)
                angleByAlgorithm = 360;

            if (IsDebugMode)
            {
                var mainRibName = !string.IsNullOrEmpty(mainNetRib.OriginalRibSegment.Rib.DisplayName)
                    ? mainNetRib.OriginalRibSegment.Rib.DisplayName
                    : "Не задано";
                var secondRibName = !string.IsNullOrEmpty(secondNetRib.OriginalRibSegment.Rib.DisplayName)
                    ? secondNetRib.OriginalRibSegment.Rib.DisplayName
                    : "Не задано";
                AddLogInFile(new List<string>
                {
                    "*******************************************",
                    $"Из выработки: {mainRibName}, сегмент {mainSegment.Index}",
                    $"В выработку: {secondRibName}, сегмент {secondSegment.Index}",
                    $"Угол старый: {angle.ToString(CultureInfo.InvariantCulture)}",
                    $"Угол новый: {angle3d.ToString(CultureInfo.InvariantCulture)}",
                    $"Угол скорректированный: {angleByAlgorithm.ToString(CultureInfo.InvariantCulture)}",
                    "*******************************************"
                }, true);
            }

            return (angle3d, angleByAlgorithm);
        }

        private static double AngleBetween2Lines(
            Point A1, // Начало первой линии
            Point A2, // Конец первой линии
            Point B1, // Начало второй линии
            Point B2) //Конец второй линии
        {
            // Atan2 receives the Y difference and the reversed X difference, so each line's
            // direction is measured with X mirrored; the difference in degrees is shifted into the
            // range 0 up to 360.
            double dAngle1 = Math.Atan2(A2.Y - A1.Y, A1.X - A2.X); // Угол первой линии
            double dAngle2 = Math.Atan2(B2.Y - B1.Y, B1.X - B2.X); // Угол второй линии
            // разница этих углов и будет углом между двумя линиями
            // можно перевести ее из радиан в градусы
            double dAngle = RadianToDegree(dAngle1 - dAngle2);

            if (dAngle < 0) dAngle += 360;
            return dAngle;
        }

        private static double AngleBetween2Lines3d(Point3D a1, Point3D a2, Point3D b1, Point3D b2)
        {
            // The angle between the two direction vectors comes from their dot product, so it lies
            // between 0 and 180 degrees.
            var vectorA = a2 - a1;
            var vectorB = b2 - b1;
            var ax = vectorA.X;
            var ay = vectorA.Y;
            var az = vectorA.Z;

            var bx = vectorB.X;
            var by = vectorB.Y;
            var bz = vectorB.Z;

            var a = ax * bx + ay * by + az * bz;
            var am = Math.Sqrt(ax * ax + ay * ay + az * az);
            var bm = Math.Sqrt(bx * bx + by * by + bz * bz);
            // A vector shorter than 1e-9, as with coincident nodes, returns 0 instead of dividing
            // by a zero magnitude.
            if (Math.Abs(am).CompareTo(0.000000001) < 0 || Math.Abs(bm).CompareTo(0.000000001) < 0) return 0;
            // The cosine is clamped to −1..1 so rounding cannot push Acos outside its domain and
            // give NaN.
            double angle = RadianToDegree(Math.Acos(Math.Min(Math.Max((a / (am * bm)), -1), 1)));
            if (angle.CompareTo(0) < 0) angle += 360;
            return angle;
        }

        /// <summary>
        /// Переводим в градусы
        /// </summary>
        private static double RadianToDegree(double angle) => angle * (180.0 / Math.PI);

        /// <summary>
        /// Переводим в радианы
        /// </summary>
        private double DegreeToRadian(double angle) => Math.PI * angle / 180.0;

        /// <summary>
        ///   <para>
        ///     Вычисляет тракт, по которому распространялась УВ, преденазначен только для расчета распределения УВ при
        ///     смещении точки взрыва от начальной точки за приемлемое время.
        ///   </para>
        ///   <para>Находит тракт между точкой взрыва и концом тракта.</para>
        /// </summary>
        /// <param name="explodedRib">Выработка со взрывом</param>
        /// <param name="endTrackRib">Выработка, где кончается тракт</param>
        private static IEnumerable<IRib> FindRibTrack(IRib explodedRib, IRib endTrackRib)
        {
            if (IsDebugMode)
            {
                Console.WriteLine();
                Console.WriteLine(
                    "Подзадача 1: Определение тракта выработок между двумя заданными точками по принципу наименьшего расстояния.");
                Console.ForegroundColor = ConsoleColor.Yellow;
            }

            // A track of a single rib is treated as walked from FromNode.
            if (explodedRib == endTrackRib)
            {
                _ribsTrackStartWithFromNode = true;
                return new[] { explodedRib };
            }

            // Searches run from each end of the exploded rib, excluding the rib itself, and each
            // route found is measured by summed real length; a side with no route keeps
            // double.MaxValue.
            bool isFindFromNode = PathSearchTask.SearchPath(explodedRib, endTrackRib, explodedRib.FromNode, (r, node) => r.Id != explodedRib.Id);
            var distanceRibWithFromNode = double.MaxValue;

            if (isFindFromNode)
            {
                distanceRibWithFromNode = PathSearchTask.Path(explodedRib, endTrackRib).Sum(r => r.RealLength());
            }

            bool isFindToNode = PathSearchTask.SearchPath(explodedRib, endTrackRib, explodedRib.ToNode, (r, node) => r.Id != explodedRib.Id);

            var distanceRibWithToNode = double.MaxValue;
            if (isFindToNode)
            {
                distanceRibWithToNode = PathSearchTask.Path(explodedRib, endTrackRib).Sum(r => r.RealLength());
            }

            if (distanceRibWithFromNode == double.MaxValue && distanceRibWithToNode == double.MaxValue)
            {
                throw new Exception("Path track not found.");
            }

            // Path takes no start node, so the search from the shorter side is repeated before the
            // route is read; equal lengths choose the ToNode side.
            if (distanceRibWithFromNode < distanceRibWithToNode)
            {
                PathSearchTask.SearchPath(explodedRib, endTrackRib, explodedRib.FromNode, (r, node) => r.Id != explodedRib.Id);
            }
            else
            {
                PathSearchTask.SearchPath(explodedRib, endTrackRib, explodedRib.ToNode, (r, node) => r.Id != explodedRib.Id);
            }

            IList<IRib> ribTrack = PathSearchTask.Path(explodedRib, endTrackRib);

            // Выделяем выработку со взрывом, так как поис пути начинается со смежных выработок.
            ribTrack.Insert(0, explodedRib);
            // Distinct keeps the first occurrence, so the exploded rib stays at index 0 even when
            // the found route also contains it.
            ribTrack = ribTrack.Distinct().ToArray();

            if (IsDebugMode)
            {
                Console.WriteLine("    Найденный тракт:");
                foreach (var rib in ribTrack)
                {
                    Console.WriteLine($"        {rib}" + $" (длина - {Math.Round(rib.RealLength(), 3)} м.)");
                }

                Console.WriteLine($"    Сумма длин всех выработок тракта: {Math.Round(ribTrack.Sum(r => r.RealLength()), 3)} м.");
            }
            // The flag becomes true when the first rib's ToNode is shared with the second rib: the
            // track leaves through ToNode, so the first rib is walked from FromNode.
            if (ribTrack.Count > 1)
            {
                var firstRib = ribTrack[0];
                var secRib = ribTrack[1];
                _ribsTrackStartWithFromNode = firstRib.ToNode == secRib.FromNode || firstRib.ToNode == secRib.ToNode;
            }
            return ribTrack;
        }

        /// <summary>
        ///   <para>Смещение взрыва - дистанция до точки взрыва внутри выработки.</para>
        /// </summary>
        private static double CalculateExplosionRibOffset(IRib explosionRib)
        {
            // Sums the real lengths of segments before ErPlan.ExplosionWaveSourceRibSegment, then
            // adds that segment's share: the stored offset divided by Length, scaled by
            // RealLength. Example: segments of 40 m and 60 m (Length 50), offset 15: 40 + 0.3 × 60
            // = 58. With no matching segment the whole rib length is returned.
            double result = 0;
            foreach (var explosionRibSegment in explosionRib.Segments)
            {
                if (explosionRibSegment == ErPlan.ExplosionWaveSourceRibSegment)
                {
                    var segmentWaveSourceOffset =
                        ErPlan.ExplosionWaveSourceRibSegmentOffset / explosionRibSegment.Length;
                    if (segmentWaveSourceOffset > 1)
                    {
                        throw new Exception("percentOffset exceeds 100%");
                    }
                    result += segmentWaveSourceOffset * explosionRibSegment.RealLength();
                    break;
                }
                result += explosionRibSegment.RealLength();
            }

            return result;
        }
        #endregion Вспомогательные методы
    }
}
