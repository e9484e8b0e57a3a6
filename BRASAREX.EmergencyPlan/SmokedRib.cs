/*
 * Spreads smoke from a fire point through a network of airflow ribs. Calculate walks the network
 * breadth-first from the fire rib using a queue. Each dequeued rib is marked smoked, and
 * SetSmokeInRib fills it from its entry offset along the airflow direction within the remaining
 * time. The time left after filling it is passed on to the ribs at the node its air flows into. A
 * rib is queued again only when it is reached with at least as much remaining time as before, as
 * recorded in _calculatedRibs. The static list CalculatedSmokeInRibs collects every fill result
 * and is shared by all instances; both Calculate and Dispose clear it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common.Annotations;
using NotNullAttribute = BRASAREX.WelmeRen.Common.Annotations.NotNullAttribute;

namespace BRASAREX.EmergencyPlan
{
    public class SmokedRib : AiredRib
    {
        /// <summary>
        /// Smoke state set by SmokeDistributionMethod. Offsets are fractions of the rib length,
        /// from 0 at its start to 1 at its end.
        /// </summary>
        public bool HasSmoke;
        public bool IsNotUsed;
        public double SmokeStartOffset;
        public double SmokeEndOffset;
    }

    internal class SmokeDistributionMethod: IDisposable
    {
        /// <summary>
        /// Holds one entry per fill as (rib id, end offset, start offset), with the end offset
        /// first. A rib filled more than once appears more than once.
        /// </summary>
        public static List<(Guid, double, double)> CalculatedSmokeInRibs = new List<(Guid, double, double)>();

        private bool _useExistingSmoke;
        private bool _useSmokeFromFire = true;
        /// <summary>
        /// For the current call, the remaining time with which each rib was last queued. It is used
        /// to skip revisits that bring less time.
        /// </summary>
        private List<(Guid Id, double RemainingTime)> _calculatedRibs = new List<(Guid, double)>();
        /// <summary>
        /// This field is static, so the mode chosen by the latest Calculate call is shared by all
        /// instances.
        /// </summary>
        private static bool _isStatic;

        public bool UseExistingSmoke
        {
            get => _useExistingSmoke;
            set => _useExistingSmoke = value;
        }

        public bool UseSmokeFromFire
        {
            get => _useSmokeFromFire;
            set => _useSmokeFromFire = value;
        }

        public void Calculate(Net<SmokedRib, AiredNode> net, Guid fireRibId, double fireRibOffset, double timeDuration)
        {
            // The list is cleared before the argument check, so even a call that throws leaves it
            // empty.
            CalculatedSmokeInRibs.Clear();

            if (net == null)
            {
                throw new ArgumentNullException(nameof(net));
            }

            var rib = net.Rib(fireRibId);
            // An unknown fire rib id leaves every rib unchanged and the result list empty.
            if (rib == null)
            {
                return;
            }

            // A zero or negative duration selects static mode. In that mode every reached rib is
            // filled completely, and spreading is limited neither by time nor by exits to the
            // atmosphere.
            _isStatic = timeDuration.CompareTo(0) <= 0;

            var potentiallySmokedRibs = new Queue<PotentiallySmokedRibInfo>();
            EnqueuePotentiallySmokedRib(
                potentiallySmokedRibs,
                new PotentiallySmokedRibInfo
                {
                    Rib = rib,
                    InitialSmokeOffset = fireRibOffset,
                    RemainingTime = timeDuration
                });

            // Ветви, через которые распространился дым
            _calculatedRibs = new List<(Guid, double)>();

            while (potentiallySmokedRibs.Count > 0)
            {
                var info = potentiallySmokedRibs.Dequeue();
                var currentRib = info.Rib;
                // The flag is set before filling, so a rib counts as smoked even when only part of
                // it receives smoke.
                currentRib.HasSmoke = true;

                var initialSmokeOffset = info.InitialSmokeOffset;
                var remainingTime = info.RemainingTime;

                var fullRibSmokeTime = SetSmokeInRib(currentRib, initialSmokeOffset, remainingTime);

                if (!_isStatic)
                {
                    var ribEliminatedSmoke = RibEliminatesSmoke(currentRib);
                    // In time-limited mode, spreading stops at a rib that does not fill before
                    // time runs out, or whose downstream end opens to the atmosphere. For example,
                    // with 30 s left and 40 s needed to fill, no neighbours are queued.
                    if (!(fullRibSmokeTime < remainingTime) || ribEliminatedSmoke)
                    {
                        continue;
                    }
                }

                // Positive Q means air flows from FromNode to ToNode, so smoke continues from
                // ToNode. Zero or negative flow continues from FromNode.
                if (currentRib.Q > 0)
                {
                    AddNodeAdjacentRibs(potentiallySmokedRibs, currentRib.Id, remainingTime - fullRibSmokeTime, currentRib.ToNode);
                }
                else
                {
                    AddNodeAdjacentRibs(potentiallySmokedRibs, currentRib.Id, remainingTime - fullRibSmokeTime, currentRib.FromNode);
                }
            }
        }

        /// <summary>
        /// Returns true when air leaves the rib into a node open to the atmosphere: negative Q
        /// flows toward FromNode and positive Q toward ToNode. Zero flow never counts.
        /// </summary>
        private bool RibEliminatesSmoke(SmokedRib rib)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            double q = rib.Q;
            if (rib.FromNode.HasAtmosphere && q < 0)
            {
                return true;
            }

            if (rib.ToNode.HasAtmosphere && q > 0)
            {
                return true;
            }

            return false;
        }

        private void AddNodeAdjacentRibs(
            [NotNull] Queue<PotentiallySmokedRibInfo> potentiallySmokedRibs,
            Guid currentRibId,
            double totalRemainingTime,
            NodeBase endNode)
        {
            // Ribs returned as output ribs are entered at their start (offset 0), and only when
            // their Q is positive. Input ribs below are entered at their end (offset 1), and only
            // when their Q is negative.
            var fromRibs = endNode.FindOutputRibs();
            if (fromRibs != null)
            {
                foreach (SmokedRib item in fromRibs)
                {
                    // The rib the smoke arrived through is skipped, so smoke is not sent straight
                    // back into it.
                    if (item.Id == currentRibId)
                    {
                        continue;
                    }

                    // A rib already reached with more remaining time is skipped. Otherwise its old
                    // record is dropped so the new time replaces it. A rib reached again with
                    // equal time is therefore queued again.
                    if (_calculatedRibs.Where(calculated => calculated.Id == item.Id).ToArray().Any())
                    {
                        var earlierRecords = _calculatedRibs.Where(calculated => calculated.Id == item.Id).ToArray();
                        if (earlierRecords[0].RemainingTime > totalRemainingTime)
                        {
                            continue;
                        }

                        _calculatedRibs.Remove(earlierRecords[0]);
                    }

                    if (item.Q <= 0)
                    {
                        continue;
                    }

                    EnqueuePotentiallySmokedRib(
                        potentiallySmokedRibs,
                        new PotentiallySmokedRibInfo
                        {
                            Rib = item,
                            RemainingTime = totalRemainingTime,
                            InitialSmokeOffset = 0
                        });

                    // Добавляю ветвь в список ветвей, через которые был распростронен дым
                    _calculatedRibs.Add((item.Id, totalRemainingTime));
                }
            }

            var toRibs = endNode.FindInputRibs();
            if (toRibs != null)
            {
                foreach (SmokedRib item in toRibs)
                {
                    if (item.Id == currentRibId)
                    {
                        continue;
                    }

                    // The same revisit rule as for the output ribs applies here.
                    if (_calculatedRibs.Where(calculated => calculated.Id == item.Id).ToArray().Any())
                    {
                        var earlierRecords = _calculatedRibs.Where(calculated => calculated.Id == item.Id).ToArray();
                        if (earlierRecords[0].RemainingTime > totalRemainingTime)
                        {
                            continue;
                        }

                        _calculatedRibs.Remove(earlierRecords[0]);
                    }

                    if (item.Q >= 0)
                    {
                        continue;
                    }

                    EnqueuePotentiallySmokedRib(
                        potentiallySmokedRibs,
                        new PotentiallySmokedRibInfo
                        {
                            Rib = item,
                            RemainingTime = totalRemainingTime,
                            InitialSmokeOffset = 1
                        });

                    // Добавляю ветвь в список ветвей, через которые был распростронен дым
                    _calculatedRibs.Add((item.Id, totalRemainingTime));
                }
            }
        }

        private void EnqueuePotentiallySmokedRib([NotNull] Queue<PotentiallySmokedRibInfo> potentiallySmokedRibs, [NotNull] PotentiallySmokedRibInfo info)
        {
            // Ribs flagged IsNotUsed receive no smoke unless the option allows it. This also
            // applies to the fire rib, so an unused fire rib with the option off spreads nothing.
            if (!PositionOptions.Default.DistributeSmokeViaUnusedRibs && info.Rib.IsNotUsed)
            {
                return;
            }

            potentiallySmokedRibs.Enqueue(info);
        }

        /// <summary>
        /// Заполняет дымом ветвь, включая меняем её начну и конец
        /// </summary>
        /// <param name="rib">Предпологаемая ветвь с дымом</param>
        /// <param name="initialSmokeOffset">Начало дыма на ветви с начала ветви (от 0 до 1)</param>
        /// <param name="remainingTime">Время, в течении которого дым распространяется по ветви (в секундах)</param>
        /// <returns>Время заполнения ветви дымом</returns>
        private double SetSmokeInRib(SmokedRib rib, double initialSmokeOffset, double remainingTime)
        {
            double calculatedTime;
            try
            {
                var length = rib.Length;
                // Converts the 0..1 entry offset into a distance along the rib; for example,
                // length 100 and offset 0.2 give 20.
                var distanceFromFire = length * initialSmokeOffset;
                var ribAirVelocity = RibAirVelocity(rib);

                if (rib.Q >= 0)
                {
                    // Движение дыма по направлению от начала к концу
                    rib.SmokeStartOffset = initialSmokeOffset;

                    // For example, length 100, entry offset 0.2, Q 10 and cross area 5 give a
                    // velocity of 2 and (100 - 20) / 2 = 40 s to fill.
                    var fullRibSmokeTime = (length - distanceFromFire) / ribAirVelocity;

                    if (_isStatic || fullRibSmokeTime < remainingTime)
                    {
                        // Времени хватает на то, чтобы полностью заполнить ветвь дымом
                        rib.SmokeEndOffset = 1;
                        return calculatedTime = fullRibSmokeTime;
                    }

                    // With 30 s left in that example, the smoke front reaches (30 * 2 + 20) / 100
                    // = 0.8. The end offset only ever moves forward across repeated fills.
                    var ribSmokeOffsetAtTheEnd = (remainingTime * ribAirVelocity + distanceFromFire) / length;
                    if (rib.SmokeEndOffset < ribSmokeOffsetAtTheEnd)
                    {
                        rib.SmokeEndOffset = ribSmokeOffsetAtTheEnd;
                    }

                    return calculatedTime = remainingTime;
                }
                else
                {
                    // Движение дыма по направлению от конца к началу
                    rib.SmokeEndOffset = initialSmokeOffset;

                    // Against the rib direction, smoke travels from the entry point toward the
                    // start, so only distanceFromFire is covered. For example, offset 0.9 on a rib
                    // of length 100 at velocity 2 takes 90 / 2 = 45 s.
                    var fullRibSmokeTime = distanceFromFire / ribAirVelocity;

                    if (_isStatic || fullRibSmokeTime < remainingTime)
                    {
                        // Времени хватает на то, чтобы полностью заполнить ветвь дымом
                        rib.SmokeStartOffset = 0;
                        return calculatedTime = fullRibSmokeTime;
                    }

                    // With 30 s left in that example, the front reaches (90 - 60) / 100 = 0.3.
                    var ribSmokeOffsetAtTheBegin = (distanceFromFire - remainingTime * ribAirVelocity) / length;
                    // The start offset is overwritten when the new front reaches further toward
                    // the start, or when this run has not yet recorded the rib, so a value left
                    // from an earlier run is not kept.
                    if (rib.SmokeStartOffset > ribSmokeOffsetAtTheBegin || !CalculatedSmokeInRibs.Any(item => item.Item1 == rib.Id))
                    {
                        rib.SmokeStartOffset = ribSmokeOffsetAtTheBegin;
                    }

                    return calculatedTime = remainingTime;
                }
            }
            finally
            {
                // Runs on every return path and records the offsets as they stand after this fill.
                CalculatedSmokeInRibs.Add((rib.Id, rib.SmokeEndOffset, rib.SmokeStartOffset));
            }
        }

        private double RibAirVelocity(AiredRib rib)
        {
            // This value is used when the cross area is not positive, which keeps the divisor in
            // the callers non-zero.
            double airVelocity = 1E-5;
            if (rib.CrossArea > 0.0)
            {
                airVelocity = rib.Q / rib.CrossArea;
            }

            // The absolute value is returned because the callers handle direction by the sign of
            // Q.
            return Math.Abs(airVelocity);
        }

        /// <summary>
        /// Clears the shared list for all instances, not only the caller's.
        /// </summary>
        public static void CleanUp()
        {
            CalculatedSmokeInRibs.Clear();
        }

        public void Dispose()
        {
            CleanUp();
        }

        private class PotentiallySmokedRibInfo
        {
            public SmokedRib Rib { get; set; }

            public double InitialSmokeOffset { get; set; }

            public double RemainingTime { get; set; }
        }
    }
}
