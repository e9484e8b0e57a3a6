/*
 * Estimates air temperatures at network nodes from rock temperature and the air quantities
 * measured in a temperature survey, then derives each rib's air temperature change. Distribute
 * runs three stages in a fixed order: starting temperatures, a set number of relaxation passes,
 * and rib delta correction. In each pass every unmeasured node gets a new temperature from the
 * min-max constraint rule or, failing that, from a flow-weighted average. New values are queued
 * and applied together at the end of the pass. The rib stage then compares each node's temperature
 * with the mixed temperature of its inflows and spreads the gap over the inflowing ribs' deltas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class DistributeNodeTemperatureTask
    {
        /// <summary>
        /// Starting temperature for an unmeasured node that has at least one rib with measurable
        /// survey flow.
        /// </summary>
        public const double DefaultInitialT = 20.0;

        /// <summary>
        /// Any survey air quantity whose absolute value is below this counts as no flow throughout
        /// the class; FixInputStreamAirTDeltas also uses it as the 0.1 degree margin when it caps a
        /// delta.
        /// </summary>
        public const double MinQ = 0.1;

        /// <summary>
        /// Lower and upper clamps for every temperature returned by CalculateResultAirT and
        /// CalculateInitialAirT.
        /// </summary>
        public const double MinAirT = -50.0;

        public const double MaxAirT = 500.0;


        /// <summary>
        /// Index of the relaxation pass in progress; once DistributeNodeTemperature finishes, it
        /// equals the iteration count.
        /// </summary>
        private int _currentNodeTIteration = 0;

        public int IterationCount
        {
            get { return _nodeTIterationCount; }

            set
            {
                // A negative count is ignored and the old value kept; zero is accepted, and then
                // Distribute skips relaxation and leaves the starting temperatures in place.
                if (value < 0)
                    return;

                _nodeTIterationCount = value;
            }
        }

        public bool UseVisibleNodesOnly
        {
            get { return _useVisibleNodesOnly; }
            set { _useVisibleNodesOnly =  value; }
        }

        public bool UseAutoCompression
        {
            get { return _useAutoCompression; }
            set { _useAutoCompression =  value; }
        }


        public double DefaultHeatFactor
        {
            get { return _heatFactor; }

            set
            {
                // Zero and negative factors are ignored and the previous factor is kept.
                if (value <= 0.0)
                    return;

                _heatFactor = value;
            }
        }

        /// <summary>
        /// выдает текущую итерацию расчета (от 0 инклюзивно до до _nodeTIterationCount невключительно)
        /// </summary>
        public int CurrentIteration
        {
            get { return _currentNodeTIteration; }
        }

        /// <summary>
        /// Returns only the scene's visible rib end nodes when UseVisibleNodesOnly is set,
        /// otherwise all of them; each stage calls this again instead of sharing one list.
        /// </summary>
        private IList<IRibEndNode> TargetNodes()
        {
            if (_useVisibleNodesOnly)
                return IoC.Scene.VisibleRibEndNodes();
            return IoC.Scene.RibEndNodes().ToList();
        }

        /// <summary>
        /// The order matters: relaxation reads the starting temperatures, and the rib delta stage
        /// reads the node temperatures that relaxation leaves behind.
        /// </summary>
        public void Distribute ()
        {
            SetInitialNodeT();
            DistributeNodeTemperature();

            FixRibAirTemperatureDeltas();
        }

        /// <summary>
        /// Gives each node a starting temperature. A measured value is copied as it is, and a node
        /// with no ribs keeps whatever air temperature it already holds. A node whose ribs all
        /// carry negligible survey flow gets the mean virgin rock temperature of those ribs, so
        /// ribs at 18 and 22 give 20. Any other node starts at DefaultInitialT.
        /// </summary>
        private void SetInitialNodeT ()
        {
            var nodes = TargetNodes();
            for (int i = 0, count = nodes.Count; i < count; i++)
            {
                IRibEndNode node = nodes[i];
                if (RibEndNodeHeatProperties.MeasuredAirT(node).HasValue)
                    RibEndNodeProperties.SetAirT(node, RibEndNodeHeatProperties.MeasuredAirT(node).Value);
                else
                {
                    if (node.AdjacentRibs.Count == 0) continue;

                    // Relaxation skips every rib below MinQ, so a node like this keeps its
                    // rock-based value through all passes.
                    if (node.AdjacentRibs.All(r => Math.Abs(RibHeatProperties.TSurveyQ(r)) < MinQ))
                    {
                        double averageVirginRockT = node.AdjacentRibs.Average(r => RibHeatProperties.VirginRockT(r));
                        RibEndNodeProperties.SetAirT(node, averageVirginRockT);
                    }
                    else
                        RibEndNodeProperties.SetAirT(node, DefaultInitialT);
                }
            }
        }

        /// <summary>
        /// Runs _nodeTIterationCount passes over a node list fetched once. A node with a measured
        /// temperature is never changed. Every other node tries the min-max constraint rule first
        /// and falls back to the flow-weighted average only when that rule queues nothing.
        /// </summary>
        private void DistributeNodeTemperature()
        {
            IList<IRibEndNode> nodes = TargetNodes();
            int nodeCount = nodes.Count;

            _currentNodeTIteration = 0;
            while (_currentNodeTIteration < _nodeTIterationCount)
            {
                for (int i = 0; i < nodeCount; i++)
                {
                    IRibEndNode node = nodes[i];

                    if (!RibEndNodeHeatProperties.MeasuredAirT(node).HasValue)
                    {
                        if (!FixNodeTUsingMinMaxConstraints(node))
                            FixNodeTUsingAverage(node);

                        // The UI is refreshed in passes 0, 100, 200 and so on, once for each
                        // unmeasured node in those passes.
                        if (_currentNodeTIteration%100 == 0)
                            UIHelpers.UpdateUI();
                    }
                }
                // Queued temperatures are applied only after the whole pass, so every node reads
                // its neighbours' values from the previous pass and the result does not depend on
                // node order.
                FixAllNodeTemperatures();
                _currentNodeTIteration++;
            }
        }

        /// <summary>
        /// Распределяет температуру 
        /// на основе взвешенного по расходам среднего
        /// </summary>
        private void FixNodeTUsingAverage(IRibEndNode ribEndNode)
        {
            // Builds two estimates of this node's temperature. Ribs bringing air in predict it
            // forward from their upstream node with CalculateResultAirT; ribs taking air out
            // predict it backward from their downstream node with CalculateInitialAirT. Example:
            // inflow estimates of 20 at Q 2 and 26 at Q 1 average to 22, and a single outflow
            // estimate of 24 then gives (22+24)/2 = 23.
            var adjacentRibs = ribEndNode.AdjacentRibs.ToList();
            var adjacentRibCount = adjacentRibs.Count;
            if (adjacentRibCount == 0)
                return;

            double airflowOut = 0;
            double weightedOutT = 0;
            double airflowIn = 0;
            double weightedInT = 0;
            
            for (int i = 0; i < adjacentRibCount; i++)
            {
                IRib adjacentRib = adjacentRibs[i];

                double tSurveyQ = RibHeatProperties.TSurveyQ(adjacentRib);
                if (Math.Abs(tSurveyQ) < MinQ)
                    continue;

                // Positive survey flow runs from FromNode to ToNode, so this test selects the ribs
                // whose air arrives at this node.
                if ((adjacentRib.ToNode == ribEndNode && tSurveyQ > 0.0) ||
                    (adjacentRib.FromNode == ribEndNode && tSurveyQ < 0.0))
                {
                    double? resultAirT = CalculateResultAirT(adjacentRib, _heatFactor, _useAutoCompression);
                    if (resultAirT != null)
                    {
                        weightedOutT += (resultAirT.Value*Math.Abs(tSurveyQ));
                        airflowOut += Math.Abs(tSurveyQ);
                    }
                }
                else
                {
                    double? resultAirT = CalculateInitialAirT(adjacentRib, _heatFactor, _useAutoCompression);
                    if (resultAirT != null)
                    {
                        weightedInT += (resultAirT.Value*Math.Abs(tSurveyQ));
                        airflowIn += Math.Abs(tSurveyQ);
                    }
                }
            }

            bool haveOut = airflowOut > 0.0;
            if (haveOut)
                weightedOutT /= airflowOut;

            bool haveIn = airflowIn > 0.0;
            if (haveIn)
                weightedInT /= airflowIn;

            // When no rib has measurable flow, neither group exists and nothing is queued, so the
            // node keeps its current temperature.
            if (haveOut && haveIn)
                SetNodeFixedAirT(ribEndNode, (weightedOutT + weightedInT) / 2.0);
            else if (haveOut)
                SetNodeFixedAirT(ribEndNode, weightedOutT);
            else if (haveIn)
                SetNodeFixedAirT(ribEndNode, weightedInT);
        }

        /// <summary>
        /// Tries to place the node temperature between two groups of neighbour constraints. It
        /// returns true only when it queues a value; false sends the caller to
        /// FixNodeTUsingAverage. Ribs with negligible flow are skipped. A rib carrying air away
        /// from the node counts only when HasOnlyOneInputStream is true for its downstream node.
        /// </summary>
        private bool FixNodeTUsingMinMaxConstraints(IRibEndNode ribEndNode)
        {
            IList<IRib> allAdjacentRibs = ribEndNode.AdjacentRibs;
            int adjacentRibCount = allAdjacentRibs.Count;
            if (adjacentRibCount == 0)
                return false;

            double outputStreamInitAirTMin = double.MaxValue;
            double? outputStreamMinDelta = null;

            double inputStreamInitAirTMax = double.MinValue;
            double? inputStreamMaxDelta = null;

            double outputStreamQ = 0;
            double outputStreamAirTxQ = 0;
            double outputStreamAirTxDeltaxQ = 0;

            double inputStreamQ = 0;
            double inputStreamAirTxQ = 0;
            double inputStreamAirTxDeltaxQ = 0;
            
            for (int i = 0; i < adjacentRibCount; i++)
            {
                IRib rib = allAdjacentRibs[i];
                double tSurveyQ = RibHeatProperties.TSurveyQ(rib);
                double rq = Math.Abs(tSurveyQ);
                if (rq < MinQ)
                    continue;

                double virginRockT = RibHeatProperties.VirginRockT(rib);

                double adjacentNodeAirT = 0.0;

                // Stays null for a rib that leaves towards a node with several inflows, and such a
                // rib is ignored.
                bool? isOutputStream = null;
                if (rib.ToNode == ribEndNode)
                {
                    adjacentNodeAirT = RibEndNodeProperties.AirT(rib.FromNode);
                    if (tSurveyQ > 0.0)
                        isOutputStream = true;
                    else if (HasOnlyOneInputStream(rib.FromNode))
                        isOutputStream = false;
                }
                else
                {
                    adjacentNodeAirT = RibEndNodeProperties.AirT(rib.ToNode);
                    if (tSurveyQ < 0.0)
                        isOutputStream = true;
                    else if (HasOnlyOneInputStream(rib.ToNode))
                        isOutputStream = false;
                }


                // For a rib bringing air in, the temperature predicted here is compared with the
                // upstream node's temperature, shifted by auto compression when that is enabled. A
                // rib that heats the air adds its flow-weighted upstream temperature and change to
                // the input sums, a rib that cools it adds them to the output sums, and a zero
                // change adds nothing.
                if (isOutputStream == true)
                {
                    double? backwardAirT = CalculateResultAirT(rib, _heatFactor, _useAutoCompression);
                    if (backwardAirT.HasValue)
                    {
                        if (_useAutoCompression)
                            adjacentNodeAirT += AirTDeltaFromAutoCompression(rib);

                        double airTDelta = backwardAirT.Value - adjacentNodeAirT;
                        if (airTDelta > 0.0)
                        {
                            inputStreamAirTxQ += (adjacentNodeAirT*rq);
                            inputStreamAirTxDeltaxQ += (Math.Abs(airTDelta)*rq);
                            inputStreamQ += rq;
                        }
                        else if (airTDelta < 0.0)
                        {
                            outputStreamAirTxQ += (adjacentNodeAirT*rq);
                            outputStreamAirTxDeltaxQ += (Math.Abs(airTDelta)*rq);
                            outputStreamQ += rq;
                        }
                    }
                }
                else if (isOutputStream == false)
                {
                    // For a rib taking air out, the temperature this node would need in order to
                    // produce the downstream value is compared with that value. Only the lowest
                    // such neighbour is kept when it is warmer than required, and only the highest
                    // when it is colder, each with its own absolute change.
                    double? forwardAirT = CalculateInitialAirT(rib, _heatFactor, _useAutoCompression);
                    if (forwardAirT.HasValue)
                    {
                        if (_useAutoCompression)
                            adjacentNodeAirT -= AirTDeltaFromAutoCompression(rib);

                        double airTDelta = adjacentNodeAirT - forwardAirT.Value;
                        if (airTDelta > 0.0)
                        {
                            if (adjacentNodeAirT < outputStreamInitAirTMin)
                            {
                                outputStreamInitAirTMin = adjacentNodeAirT;
                                outputStreamMinDelta = Math.Abs(airTDelta);
                            }
                        }
                        else if (airTDelta < 0.0)
                        {
                            if (adjacentNodeAirT > inputStreamInitAirTMax)
                            {
                                inputStreamInitAirTMax = adjacentNodeAirT;
                                inputStreamMaxDelta = Math.Abs(airTDelta);
                            }
                        }
                    }
                }
            }


            // Output group value: the flow-weighted mean from the sums, replaced by the lowest
            // downstream bound when that bound is lower. Its weight is the matching mean change or
            // the bound's own change, and with no sums the bound is used alone.
            double? outputStreamValueToUse = null;
            double outputStreamWeight = 0;
            if (outputStreamQ > 0.0)
            {
                outputStreamAirTxQ /= outputStreamQ;
                outputStreamAirTxDeltaxQ /= outputStreamQ;
                if (outputStreamMinDelta.HasValue)
                {
                    if (outputStreamAirTxQ < outputStreamInitAirTMin)
                    {
                        outputStreamValueToUse = outputStreamAirTxQ;
                        outputStreamWeight = outputStreamAirTxDeltaxQ;
                    }
                    else
                    {
                        outputStreamValueToUse = outputStreamInitAirTMin;
                        outputStreamWeight = outputStreamMinDelta.Value;
                    }
                }
                else
                {
                    outputStreamValueToUse = outputStreamAirTxQ;
                    outputStreamWeight = outputStreamAirTxDeltaxQ;
                }
            }
            else if (outputStreamMinDelta.HasValue)
            {
                outputStreamValueToUse = outputStreamInitAirTMin;
                outputStreamWeight = outputStreamMinDelta.Value;
            }

            //входящий поток
            double? inputStreamValueToUse = null;
            // Mirrors the output group, except that the highest bound is used and the larger of
            // the two values wins.
            double inputStreamWeight = 0;
            if (inputStreamQ > 0.0)
            {
                inputStreamAirTxQ /= inputStreamQ;
                inputStreamAirTxDeltaxQ /= inputStreamQ;
                if (inputStreamMaxDelta.HasValue)
                {
                    if (inputStreamAirTxQ > inputStreamInitAirTMax)
                    {
                        inputStreamValueToUse = inputStreamAirTxQ;
                        inputStreamWeight = inputStreamAirTxDeltaxQ;
                    }
                    else
                    {
                        inputStreamValueToUse = inputStreamInitAirTMax;
                        inputStreamWeight = inputStreamMaxDelta.Value;
                    }
                }
                else
                {
                    inputStreamValueToUse = inputStreamAirTxQ;
                    inputStreamWeight = inputStreamAirTxDeltaxQ;
                }
            }
            else if (inputStreamMaxDelta.HasValue)
            {
                inputStreamValueToUse = inputStreamInitAirTMax;
                inputStreamWeight = inputStreamMaxDelta.Value;
            }


            // Each value is weighted by the other group's change, which puts the result nearer the
            // group with the smaller change. Example: input 10 with weight 4 and output 30 with
            // weight 1 give (1*10 + 4*30)/5 = 26.
            if (outputStreamValueToUse.HasValue && inputStreamValueToUse.HasValue)
            {
                if (inputStreamWeight + outputStreamWeight > 0.0)
                {
                    double newAirT = ((outputStreamWeight * inputStreamValueToUse.Value) + (inputStreamWeight * outputStreamValueToUse.Value)) / (inputStreamWeight + outputStreamWeight);
                    SetNodeFixedAirT(ribEndNode, newAirT);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Counts the ribs carrying measurable flow into the node and returns false as soon as it
        /// finds a second one. A node that has ribs but no such inflow also returns true, while a
        /// node with no ribs returns false.
        /// </summary>
        private bool HasOnlyOneInputStream(IRibEndNode node)
        {
            var adjacentRibs = node.AdjacentRibs.ToList();
            var adjacentRibCount = adjacentRibs.Count;
            if (adjacentRibCount == 0)
                return false;

            int inputCount = 0;
            for (int i = 0; i < adjacentRibCount; i++)
            {
                IRib adjacentRib = adjacentRibs[i];

                double tSurveyQ = RibHeatProperties.TSurveyQ(adjacentRib);
                if (Math.Abs(tSurveyQ) < MinQ)
                    continue;

                if ((adjacentRib.ToNode == node && tSurveyQ > 0.0) ||
                    (adjacentRib.ToNode != node && tSurveyQ < 0.0))
                {
                    inputCount++;
                    if (inputCount > 1)
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Temperatures computed during the current pass, held here until FixAllNodeTemperatures
        /// writes them.
        /// </summary>
        private readonly List<Tuple<IRibEndNode, double>> _temperaturesToFix = new List<Tuple<IRibEndNode, double>>();

        private void SetNodeFixedAirT(IRibEndNode ribEndNode, double newAirT)
        {
            _temperaturesToFix.Add(Tuple.Create(ribEndNode, newAirT));
        }

        private void FixAllNodeTemperatures()
        {
            for (int i = 0; i < _temperaturesToFix.Count; i++)
            {
                Tuple<IRibEndNode, double> toFix = _temperaturesToFix[i];

                IRibEndNode node = toFix.Item1;
                double airT = toFix.Item2;

                RibEndNodeProperties.SetAirT(node, airT);
            }
            // Clearing the queue stops values from one pass from being written again in the next.
            _temperaturesToFix.Clear();
        }

        /// <summary>
        /// Passes the elevation drop along the survey flow, upstream minus downstream, to
        /// HeatPhysicsHelper.AirTDeltaFromAutoCompression. For example, positive flow from a node
        /// at 100 to one at 40 passes 60. Negligible flow gives 0.
        /// </summary>
        internal static double AirTDeltaFromAutoCompression(IRib rib)
        {
            double terQ = RibHeatProperties.TSurveyQ(rib);
            if (Math.Abs(terQ) < MinQ)
                return 0.0;

            return HeatPhysicsHelper.AirTDeltaFromAutoCompression(terQ > 0.0
                    ? rib.FromNode.Elevation - rib.ToNode.Elevation
                    : rib.ToNode.Elevation - rib.FromNode.Elevation);
        }

        /// <summary>
        /// Predicts the temperature at a rib's downstream end from its upstream node. With q1 =
        /// e^(heatFactor * perimeter * length / (1231.125 * |Q|)), the result is (upstream +
        /// rock*(q1-1))/q1, so it moves towards rock temperature as q1 grows. Upstream 10, rock 30
        /// and q1 = 2 give 20, and heatFactor 0 leaves the upstream value unchanged. Auto
        /// compression is added to the upstream value first, negligible flow returns null, and the
        /// result is clamped to MinAirT..MaxAirT.
        /// </summary>
        internal static double? CalculateResultAirT(IRib rib, double heatFactor, bool useAutoCompression)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");
            if (heatFactor < 0.0)
                throw new ArgumentOutOfRangeException("heatFactor");

            double terQ = RibHeatProperties.TSurveyQ(rib);
            if (Math.Abs(terQ) < MinQ)
                return null;

            double adjacentNodeAirT = 0.0;
            if (terQ >= 0.0)
                adjacentNodeAirT = RibEndNodeProperties.AirT(rib.FromNode);
            else
                adjacentNodeAirT = RibEndNodeProperties.AirT(rib.ToNode);

            if (useAutoCompression)
                adjacentNodeAirT += AirTDeltaFromAutoCompression(rib);

            double virginRockT = RibHeatProperties.VirginRockT(rib);
            double l = rib.RealLength();
            double p = RibProperties.CalculatePerimeter(rib);

            double q1 = Math.Pow(Math.E, (heatFactor * p * l) / (1231.125 * Math.Abs(terQ)));
            double result = (adjacentNodeAirT + (virginRockT * (q1 - 1))) / q1;
            result = Math.Max(MinAirT, Math.Min(MaxAirT, result));
            return result;
        }

        /// <summary>
        /// Inverts CalculateResultAirT. From the downstream node's temperature it returns the
        /// upstream temperature that would produce it: q1*downstream - (q1-1)*rock, minus auto
        /// compression. Downstream 20, rock 30 and q1 = 2 give 10, which matches the forward
        /// example before clamping. Negligible flow returns null.
        /// </summary>
        internal static double? CalculateInitialAirT(IRib rib, double heatFactor, bool useAutoCompression)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");
            if (heatFactor < 0.0)
                throw new ArgumentOutOfRangeException("heatFactor");

            double terQ = RibHeatProperties.TSurveyQ(rib);
            if (Math.Abs(terQ) < MinQ)
                return null;

            double adjacentNodeAirT = 0.0;
            if (terQ >= 0.0)
                adjacentNodeAirT = RibEndNodeProperties.AirT(rib.ToNode);
            else
                adjacentNodeAirT = RibEndNodeProperties.AirT(rib.FromNode);

            double virginRockT = RibHeatProperties.VirginRockT(rib);
            double l = rib.RealLength();
            double p = RibProperties.CalculatePerimeter(rib);

            double q1 = Math.Pow(Math.E, (heatFactor * p * l) / (1231.125 * Math.Abs(terQ)));
            double result = q1 * adjacentNodeAirT - (q1 - 1) * virginRockT;

            if (useAutoCompression)
                result -= AirTDeltaFromAutoCompression(rib);

            result = Math.Max(MinAirT, Math.Min(MaxAirT, result));
            return result;
        }

        /// <summary>
        /// Gap between the node temperature and the mixed inflow temperature below which
        /// FixInputStreamAirTDeltas leaves the rib deltas unchanged.
        /// </summary>
        private double _airTEpsilon = 0.0001;

        /// <summary>
        /// These fields copy NodeTemperatureDistributionOptions.Default when the task is
        /// constructed, so later changes to the options do not reach an existing task.
        /// </summary>
        private bool _useVisibleNodesOnly = NodeTemperatureDistributionOptions.Default.UseVisibleNodesOnly;

        private int _nodeTIterationCount = NodeTemperatureDistributionOptions.Default.NodeTIterationCount;

        /// <summary>
        /// Number of correction passes FixInputStreamAirTDeltas makes for each node; no public
        /// property exposes it.
        /// </summary>
        private int _ribDeltaTIterationCount = NodeTemperatureDistributionOptions.Default.RibDeltaTIterationCount;

        private double _heatFactor = NodeTemperatureDistributionOptions.Default.HeatTransferFactor;

        private bool _useAutoCompression = NodeTemperatureDistributionOptions.Default.UseAutoCompression;

        /// <summary>
        /// Runs on every target node after relaxation. The UI refresh test reuses
        /// _currentNodeTIteration, which no longer changes at this point: with 1000 iterations the
        /// UI refreshes after every node, and with 150 it never does.
        /// </summary>
        private void FixRibAirTemperatureDeltas()
        {
            var nodes = TargetNodes();
            for (int i = 0, count = nodes.Count; i < count; i++)
            {
                IRibEndNode node = nodes[i];
                FixRibAirTDeltas(node);

                if (_currentNodeTIteration % 100 == 0)
                    UIHelpers.UpdateUI();
            }
        }

        /// <summary>
        /// For each rib bringing measurable air into the node, stores the predicted outlet
        /// temperature minus the upstream node's temperature as the rib's survey air temperature
        /// delta. It also collects those ribs with their upstream temperatures and the total inflow
        /// for the correction step. Ribs leaving the node are left alone here; they are handled
        /// when their downstream node is processed, if that node is a target.
        /// </summary>
        private void FixRibAirTDeltas(IRibEndNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            var adjacentRibs = node.AdjacentRibs.ToList();
            var adjacentRibCount = adjacentRibs.Count;

            double totalInputStreamQ = 0.0;
            var inputStreamRibs = new List<Tuple<IRib, double>>();

            for (int i = 0; i < adjacentRibCount; i++)
            {
                IRib adjacentRib = adjacentRibs[i];
                double terQ = RibHeatProperties.TSurveyQ(adjacentRib);
                if (Math.Abs(terQ) < MinQ)
                    continue;

                double adjacentNodeAirT = 0.0;
                if (adjacentRib.ToNode == node && terQ > 0.0)
                    adjacentNodeAirT = RibEndNodeProperties.AirT(adjacentRib.FromNode);
                else if (adjacentRib.FromNode == node && terQ < 0.0)
                    adjacentNodeAirT = RibEndNodeProperties.AirT(adjacentRib.ToNode);
                else
                    continue;

                double? resultAirT = CalculateResultAirT(adjacentRib, _heatFactor, _useAutoCompression);
                if (resultAirT == null)
                {
                    RibHeatProperties.SetTSurveyAirTDelta(adjacentRib, 0.0);
                    continue;
                }

                double airTDelta = resultAirT.Value - adjacentNodeAirT;

                RibHeatProperties.SetTSurveyAirTDelta(adjacentRib, airTDelta);

                totalInputStreamQ += Math.Abs(terQ);
                inputStreamRibs.Add(Tuple.Create(adjacentRib, adjacentNodeAirT));
            }

            // A node with no measurable inflow keeps the deltas as set and skips correction.
            if (totalInputStreamQ > 0.0)
                FixInputStreamAirTDeltas(node, totalInputStreamQ, inputStreamRibs);
        }

        private void FixInputStreamAirTDeltas(IRibEndNode node, double totalInputStreamQ,
            List<Tuple<IRib, double>> inputStreamRibs)
        {
            //обсчитываем N раз
            double nodeAirT = RibEndNodeProperties.AirT(node);
            // On each of up to _ribDeltaTIterationCount passes, compares the node temperature with
            // CalculateMixedAirT. When the gap is above _airTEpsilon, it adds
            // gap*totalInputStreamQ/(q*count) to each rib's delta. Example: gap 1, total inflow 10
            // and ribs with Q 4 and 6 get 1.25 and about 0.83, whose flow-weighted mean is exactly
            // the gap of 1.
            for (int i = 0; i < _ribDeltaTIterationCount; i++)
            {
                double calculatedAirT = RibEndNodeHeatProperties.CalculateMixedAirT(node);
                if (Math.Abs(calculatedAirT - nodeAirT) > _airTEpsilon)
                {
                    //если температуры отличаются, проходим по каждому звену, и прибавляем или вычитаем дельту
                    double airTDeltaToFix = nodeAirT - calculatedAirT;
                    for (int j = 0, count = inputStreamRibs.Count; j < count; j++)
                    {
                        var nodeRibPair = inputStreamRibs[j];
                        IRib rib = nodeRibPair.Item1;
                        double adjacentNodeAirT = nodeRibPair.Item2;
                        double currentAirTDelta = RibHeatProperties.TSurveyAirTDelta(rib);

                        double autocompressonAirT = AirTDeltaFromAutoCompression(rib);
                        // Auto compression is taken out of the delta so the rock temperature
                        // limits below act on the heat exchange part alone; it is added back at
                        // the end.
                        if (_useAutoCompression)
                        {
                            adjacentNodeAirT += autocompressonAirT;
                            currentAirTDelta -= autocompressonAirT;
                        }

                        double virginRockT = RibHeatProperties.VirginRockT(rib);
                        double q = Math.Abs(RibHeatProperties.TSurveyQ(rib));
                        double airTDeltaByQ = airTDeltaToFix*totalInputStreamQ/(q*count);
                        double newAirTDelta = currentAirTDelta + airTDeltaByQ;

                        // A cooling change for air colder than the rock is zeroed, and its amount
                        // moves into the auto compression part. A positive part is not allowed to
                        // fall below zero, and a part of exactly zero absorbs nothing.
                        if (adjacentNodeAirT < virginRockT && newAirTDelta < 0.0)
                        {
                            if (autocompressonAirT < 0.0)
                                autocompressonAirT += newAirTDelta;
                            else if (autocompressonAirT > 0.0)
                            {
                                autocompressonAirT += newAirTDelta;
                                autocompressonAirT = Math.Max(autocompressonAirT, 0.0);
                            }
                            newAirTDelta = 0.0;
                        }

                        // Mirrors the case above for air warmer than the rock with a heating
                        // change; here a negative part is not allowed to rise above zero.
                        if (adjacentNodeAirT > virginRockT && newAirTDelta > 0.0)
                        {
                            if (autocompressonAirT > 0.0)
                                autocompressonAirT += newAirTDelta;
                            else if (autocompressonAirT < 0.0)
                            {
                                autocompressonAirT += newAirTDelta;
                                autocompressonAirT = Math.Min(autocompressonAirT, 0.0);
                            }
                            newAirTDelta = 0.0;
                        }

                        // Caps the change so the air stops 0.1 short of rock temperature; for
                        // example, upstream 10, rock 15 and a change of 7 becomes 4.9.
                        if ((adjacentNodeAirT < virginRockT) && (newAirTDelta > virginRockT - adjacentNodeAirT))
                            newAirTDelta = virginRockT - adjacentNodeAirT - MinQ;
                        else if ((adjacentNodeAirT > virginRockT) && (newAirTDelta < virginRockT - adjacentNodeAirT))
                            newAirTDelta = virginRockT - adjacentNodeAirT + MinQ;

                        // The adjusted auto compression part reaches the stored delta only when
                        // auto compression is enabled.
                        if (_useAutoCompression)
                            newAirTDelta += autocompressonAirT;

                        RibHeatProperties.SetTSurveyAirTDelta(rib, newAirTDelta);
                    }
                }
            }           
        }
    }
}
