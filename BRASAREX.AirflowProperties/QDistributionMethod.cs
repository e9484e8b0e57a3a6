/*
 * Distributes air flows over a network, starting from flows measured at some ribs. Calculate first
 * lets a KnownQsCorrectionTask adjust the measured values and writes them onto their ribs. It then
 * runs relaxation sweeps that push each node's flow imbalance onto unmeasured ribs. Next it builds
 * a copy of the network without the measured ribs and without fans, splits it into fully connected
 * subnets and balances each with MkrMethod, which takes the subnet ribs' current flows as its
 * base. Results are copied back to the original ribs by id, while iteration events from both
 * solvers update this object's progress and residual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    public class QDistributionMethod
    {
        private readonly Random _random;

        public const double DefaultEpsilon = 0.01;
        public const int DefaultIterationCount = 100;

        private double _maxError = DefaultEpsilon;
        private int _iterationCount = DefaultIterationCount;

        public QDistributionMethod()
        {
            // Seeded from the tick count, so runs are not repeatable.
            this._random = new Random(Environment.TickCount);
            UseKnownQCorrection = false;
            QCorrectionMaxError = DefaultEpsilon;
            // Both correction limits are handed to KnownQsCorrectionTask unchanged; unlike
            // MaxError and IterationCount they are not range-checked.
            QCorrectionMaxIterationCount = 1000;
        }

        /// <summary>
        /// Forwarded as MkrMethod.MaxError, so this bounds the largest loop pressure imbalance, not
        /// a flow difference; it must be positive.
        /// </summary>
        public double MaxError 
        {
            get { return _maxError; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                _maxError = value;
            }
        }

        /// <summary>
        /// Used twice: as the number of relaxation sweeps in FindInitialQs and as the MkrMethod
        /// iteration limit for each subnet.
        /// </summary>
        public int IterationCount
        {
            get { return _iterationCount; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                _iterationCount = value;
            }
        }

        /// <summary>
        /// Применить метод подбора расходов, чтобы получить наиболее точные значения расходов,
        /// измеренных в замерных станциях. Значение по умолчанию - false.
        /// </summary>
        public bool UseKnownQCorrection { get; set; }

        public double QCorrectionMaxError { get; set; }

        public int QCorrectionMaxIterationCount { get; set; }

        /// <summary>
        /// Written by event handlers, first from the correction task's count and then from each
        /// MkrMethod run; it shows the latest reported value, not a total.
        /// </summary>
        public int ActualIterationCount { get; private set; }
        /// <summary>
        /// Holds the signed largest loop residual reported by MkrMethod; it stays 0 if no MkrMethod
        /// iteration is ever raised.
        /// </summary>
        public double ResultError { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Relaxation sweeps: at each node the flow imbalance is split equally among unmeasured
        /// ribs, so measured flows never change.
        /// </summary>
        private void FindInitialQs(Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            // Nodes are visited in a fixed order and changes apply at once, so later nodes in a
            // sweep see flows already adjusted by earlier ones.
            var nodes = net.Nodes.ToArray();
            var nodeCount = net.NodeCount;

            for (int i = 0; i < _iterationCount; i++)
            {
                for (int nodeIndex = 0; nodeIndex < nodeCount; nodeIndex++)
                {
                    var node = nodes[nodeIndex];
                    var flow = 0.0;

                    var unknownCount = 0;
                    // Flow into the node counts positive and flow out counts negative, so flow
                    // ends as the node's net surplus.
                    var inputRibs = node.FindInputRibs().ToArray();
                    var inputRibCount = inputRibs.Length;

                    for (int inputRibIndex = 0; inputRibIndex < inputRibCount; inputRibIndex++)
                    {
                        var rib = (AiredRib)inputRibs[inputRibIndex];
                        var ribId = rib.Id;
                        flow += rib.Q;

                        if (!knownQs.ContainsKey(ribId))
                        {
                            unknownCount++;
                        }
                    }

                    var outputRibs = node.FindOutputRibs().ToArray();
                    var outputRibCount = outputRibs.Length;

                    for (int outputRibIndex = 0; outputRibIndex < outputRibCount; outputRibIndex++)
                    {
                        var rib = (AiredRib)outputRibs[outputRibIndex];
                        var ribId = rib.Id;
                        flow -= rib.Q;

                        if (!knownQs.ContainsKey(ribId))
                        {
                            unknownCount++;
                        }
                    }

                    // When every rib at the node is measured, its imbalance cannot be moved and is
                    // left as it is.
                    if (unknownCount > 0)
                    {
                        // Example: inflow 10, outflow 4, 2 unknown ribs gives delta 3; inputs drop
                        // by 3 and outputs rise by 3, and the node balances.
                        var delta = (flow) / unknownCount;

                        for (int inputRibIndex = 0; inputRibIndex < inputRibCount; inputRibIndex++)
                        {
                            var rib = (AiredRib)inputRibs[inputRibIndex];

                            if (!knownQs.ContainsKey(rib.Id))
                            {
                                rib.Q -= delta;
                            }
                        }

                        for (int outputRibIndex = 0; outputRibIndex < outputRibCount; outputRibIndex++)
                        {
                            var rib = (AiredRib)outputRibs[outputRibIndex];

                            if (!knownQs.ContainsKey(rib.Id))
                            {
                                rib.Q += delta;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Measured ribs are left out; fans are removed because balancing here only spreads
        /// resistance losses.
        /// </summary>
        private Net<AiredRib, AiredNode> CreateNetWithoutStations(
            Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            // Ribs of the new network keep their original ids and endpoint node ids, which is what
            // lets Calculate map results back by id.
            var result = new Net<AiredRib, AiredNode>();

            foreach (var rib in net.Ribs)
            {
                if (!knownQs.ContainsKey(rib.Id))
                {
                    var resultRib = (AiredRib)result.AddRib(rib.Id, rib.FromNode.Id, rib.ToNode.Id);
                    rib.CopyTo(resultRib);
                    // Cleared after CopyTo, since the copy would otherwise carry the fan curve
                    // into the subnet.
                    resultRib.FanPressure = null;
                }
            }

            return result;
        }

        private void SaveKnownQs(Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            var ribs = net.Ribs.ToArray();
            var ribCount = net.RibCount;

            for (int i = 0; i < ribCount; i++)
            {
                var rib = ribs[i];
                
                if (knownQs.ContainsKey(rib.Id))
                {
                    // The station's value overwrites whatever flow the rib held, so measured ribs
                    // start every later step at their measured flow.
                    rib.Q = knownQs[rib.Id].Q;
                }
            }
        }

        private bool RibIsNotAired(AiredRib rib)
        {
            // A rib touching a dead-end node cannot carry flow through the network.
            return rib.FromNode.AdjacentRibs.Count() == 1 || rib.ToNode.AdjacentRibs.Count() == 1;
        }

        private void SaveQsInNotAiredRibs(Dictionary<Guid, AiredRib> notAiredRibs)
        {
            foreach (var rib in notAiredRibs.Values)
            {
                rib.Q = 0;
            }
        }

        public bool Calculate(Net<AiredRib, AiredNode> net, IDictionary<Guid, StationQInfo> knownQs)
        {
            if (net == null)
            {
                throw new ArgumentNullException("net");
            }

            ActualIterationCount = 0;
            ResultError = 0;

            // A network without ribs succeeds with nothing to compute.
            if (net.RibCount == 0)
            {
                return true;
            }

            // At least one measured flow is needed to drive the distribution.
            if (knownQs.Count == 0)
            {
                ErrorMessage = IoC.LanguageIsEnglish
                    ? "No air quantities measured at stations"
                    : "Не задано ни одного известного расхода";

                return false;
            }

            // Without loops the net is a tree and no loop balancing can be done.
            if (!net.Loops.Any())
            {
                ErrorMessage = IoC.LanguageIsEnglish
                    ? "No atmosphere connection"
                    : "Нет связи с атмосферой";

                return false;
            }

            // The two flags come from shared default settings, while the limits come from this
            // instance.
            var correctionTask = new KnownQsCorrectionTask
            {
                SkipPreciseQs = QDistributionProperties.Default.SkipPreciseQs,
                PreserveQDirections = QDistributionProperties.Default.PreserveQDirections,
                MaxIterationCount = QCorrectionMaxIterationCount,
                MaxError = QCorrectionMaxError
            };

            // While the correction runs, ActualIterationCount follows the task's own count.
            correctionTask.IterationIsOver += (o, e) => ActualIterationCount = correctionTask.ActualIterationCount;
            var corrections = correctionTask.Run(net, knownQs);

            // A null result leaves the caller's measured values untouched.
            if (corrections != null)
            {
                // Corrected values replace the caller's dictionary contents, so the caller sees
                // the adjusted measurements.
                knownQs.Clear();

                foreach (var correctedQInfo in corrections)
                {
                    knownQs.Add(correctedQInfo.Key, correctedQInfo.Value);
                }
            }

            // Measured flows must be set before FindInitialQs, which only moves unmeasured ribs.
            SaveKnownQs(net, knownQs);

            try
            {
                // Runs on the full network, so the measured ribs act as fixed sources and sinks
                // for the unmeasured ones.
                FindInitialQs(net, knownQs);
                // Removing measured ribs can cut the network into separate pieces, hence the split
                // into fully connected subnets below.
                var net2 = CreateNetWithoutStations(net, knownQs);

                var mkrMethod = new MkrMethod
                {
                    MaxIterationCount = IterationCount,
                    MaxError = MaxError,
                    SaveInitialQs = true,
                };

                var fullNets = net2.FullyConnectedSubnets().ToList();

                for (int fullNetIndex = 0; fullNetIndex < fullNets.Count; fullNetIndex++)
                {
                    var fullNet = fullNets[fullNetIndex];
                    // One handler is added per subnet on the same solver, so later iterations
                    // raise every handler added so far.
                    mkrMethod.IterationIsOver += (o, e) =>
                    {
                        ResultError = mkrMethod.ResultError;
                        ActualIterationCount = mkrMethod.ActualIterationCount;
                    };

                    // Called without pressure correctors, and CalculateLocalResistances keeps its
                    // default of false, so only fan-free rib resistance and additional pressure
                    // drive balancing. The first failing subnet aborts the run, and flows of
                    // earlier subnets have already been copied back.
                    if (!mkrMethod.Calculate(fullNet))
                    {
                        ErrorMessage = IoC.LanguageIsEnglish 
                            ? "Failed to calculate the quantities"
                            : "Не удалось увязать расходы по второму закону Кирхгофа";
                        return false;
                    }

                    var ribs = fullNet.Ribs.ToList();

                    for (int ribIndex = 0; ribIndex < ribs.Count; ribIndex++)
                    {
                        var ribValue = ribs[ribIndex];
                        // Subnet ribs keep the original ids, so results map back by id.
                        var resultRib = net.Rib(ribValue.Id);

                        // Ribs whose id is not found in the original network are skipped.
                        if (resultRib != null)
                        {
                            resultRib.Q = ribValue.Q;
                        }
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                ErrorMessage = ex.Message;
                return false;
            }

            // Only the last reported residual is checked; a subnet that needed no iterations does
            // not change it.
            if (Double.IsNaN(ResultError) || Double.IsInfinity(ResultError))
            {
                ErrorMessage = IoC.LanguageIsEnglish ? "The current error is infinite" : "Невязка ушла в бесконечность";
                return false;
            }

            return true;
        }
    }
}
