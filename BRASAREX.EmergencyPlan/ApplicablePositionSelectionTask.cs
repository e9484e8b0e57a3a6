/*
 * Finds fire-type positions whose listed airways are reached from a start airway by walking
 * against the airflow. SelectPositions stores the ventilation mode and then runs the search, which
 * reads that field, so that call order matters. The search takes airways from a queue one at a
 * time, each at most once. It adds every fire position that lists the airway, then queues the
 * airways that feed air into the node where the current airway's air comes from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class ApplicablePositionSelectionTask
    {
        /// <summary>
        /// Flows whose magnitude is MinQ or less count as no airflow: AirSourceNode returns null
        /// for them, and the walk stops there.
        /// </summary>
        public const double MinQ = 0.1;

        /// <summary>
        /// Assigned by SelectPositions before each search; AirSourceNode reads flows through it.
        /// </summary>
        private VentMode _ventMode;

        IEnumerable<INode> SearchDangerousPositions(IRib startRib)
        {
            // Fire positions are fetched once per search and then tested against every airway
            // taken from the queue.
            var positions = IoC.Scene.Nodes(TextTypes.Position)
                .Where(p => PositionProperties.AccidentType(p) == AccidentTypes.Fire)
                .ToList();

            var result = new Dictionary<Guid, INode>();

            var ribsToTest = new List<IRib> { startRib };
            // A rib can be queued twice before it is processed, so this set is checked again when
            // the rib comes off the queue.
            var notApplicableRibs = new HashSet<IRib>();
            while (true)
            {
                var currentRib = ribsToTest.FirstOrDefault();
                if (currentRib == null)
                {
                    break;
                }

                ribsToTest.RemoveAt(0);
                if (!notApplicableRibs.Contains(currentRib))
                {
                    notApplicableRibs.Add(currentRib);

                    for (int i = 0; i < positions.Count; i++)
                    {
                        var position = positions[i];
                        if (!result.ContainsKey(position.Id))
                        {
                            // The position is added once, even if it lists the airway more than
                            // once.
                            if (PositionProperties.Ribs(position).Any(l => l.RibId == currentRib.Id))
                            {
                                result.Add(position.Id, position);
                            }
                        }
                    }

                    // Example: rib A→B with q = 5 has source A. A neighbour C→A with q = 3 has
                    // source C, not A, so it feeds A and is queued. A neighbour A→D with q = 3 has
                    // source A and is skipped.
                    var source = AirSourceNode(currentRib);
                    if (source != null)
                    {
                        var adjacent = source.AdjacentRibs.ToList();
                        for (int j = 0; j < adjacent.Count; j++)
                        {
                            var rib = adjacent[j];
                            var newSource = AirSourceNode(rib);
                            if (!(newSource == null
                                || newSource == source
                                || notApplicableRibs.Contains(rib)))
                            {
                                ribsToTest.Add(rib);
                            }
                        }
                    }
                }
            }

            return result.Values;
        }

        /// <summary>
        /// Gives the node air enters from: q = 0.5 gives FromNode, q = -0.5 gives ToNode, and q =
        /// 0.05 gives null.
        /// </summary>
        IRibEndNode AirSourceNode(IRib rib)
        {
            var q = _ventMode.RibQ(rib);
            if (q > MinQ)
            {
                return rib.FromNode;
            }
            else if (q < -MinQ)
            {
                return rib.ToNode;
            }

            return null;
        }

        public IEnumerable<INode> SelectPositions(
            IRib rib, 
            VentMode ventMode = null)
        {
            _ = rib ?? throw new ArgumentNullException(nameof(rib));
            // With no mode given, flows come from a new CurrentQsVentMode.
            _ventMode = ventMode ?? new CurrentQsVentMode();

            return SearchDangerousPositions(rib);
        }
    }
}
