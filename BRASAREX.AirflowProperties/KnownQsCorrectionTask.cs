/*
 * Corrects measured station air quantities so that, in each part of the airway net bounded by
 * stations, the signed quantities crossing its border sum to zero. Run copies the known quantities
 * and first rewires the net wherever every rib meeting at a node carries a station. It then copies
 * the net without its station ribs and splits that copy into subnets. FindSubnetInfo lists each
 * subnet's border stations with a sign, and a repeated loop spreads each subnet's imbalance over
 * its adjustable stations until the largest imbalance is within MaxError. Run changes both the
 * passed net and the StationQInfo objects passed in.
 */
namespace BRASAREX.AirflowProperties
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Вносит поправки в замеренные расходы с целью обеспечения выполнения первого закона Кирхгофа.
    /// </summary>
    public class KnownQsCorrectionTask
    {
        /// <summary>
        /// Default for MaxError, the largest absolute subnet imbalance allowed when the loop stops,
        /// in the units of Q.
        /// </summary>
        public const double DefaultMaxError = 0.001;
        /// <summary>
        /// Default for MaxIterationCount; Run fails once the pass count goes above it.
        /// </summary>
        public const int DefaultMaxIterationCount = 1000;

        double _maxError = DefaultMaxError;
        int _maxIterationCount = DefaultMaxIterationCount;
        bool _preserveQDirections;
        bool _skipPreciseQs;

        public double MaxError
        {
            get => _maxError;
            set
            {
                // Zero or negative values are ignored and the previous tolerance stays, so the
                // loop's exit test always compares against a positive bound.
                if (value <= 0)
                    return;

                _maxError = value;
            }
        }

        public int MaxIterationCount
        {
            get => _maxIterationCount;
            set
            {
                // Negative values are ignored; zero is accepted and makes Run return null right
                // after its first pass.
                if (value < 0)
                    return;

                _maxIterationCount = value;
            }
        }

        /// <summary>
        /// Set only on the paths where Run returns null, and never cleared at the start of a run,
        /// so it is meaningful only after a null result.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// When true, each adjustable station takes a share of the imbalance in proportion to its
        /// absolute Q; when false, the imbalance is split equally among adjustable stations.
        /// </summary>
        public bool PreserveQDirections
        {
            get => _preserveQDirections;
            set => _preserveQDirections = value;
        }

        /// <summary>
        /// When true, stations with QIsPrecise keep their Q, though their Q still counts in the
        /// imbalance.
        /// </summary>
        public bool SkipPreciseQs
        {
            get => _skipPreciseQs;
            set => _skipPreciseQs = value;
        }

        /// <summary>
        /// Raised synchronously at the end of every correction pass, on the thread running Run,
        /// before the iteration limit is checked.
        /// </summary>
        public event EventHandler IterationIsOver;

        private void RaiseIterationIsOver()
        {
            if (IterationIsOver != null)
                IterationIsOver(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reset to zero just before the correction loop, so it keeps its previous value when Run
        /// returns earlier.
        /// </summary>
        public int ActualIterationCount { get; private set; }

        /// <summary>
        /// Both end nodes of every station rib present in net are checked, and the net is changed
        /// in place; knownQs itself is not modified here.
        /// </summary>
        void FixProblemWithSequantialStations(Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            foreach (var kvp in knownQs)
            {
                var rib = net.Rib(kvp.Key);

                if (rib != null)
                {
                    FixSequantialStationsProblemForNode(rib.FromNode, rib, net, knownQs);
                    FixSequantialStationsProblemForNode(rib.ToNode, rib, net, knownQs);
                }
            }
        }

        /// <summary>
        /// If every rib meeting at ribEndNode, currentRib included, carries a known Q, a new rib
        /// with zero fixed resistance is added at that node. Every other station rib there is then
        /// moved onto the new rib's ToNode, and currentRib stays at the original node. If any
        /// adjacent rib has no station, nothing changes.
        /// </summary>
        void FixSequantialStationsProblemForNode(AiredNode ribEndNode, AiredRib currentRib, Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            Guid ribEndNodeId = ribEndNode.Id;

            // Copied to a list because the rewiring below changes the node's adjacencies.
            var adjecentRibs = ribEndNode.FindAdjacentRibs().ToList();
            var stationsAreSequantial = true;

            for (int i = 0; i < adjecentRibs.Count; ++i)
            {
                var adjRib = adjecentRibs[i];
                if (!knownQs.ContainsKey(adjRib.Id))
                {
                    stationsAreSequantial = false;
                    break;
                }
            }

            // Если у станции нет смежных станций, то все в порядке и подгонка не требуется.
            if (stationsAreSequantial)
            {
                var newRib = (AiredRib)net.AddRib(ribEndNode.Id, Guid.NewGuid());
                newRib.FixedResistance = 0;

                for (int i = 0; i < adjecentRibs.Count; ++i)
                {
                    var adjRib = adjecentRibs[i];

                    if (adjRib != currentRib)
                    {
                        // The end that touched ribEndNode is moved: ToNode when the rib entered
                        // the node, FromNode otherwise; either way the rib then meets
                        // newRib.ToNode.
                        if (adjRib.ToNodeId == ribEndNodeId)
                        {
                            var adjToNode = adjRib.FindToNode();
                            adjToNode.RemoveAdjacentRib(currentRib);
                            adjToNode.RemoveAdjacentRib(newRib);
                            adjToNode.AddInputRib(newRib);
                            adjRib.SetToNode(newRib.ToNode);
                        }
                        else
                        {
                            var adjFromNode = adjRib.FindFromNode();
                            adjFromNode.RemoveAdjacentRib(currentRib);
                            adjFromNode.RemoveAdjacentRib(newRib);
                            adjFromNode.AddInputRib(newRib);
                            adjRib.SetFromNode(newRib.ToNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a separate net with a copy of every rib that has no station, keeping its rib id
        /// and end node ids, so the ribs of the original net are not reused.
        /// </summary>
        Net<AiredRib, AiredNode> NetWithoutStations(Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            var result = new Net<AiredRib, AiredNode>();
            var ribs = net.Ribs.ToList();

            for (int i = 0; i < ribs.Count; ++i)
            {
                var rib = ribs[i];

                if (!knownQs.ContainsKey(rib.Id))
                {
                    var newRib = result.AddRib(rib.Id, rib.FromNodeId, rib.ToNodeId);
                    rib.CopyTo(newRib);
                }
            }
            return result;
        }

        /// <summary>
        /// A station rib is on a subnet's border when exactly one of its end nodes is in the
        /// subnet; ribs with both ends inside or both outside are ignored. The sign is +1 when the
        /// from node is inside and -1 when the to node is inside, so the sum of sign·Q is net
        /// outflow. A border station is accepted only if its far node also has another rib without
        /// a station; otherwise ErrorMessage is set and null is returned.
        /// </summary>
        SubnetInfo FindSubnetInfo(Net<AiredRib, AiredNode> net, Net<AiredRib, AiredNode> subnet, IDictionary<Guid, StationQInfo> knownQs)
        {
            var info = new SubnetInfo();
            var ribs = subnet.Ribs.ToList();

            for (int i = 0; i < ribs.Count; ++i)
            {
                var rib = ribs[i];
                // One atmosphere rib is enough to mark the whole subnet.
                if (rib.IsAtmosphere)
                    info.HasAtmosphereConnection = true;
            }

            var borderDichargesTemp = new List<Tuple<Guid, int>>();

            foreach (var kvp in knownQs)
            {
                var rib = net.Rib(kvp.Key);
                if (rib == null)
                    continue;

                var fromNodeInSubnet = subnet.Node(rib.FromNodeId) != null;
                var toNodeInSubnet = subnet.Node(rib.ToNodeId) != null;

                if (fromNodeInSubnet || toNodeInSubnet)
                {
                    if (!(fromNodeInSubnet && toNodeInSubnet))
                    {
                        if (fromNodeInSubnet)
                        {
                            var adjRibs = rib.ToNode.FindAdjacentRibs().ToList();
                            var thereIsAnotherStation = false;

                            for (int i = 0; i < adjRibs.Count; ++i)
                            {
                                var adjId = adjRibs[i].Id;

                                // Если идущая после текущей выработка не имеет станции.
                                if (adjId != rib.Id)
                                {
                                    if (knownQs.ContainsKey(adjId))
                                        continue;

                                    thereIsAnotherStation = true;
                                    break;
                                }
                            }

                            if (thereIsAnotherStation)
                            {
                                borderDichargesTemp.Add(Tuple.Create(rib.Id, 1));
                                continue;
                            }

                            // Reached when every other rib at the far node carries a station,
                            // including when the station rib is the only rib there.
                            ErrorMessage = IoC.LanguageIsEnglish ? "More than one station on an airway" : "Обнаружены идущие подряд замерные станции";
                            return null;
                        }

                        {
                            var adjRibs = rib.FromNode.FindAdjacentRibs().ToList();
                            var thereIsAnotherStation = false;

                            for (int i = 0; i < adjRibs.Count; ++i)
                            {
                                var adjId = adjRibs[i].Id;

                                // Если идущая раньше текущей выработка не имеет станции.
                                if (adjId != rib.Id)
                                {
                                    if (knownQs.ContainsKey(adjId))
                                        continue;

                                    thereIsAnotherStation = true;
                                    break;
                                }
                            }

                            if (thereIsAnotherStation)
                            {
                                borderDichargesTemp.Add(Tuple.Create(rib.Id, -1));
                                continue;
                            }

                            ErrorMessage = IoC.LanguageIsEnglish ? "More than one station on an airway" : "Обнаружены идущие подряд замерные станции";
                            return null;
                        }
                    }
                }
            }

            info.BorderDicharges = borderDichargesTemp.ToArray();

            return info;
        }

        /// <summary>
        /// Returns a new dictionary keyed by rib id with the corrected quantities, or null with
        /// ErrorMessage set; a null net or knownQs throws ArgumentNullException.
        /// </summary>
        public Dictionary<Guid, StationQInfo> Run(Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            if (net == null)
                throw new ArgumentNullException(nameof(net));
            if (knownQs == null)
                throw new ArgumentNullException(nameof(knownQs));

            // Only the dictionary is new: its values are the same StationQInfo objects as in
            // knownQs, so the corrections below also change the caller's objects.
            var actualQs = new Dictionary<Guid, StationQInfo>();

            foreach (var kvp in knownQs)
            {
                actualQs.Add(kvp.Key, kvp.Value);
            }

            // Must precede NetWithoutStations so that the inserted zero-resistance ribs, which
            // carry no station, become part of the subnets.
            FixProblemWithSequantialStations(net, knownQs);

            var netWithoutStations = NetWithoutStations(net, knownQs);
            // With no ribs left, or only atmosphere ribs, there is nothing to balance and the
            // measured values are returned unchanged.
            if (netWithoutStations.RibCount == 0 || netWithoutStations.Ribs.All(r => r.IsAtmosphere))
                return actualQs;

            var subnets = netWithoutStations.FullyConnectedSubnets().ToList();
            var subnetInfos = new List<SubnetInfo>();

            for (int i = 0; i < subnets.Count; ++i)
            {
                var subnet = subnets[i];
                var info = FindSubnetInfo(net, subnet, knownQs);

                if (info == null)
                    return null;

                if (info.BorderDicharges.Length == 0)
                {
                    ErrorMessage = IoC.LanguageIsEnglish
                        ? "The subnet has no known border air quantity"
                        : "В подсети нет ни одного известного граничного расхода";
                    return null;
                }

                // Subnets connected to the atmosphere pass the checks but are not balanced; their
                // border stations change only through other subnets they also border.
                if (!info.HasAtmosphereConnection)
                    subnetInfos.Add(info);
            }

            var actualError = 0.0;
            ActualIterationCount = 0;

            // Each pass visits every subnet once. A station rib whose ends lie in two different
            // subnets appears in both border lists with opposite signs, so correcting one subnet
            // can unbalance the other; passes therefore repeat.
            do
            {
                actualError = 0.0;

                for (int subnetInfosIndex = 0; subnetInfosIndex < subnetInfos.Count; ++subnetInfosIndex)
                {
                    var info = subnetInfos[subnetInfosIndex];

                    var dischargesIdAndSignedDeltas = info.BorderDicharges;

                    var sumDelta = 0.0;
                    var sumSignedMeasuredQs = 0.0;
                    var notPreciseStationCount = 0;

                    for (int j = 0; j < dischargesIdAndSignedDeltas.Length; ++j)
                    {
                        var fixedQInfo = dischargesIdAndSignedDeltas[j];

                        var station = actualQs[fixedQInfo.Item1];
                        var q = station.Q;
                        var isPrecise = station.QIsPrecise;
                        // Precise stations count toward the imbalance even when SkipPreciseQs
                        // keeps them fixed.
                        sumDelta += q * fixedQInfo.Item2;

                        if (!(_skipPreciseQs && isPrecise))
                        {
                            sumSignedMeasuredQs += Math.Abs(q);
                            ++notPreciseStationCount;
                        }
                    }

                    // Each subnet's imbalance is taken just before it is corrected, so the loop
                    // stops after a pass in which every subnet was already within MaxError when
                    // reached.
                    if (Math.Abs(actualError) < Math.Abs(sumDelta))
                        actualError = Math.Abs(sumDelta);

                    // If no station can be adjusted (all precise and skipped, or all with zero Q),
                    // the subnet stays as it is, and an imbalance above MaxError keeps the loop
                    // going until the iteration limit.
                    if (sumSignedMeasuredQs > 0)
                    {
                        for (int j = 0; j < dischargesIdAndSignedDeltas.Length; ++j)
                        {
                            var fixedQInfo = dischargesIdAndSignedDeltas[j];
                            var id = fixedQInfo.Item1;
                            var station = actualQs[fixedQInfo.Item1];

                            if (!(_skipPreciseQs && station.QIsPrecise))
                            {
                                var signedDelta = fixedQInfo.Item2;

                                var delta = 0.0;
                                // Example: A (sign +1, Q 10) and B (sign -1, Q 6) give sumDelta 4.
                                // Proportional: A drops by 4·10/16 = 2.5 to 7.5 and B rises by 1.5
                                // to 7.5. Equal: delta is 2, giving 8 and 8. Either way the subnet
                                // sums to 0.
                                if (_preserveQDirections)
                                    delta = sumDelta * Math.Abs(station.Q) / sumSignedMeasuredQs;
                                else
                                    delta = sumDelta / notPreciseStationCount;

                                actualQs[id].Q -= delta * signedDelta;
                            }
                        }
                    }
                }

                ++ActualIterationCount;

                RaiseIterationIsOver();

                // Checked before the error test, so going past the limit returns null even if this
                // pass met MaxError.
                if (ActualIterationCount > _maxIterationCount)
                {
                    ErrorMessage = IoC.LanguageIsEnglish ? "The maximum iteration count was exceeded" : "При увязке известных расходов превышено макс. число итераций";
                    return null;
                }
            }
            while (actualError > _maxError);

            return actualQs;
        }

        /// <summary>
        /// Per-subnet data built by FindSubnetInfo and read by the correction loop in Run.
        /// </summary>
        class SubnetInfo
        {
            public bool HasAtmosphereConnection;
            /// <summary>
            /// Pairs of station rib id and sign: +1 when the rib's from node is in the subnet, -1
            /// when its to node is.
            /// </summary>
            public Tuple<Guid, int>[] BorderDicharges;
        }
    }

    /// <summary>
    /// One measured quantity, keyed by rib id. Run treats Q as signed along the rib's from-to
    /// direction; QIsPrecise marks values that SkipPreciseQs keeps fixed.
    /// </summary>
    public class StationQInfo
    {
        public double Q;
        public bool QIsPrecise;
    }
}
