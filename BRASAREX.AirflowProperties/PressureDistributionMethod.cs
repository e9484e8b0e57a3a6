/*
 * Estimates the air pressure at every node of an airway net from measured node pressures and rib
 * flow directions. Calculate fixes measured nodes at their values and starts all other nodes at
 * zero. It then sweeps the unknown nodes for exactly IterationCount passes; each node takes a
 * value between the pressures of neighbours that feed it and neighbours it feeds. Values updated
 * earlier in a sweep are used at once by later nodes, and results are left in each node's AirP.
 */
namespace BRASAREX.AirflowProperties
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Reresents an algorithm of pressure distribution. 
    /// </summary>
    public class PressureDistributionMethod
    {
        /// <summary>
        /// Represents the minimal possible value of System.Double value.
        /// </summary>
        public const double MinDoubleValue = -1e9;
        /// <summary>
        /// Represents the maximum possible value of System.Double value.
        /// </summary>
        public const double MaxDoubleValue = 1e9;

        int _iterationCount;
        bool _useRibResistances;
        /// <summary>
        /// Ribs whose absolute Q is at most this are treated as carrying no flow when neighbour
        /// pressures are chosen.
        /// </summary>
        double _minNonZeroQ = 0.01;

        public PressureDistributionMethod()
        {
            // PressureDistributionTask replaces these defaults with values from
            // PressureDistributionProperties.
            IterationCount = 100000;
            UseRibResistances = false;
        }

        public double MinNonZeroQ
        {
            get => _minNonZeroQ;
            set
            {
                // Negative values are ignored; zero lets every non-zero flow count.
                if (value < 0)
                    return;

                _minNonZeroQ = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum count of iterations.
        /// </summary>
        public int IterationCount
        {
            get => _iterationCount;
            set
            {
                // Negative values are ignored; zero skips the sweeps and leaves unknown nodes at
                // 0.
                if (value < 0)
                    return;

                _iterationCount = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to weight pressure at airway ends by thier resistances or not.
        /// </summary>
        public bool UseRibResistances
        {
            get => _useRibResistances;
            set => _useRibResistances = value;
        }

        IList<AiredNode> NodesWithKnownAirP(Net<AiredRib, AiredNode> net)
        {
            // Built as a list because Calculate both counts and enumerates it.
            return net.Nodes.Cast<AiredNode>().Where(n => n.MeasuredAirP.HasValue).ToList();
        }

        IEnumerable<AiredNode> NodesWithUnknowAirP(Net<AiredRib, AiredNode> net)
        {
            // Lazy query; Calculate turns it into an array once, before the sweeps.
            return net.Nodes.Cast<AiredNode>().Where(n => !n.MeasuredAirP.HasValue);
        }

        /// <summary>
        /// Gets the actual performed iteration count maded by the last call of the ‘Calculate’ method.
        /// </summary>
        public int ActualIterationCount { get; private set; }

        /// <summary>
        /// Computes the airway air pressure values of all airway ends.
        /// </summary>
        /// <param name="net">
        /// Represents the net of airways.
        /// </param>
        /// <returns>
        /// True of the calculation was successfull. Otherwise - false.
        /// </returns>
        public bool Calculate(Net<AiredRib, AiredNode> net)
        {
            if (net == null)
                throw new ArgumentNullException("net");

            var nodesWithKnowAirP = NodesWithKnownAirP(net);
            if (net.RibCount == 0)
                return true;

            if (nodesWithKnowAirP.Count < 1)
            {
                ErrorMessage = IoC.LanguageIsEnglish
                    ? "No end node with measured pressure"
                    : "Нет ни одного узла с известным давлением";
                return false;
            }

            if (nodesWithKnowAirP.Count < 2)
            {
                ErrorMessage = IoC.LanguageIsEnglish
                    ? "At least two nodes with known pressures are needed"
                    : "Узлов с известным давлением должно быть хотя бы два";
                return false;
            }

            // Measured nodes are never updated afterwards and act as fixed boundary values.
            foreach (var node in nodesWithKnowAirP)
                node.AirP = node.MeasuredAirP.Value;

            var nodesWithUnknowAirP = NodesWithUnknowAirP(net).ToArray();
            foreach (var node in nodesWithUnknowAirP)
                node.AirP = 0;

            ActualIterationCount = 0;
            // There is no convergence test: the loop always runs IterationCount passes and then
            // reports success.
            while (ActualIterationCount < _iterationCount)
            {
                for (int m = 0; m < nodesWithUnknowAirP.Length; ++m)
                {
                    var node = nodesWithUnknowAirP[m];
                    var ribs = node.NonAtmosphereRibs;

                    // A node with only atmosphere ribs keeps its current value.
                    if (ribs.Length == 0)
                        continue;

                    var minExtreme = MaxDoubleValue;
                    var minExtremeR = 1.0;

                    var maxExtreme = MinDoubleValue;
                    var maxExtremeR = 1.0;

                    for (int i = 0; i < ribs.Length; ++i)
                    {
                        var rib = ribs[i];
                        var q = rib.Q;

                        var resistance = 1.0;
                        // With UseRibResistances the weight is R·Q² of the rib; otherwise every
                        // rib weighs 1.
                        if (_useRibResistances)
                            resistance = rib.Resistance() * q * q;

                        // Пришли в узел.
                        if (rib.FromNode == node)
                        {
                            // The neighbour is the to node. Negative Q means air flows from it
                            // into this node, making it a candidate for minExtreme; positive Q
                            // means air leaves toward it, a candidate for maxExtreme.
                            var extremeAirP = rib.ToNode.AirP;

                            if (q < -_minNonZeroQ)
                            {
                                if (minExtreme > extremeAirP)
                                {
                                    minExtreme = extremeAirP;
                                    minExtremeR = resistance;
                                }
                            }
                            else if (q > _minNonZeroQ)
                            {
                                if (maxExtreme < extremeAirP)
                                {
                                    maxExtreme = extremeAirP;
                                    maxExtremeR = resistance;
                                }
                            }
                        }
                        else
                        {
                            // Mirror case with the from node as neighbour: positive Q flows into
                            // this node, and negative Q flows out of it.
                            var extremeAirP = rib.FromNode.AirP;

                            if (q > _minNonZeroQ)
                            {
                                if (minExtreme > extremeAirP)
                                {
                                    minExtreme = extremeAirP;
                                    minExtremeR = resistance;
                                }
                            }
                            else if (q < -_minNonZeroQ)
                            {
                                if (maxExtreme < extremeAirP)
                                {
                                    maxExtreme = extremeAirP;
                                    maxExtremeR = resistance;
                                }
                            }
                        }
                    }

                    // With both sides found, the result is a mean weighted by 1/R. For example,
                    // minExtreme 100 with R 2 and maxExtreme 40 with R 6 give (50 + 6.67) / (0.5 +
                    // 0.167) = 85, nearer the side with the smaller R. With one side, its value is
                    // taken; with none, the plain mean of neighbour pressures is used.
                    if (minExtreme < MaxDoubleValue && maxExtreme > MinDoubleValue)
                        node.AirP = (minExtreme / minExtremeR + maxExtreme / maxExtremeR) / (1.0 / minExtremeR + 1.0 / maxExtremeR);
                    else if (minExtreme < MaxDoubleValue || maxExtreme > MinDoubleValue)
                        node.AirP = minExtreme < MaxDoubleValue ? minExtreme : maxExtreme;
                    else
                        node.AirP = ribs.Average(r => r.FromNode == node ? r.ToNode.AirP : r.FromNode.AirP);
                }
                ++ActualIterationCount;
            }

            return true;
        }

        /// <summary>
        /// Gets the error message of the last failed pressure distribution calculation.
        /// </summary>
        public string ErrorMessage { get; private set; }
    }
}
