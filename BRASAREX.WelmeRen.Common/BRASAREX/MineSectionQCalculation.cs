/*
 * Computes a flow-weighted share between 0 and 1 for one mine section by pushing marker values
 * along the direction of air flow through the rib network. Run fixes the order of the steps.
 * PopulateRibs collects the ribs of the target section and of its sibling sections.
 * DistributeRibValues seeds boundary ribs and spreads values node by node through a breadth-first
 * queue. CalculateResultValue averages the values found at the target section's nodes. The steps
 * share state only through instance fields, which are cleared again on every Run. PropertyType
 * decides which side seeds 1: sibling sections for UsedAir, the target section itself for
 * Recirculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX
{
	/// <summary>
	/// Algorithm for calculation for a used air or a recirculation
	/// </summary>
	public class MineSectionQCalculation
	{
		/// <summary>
		/// Minimum air flow (in cubic meters per second) that is supposed to be flowing in a node
		/// </summary>
		public const double MinQ = 0.1;

		/// <summary>
		/// Filled by PopulateRibs from TargetSection.Ribs(); the seeding scans and the final
		/// average both walk this set.
		/// </summary>
		private readonly HashSet<BRASAREX.WelmeRen.Common.IRib> _targetSectionRibs = new HashSet<BRASAREX.WelmeRen.Common.IRib>();
		private readonly HashSet<BRASAREX.WelmeRen.Common.IRib> _parentSectionRibs = new HashSet<BRASAREX.WelmeRen.Common.IRib>();
		/// <summary>
		/// Union of the ribs of every sibling under the same parent; stays empty when the target
		/// has no parent.
		/// </summary>
		private readonly HashSet<BRASAREX.WelmeRen.Common.IRib> _otherSectionsRibs = new HashSet<BRASAREX.WelmeRen.Common.IRib>();

		/// <summary>
		/// A node or rib missing from these maps reads as 0 in EndNodeValue and
		/// CalculateEndNodeValue.
		/// </summary>
		private readonly Dictionary<BRASAREX.WelmeRen.Common.IRibEndNode, double> _endNodeValues = new Dictionary<BRASAREX.WelmeRen.Common.IRibEndNode, double>();
		private readonly Dictionary<BRASAREX.WelmeRen.Common.IRib, double> _ribValues = new Dictionary<BRASAREX.WelmeRen.Common.IRib, double>();

		/// <summary>
		/// Pinned boundary ribs: a path entering a start rib carries 1 and one entering an end rib
		/// carries 0, whatever value it arrived with.
		/// </summary>
		private readonly HashSet<BRASAREX.WelmeRen.Common.IRib> _startRibs = new HashSet<BRASAREX.WelmeRen.Common.IRib>();
		private readonly HashSet<BRASAREX.WelmeRen.Common.IRib> _endRibs = new HashSet<BRASAREX.WelmeRen.Common.IRib>();

		private QProperties _property;
		private int _maxPathLength = 100;
		private double _epsilon = 0.01;

		/// <summary>
		/// Constructor for the class
		/// </summary>
		/// <param name="targetSection">Target section for calculating the property</param>
		public MineSectionQCalculation(BRASAREX.WelmeRen.Common.MineSection targetSection)
		{
			TargetSection = targetSection ?? throw new ArgumentNullException(nameof(targetSection));
		}

		/// <summary>
		/// Method to run the calculation algorithm
		/// </summary>
		public MineSectionQCalculation Run()
		{
			// DistributeRibValues reads the sets PopulateRibs fills, and CalculateResultValue
			// reads the node values DistributeRibValues leaves, so this order cannot change.
			PopulateRibs();
			DistributeRibValues();
			CalculateResultValue();

			return this;
		}

		/// <summary>
		/// Target section to calculate
		/// </summary>
		public BRASAREX.WelmeRen.Common.MineSection TargetSection { get; }

		/// <summary>
		/// Property (Q or Recirculation) to calculate
		/// </summary>
		public QProperties PropertyType
		{
			get => _property;
			set => _property = value;
		}

		/// <summary>
		/// Result value
		/// </summary>
		public double CalculatedValue { get; private set; }

		/// <summary>
		/// Maximum path depth where we consider a node value is possible to be changed (100 by default)
		/// </summary>
		public int MaxPathLength
		{
			get => _maxPathLength;
			set
			{
				// Values below 1 are ignored silently and the previous limit stays.
				if (value < 1) return;
				_maxPathLength = value;
			}
		}

		/// <summary>
		/// In which extend end node values are not changing anymore (0.01 by default)
		/// </summary>
		public double Epsilon
		{
			get => _epsilon;
			set
			{
				// Zero or negative values are ignored; a positive threshold is what lets revisited
				// nodes stop re-queuing.
				if (value <= 0) return;
				_epsilon = value;
			}
		}

		private void PopulateRibs()
		{
			_targetSectionRibs.Clear();
			_parentSectionRibs.Clear();
			_otherSectionsRibs.Clear();
			_startRibs.Clear();
			_endRibs.Clear();

			var targetRibs = TargetSection.Ribs();
			for (var i = 0; i < targetRibs.Count; i++)
			{
				_targetSectionRibs.Add(targetRibs[i]);
			}

			var parentSection = TargetSection.Parent();
			// Without a parent there are no siblings, so no start or end ribs come from other
			// sections.
			if (parentSection is null) return;

			var parentRibs = parentSection.Ribs();
			for (var i = 0; i < parentRibs.Count; i++)
			{
				_parentSectionRibs.Add(parentRibs[i]);
			}

			foreach (var siblingSection in (parentSection).ChildSections)
			{
				if (!ReferenceEquals(siblingSection, TargetSection))
				{
					var siblingRibs = siblingSection.Ribs();
					for (var i = 0; i < siblingRibs.Count; i++)
					{
						var siblingRib = siblingRibs[i];
						if (!_otherSectionsRibs.Contains(siblingRib))
						{
							_otherSectionsRibs.Add(siblingRib);
						}
					}
				}
			}
		}

		private double ValueForTargetSection()
		{
			if (PropertyType == QProperties.UsedAir) return 0;

			if (PropertyType == QProperties.Recirculation) return 1;

			return 0;
		}

		private double ValueForOtherSections()
		{
			if (PropertyType == QProperties.UsedAir) return 1;

			if (PropertyType == QProperties.Recirculation) return 0;

			return 1;
		}

		private void DistributeRibValues()
		{
			// Values from an earlier Run are dropped; start ribs receive 1 again while they are
			// found.
			_ribValues.Clear();
			_endNodeValues.Clear();

			var pathInfos = new Queue<PathInfo>();

			// If PropertyType is neither UsedAir nor Recirculation, both scans only collect end
			// ribs and the queue stays empty, leaving every value and the result at 0.
			FindStartRibsOnTargetSection(pathInfos);
			FindStartRibsOnOtherSections(pathInfos);

			// Each queued path is one step along a rib in its flow direction. The loop ends
			// because paths longer than MaxPathLength are dropped, and a revisited node re-queues
			// its outgoing ribs only when its value moves by more than Epsilon.
			while (pathInfos.Count > 0)
			{
				var pathInfo = pathInfos.Dequeue();
				var ribNext = pathInfo.NextRib;

				if (pathInfo.PathLength > _maxPathLength) continue;

				if (_startRibs.Contains(ribNext))
				{
					pathInfo.RibValue = 1;
				}
				else
				{
					if (_endRibs.Contains(ribNext))
					{
						pathInfo.RibValue = 0;
					}
				}

				var nextNode = pathInfo.NextEndNode;

				// On a revisit the rib value is updated and both ends are recomputed, but the new
				// node value is kept only if it differs enough.
				if (_endNodeValues.ContainsKey(nextNode))
				{
					// check if end node value is going to change
					var currentEndNodeValue = _endNodeValues[nextNode];

					SetRibValue(ribNext, pathInfo.RibValue);
					var previousEndNodeValue = CalculateEndNodeValue(pathInfo.PreviousEndNode);
					SetEndNodeValue(pathInfo.PreviousEndNode, previousEndNodeValue);
					var nextEndNodeValue = CalculateEndNodeValue(nextNode);

					// Example with Epsilon 0.01: a node stored at 0.40 that now computes 0.405
					// keeps 0.40 and queues nothing, while 0.42 is stored and its outgoing ribs
					// are queued again.
					if (Math.Abs(nextEndNodeValue - currentEndNodeValue) > _epsilon)
					{
						SetEndNodeValue(nextNode, nextEndNodeValue);
						FindNextRibs(pathInfo, pathInfos);
					}
				}
				else
				{
					// calculate value first time
					SetRibValue(ribNext, pathInfo.RibValue);
					// On a first visit the value is stored and propagation continues with no
					// change test.
					var oldEndNodeValue = CalculateEndNodeValue(pathInfo.PreviousEndNode);
					SetEndNodeValue(pathInfo.PreviousEndNode, oldEndNodeValue);
					var nextEndNodeValue = CalculateEndNodeValue(nextNode);
					SetEndNodeValue(nextNode, nextEndNodeValue);
					FindNextRibs(pathInfo, pathInfos);
				}
			}
		}

		/// <summary>
		/// The visited set is local, so a node shared with a sibling section is examined again by
		/// FindStartRibsOnOtherSections against the sibling rib set.
		/// </summary>
		private void FindStartRibsOnTargetSection(Queue<PathInfo> pathInfos)
		{
			var visitedNodes = new HashSet<BRASAREX.WelmeRen.Common.IRibEndNode>();

			var targetSectionRibs = _targetSectionRibs.ToList();
			for (var i = 0; i < targetSectionRibs.Count; i++)
			{
				var currentRib = targetSectionRibs[i];
				var targetSectionValue = ValueForTargetSection();

				var currentFromNode = currentRib.FromNode;
				if (!visitedNodes.Contains(currentFromNode))
				{
					FindStartRibsNearNode(currentFromNode, _targetSectionRibs, pathInfos,
						PropertyType == QProperties.Recirculation);
					visitedNodes.Add(currentFromNode);
				}

				var currentToNode = currentRib.ToNode;
				if (!visitedNodes.Contains(currentToNode))
				{
					FindStartRibsNearNode(currentToNode, _targetSectionRibs, pathInfos,
						PropertyType == QProperties.Recirculation);
					visitedNodes.Add(currentToNode);
				}
			}
		}

		/// <summary>
		/// Same scan over sibling ribs, producing start paths only in UsedAir mode and end ribs
		/// otherwise.
		/// </summary>
		private void FindStartRibsOnOtherSections(Queue<PathInfo> pathInfos)
		{
			var visitedNodes = new HashSet<BRASAREX.WelmeRen.Common.IRibEndNode>();

			var otherSectionRibs = _otherSectionsRibs.ToList();
			for (var i = 0; i < otherSectionRibs.Count; i++)
			{
				var currentRib = otherSectionRibs[i];
				var otherSectionsValue = ValueForOtherSections();

				var currentFromNode = currentRib.FromNode;
				if (!visitedNodes.Contains(currentFromNode))
				{
					FindStartRibsNearNode(
						currentFromNode,
						_otherSectionsRibs,
						pathInfos,
						PropertyType == QProperties.UsedAir);
					visitedNodes.Add(currentFromNode);
				}

				var currentToNode = currentRib.ToNode;
				if (!visitedNodes.Contains(currentToNode))
				{
					FindStartRibsNearNode(
						currentToNode,
						_otherSectionsRibs,
						pathInfos,
						PropertyType == QProperties.UsedAir);
					visitedNodes.Add(currentToNode);
				}
			}
		}

		/// <summary>
		/// Looks at a node on the area boundary: it is used only if some rib outside the area
		/// carries flow out of (Q above MinQ) or into (Q below -MinQ) this node. Matching area ribs
		/// become start ribs when startPaths is true, otherwise end ribs.
		/// </summary>
		private void FindStartRibsNearNode(
			BRASAREX.WelmeRen.Common.IRibEndNode endNode,
			HashSet<BRASAREX.WelmeRen.Common.IRib> areaRibs,
			Queue<PathInfo> pathInfos,
			bool startPaths)
		{
			var adjacentRibs = endNode.AdjacentRibs;
			// Both conditions describe an outside rib whose air leaves this node: positive Q runs
			// from FromNode to ToNode, and negative Q runs the other way. Without such a rib, the
			// node yields no start or end ribs.
			if (!adjacentRibs.Any(r => !areaRibs.Contains(r) && 
			                           (r.FromNode == endNode && r.Q > MinQ || r.ToNode == endNode && r.Q < -MinQ)))
				return;

			for (var i = 0; i < adjacentRibs.Count; i++)
			{
				var currentRib = adjacentRibs[i];

				var currentRibQ = currentRib.Q;

				if (!areaRibs.Contains(currentRib)) 
					continue;
				// Keeps an area rib only if Q > MinQ with its ToNode here, or Q < -MinQ with its
				// FromNode here; everything else is skipped.
				if (currentRibQ <= MinQ || currentRib.ToNode != endNode)
				{
					if (currentRibQ >= -MinQ || currentRib.FromNode != endNode)
						continue;
				}

				// Kept ribs are area ribs carrying air into this node, so a queued path enters the
				// node and propagation then follows the air out into the surrounding ribs.
				if (startPaths)
				{
					if (!_startRibs.Contains(currentRib))
					{
						// Given the filter above, NextEndNode resolves to endNode in both kept
						// cases and PreviousEndNode to the rib's other end.
						pathInfos.Enqueue(new PathInfo
						{
							NextRib = currentRib,
							NextEndNode = currentRib.ToNode == endNode ? currentRib.ToNode : currentRib.FromNode,
							PreviousEndNode = currentRib.ToNode == endNode ? currentRib.FromNode : currentRib.ToNode,
							PathLength = 1,
							RibValue = 1
						});
						// The seed is stored before the queue runs, so the first
						// CalculateEndNodeValue at this node already sees 1; the _startRibs check
						// keeps a rib from being queued twice.
						SetRibValue(currentRib, 1);
						_startRibs.Add(currentRib);
					}
				}
				else if (!_endRibs.Contains(currentRib))
				{
					_endRibs.Add(currentRib);
				}
			}
		}

		private void SetEndNodeValue(BRASAREX.WelmeRen.Common.IRibEndNode endNode, double value)
		{
			if (!_endNodeValues.ContainsKey(endNode))
			{
				_endNodeValues.Add(endNode, value);
			}
			else
			{
				_endNodeValues[endNode] = value;
			}
		}

		private double EndNodeValue(BRASAREX.WelmeRen.Common.IRibEndNode endNode)
		{
			return _endNodeValues.ContainsKey(endNode) ? _endNodeValues[endNode] : 0;
		}

		private void SetRibValue(BRASAREX.WelmeRen.Common.IRib rib, double value)
		{
			if (_ribValues.ContainsKey(rib))
			{
				_ribValues[rib] = value;
			}
			else
			{
				_ribValues.Add(rib, value);
			}
		}

		/// <summary>
		/// Takes the flow-weighted mean of the values on ribs whose air enters the node, skipping
		/// ribs with absolute Q below MinQ; outputQ sums those inflows and inputQ sums the
		/// outflows.
		/// </summary>
		private double CalculateEndNodeValue(BRASAREX.WelmeRen.Common.IRibEndNode endNode)
		{
			double newValue = 0;
			double outputQ = 0;
			double inputQ = 0;
			var adjacentRibs = endNode.AdjacentRibs;
			for (var i = 0; i < adjacentRibs.Count; i++)
			{
				var currentRib = adjacentRibs[i];
				var currentRibQ = currentRib.Q;
				var absCurrentRibQ = Math.Abs(currentRibQ);
				if (absCurrentRibQ < MinQ) continue;

				// Air enters the node when a positive Q ends here or a negative Q starts here;
				// ribs never given a value count as 0.
				if (endNode == currentRib.ToNode && currentRibQ > 0
				    || endNode == currentRib.FromNode && currentRibQ < 0)
				{
					// ribValue * currentQ;
					double ribValue = _ribValues.ContainsKey(currentRib) ? _ribValues[currentRib] : 0;
					newValue += ribValue * absCurrentRibQ;
					outputQ += absCurrentRibQ;
				}
				else
				{
					inputQ += absCurrentRibQ;
				}
			}

			// Balanced example: inflows of 2 at value 1 and 3 at value 0 against an outflow of 5
			// give 2/5 = 0.4. Unbalanced: an inflow of 2 at value 1 against an outflow of 4
			// divides by the larger 4, giving 0.5. A node with no qualifying ribs returns 0.
			if (Math.Abs(outputQ - inputQ) < MinQ)
			{
				if (outputQ > 0)
				{
					newValue /= outputQ;
				}
			}
			else
			{
				var max = Math.Max(outputQ, inputQ);

				if (max > 0)
				{
					newValue /= max;
				}
			}


			return newValue;
		}

		/// <summary>
		/// Queues every rib carrying air out of the node just reached, each with that node's stored
		/// value and a path length one longer; ribs below MinQ are never followed.
		/// </summary>
		private void FindNextRibs(PathInfo pathInfo, Queue<PathInfo> pathInfos)
		{
			var currentEndNode = pathInfo.NextEndNode;
			var currentEndNodeValue = EndNodeValue(currentEndNode);
			var adjacentRibs = currentEndNode.AdjacentRibs;
			for (var i = 0; i < adjacentRibs.Count; i++)
			{
				var currentRib = adjacentRibs[i];
				var currentRibQ = currentRib.Q;
				if (Math.Abs(currentRibQ) < MinQ) continue;

				if (currentRibQ > 0 && currentEndNode == currentRib.FromNode)
				{
					pathInfos.Enqueue(new PathInfo
					{
						NextEndNode = currentRib.ToNode,
						PreviousEndNode = currentRib.FromNode,
						NextRib = currentRib,
						PreviousRib = pathInfo.NextRib,
						PathLength = pathInfo.PathLength + 1,
						RibValue = currentEndNodeValue
					});
				}
				else if (currentRibQ < 0 && currentEndNode == currentRib.ToNode)
				{
					pathInfos.Enqueue(new PathInfo
					{
						NextEndNode = currentRib.FromNode,
						PreviousEndNode = currentRib.ToNode,
						NextRib = currentRib,
						PreviousRib = pathInfo.NextRib,
						PathLength = pathInfo.PathLength + 1,
						RibValue = currentEndNodeValue
					});
				}
			}
		}

		private void CalculateResultValue()
		{
			CalculatedValue = 0;
			double weightsSum = 0;

			var visitedEndNodes = new HashSet<BRASAREX.WelmeRen.Common.IRibEndNode>();

			var targetSectionRibs = _targetSectionRibs.ToList();
			// Each distinct node of the target ribs counts once, weighted by TargetSectionInputQ.
			// Example: values 1 and 0 with weights 3 and 1 give (3*1 + 1*0)/4 = 0.75.
			for (var i = 0; i < targetSectionRibs.Count; i++)
			{
				var currentRib = targetSectionRibs[i];
				var fromNode = currentRib.FromNode;
				if (!visitedEndNodes.Contains(fromNode))
				{
					var endNodeValue = EndNodeValue(fromNode);
					var weight = TargetSectionInputQ(fromNode);

					visitedEndNodes.Add(fromNode);

					CalculatedValue += endNodeValue * weight;
					weightsSum += weight;
				}

				var toNode = currentRib.ToNode;
				// The continue skips the block below, which is only a scope for the ToNode case.
				if (visitedEndNodes.Contains(toNode)) continue;
				{
					var endNodeValue = EndNodeValue(toNode);
					var weight = TargetSectionInputQ(toNode);

					visitedEndNodes.Add(toNode);

					CalculatedValue += endNodeValue * weight;
					weightsSum += weight;
				}
			}

			// When every weight is 0 the weighted sum is also 0, so CalculatedValue stays 0 rather
			// than being divided by zero.
			if (weightsSum > 0)
			{
				CalculatedValue /= weightsSum;
			}
		}

		/// <summary>
		/// Returns the net flow a node passes into the target section's own ribs. Ribs whose air
		/// leaves the node add their absolute Q, and ribs whose air arrives subtract it. Example:
		/// sending 3 into one target rib while receiving 1 from another gives 2. A negative net is
		/// clamped to 0, so nodes where air only leaves the section carry no weight.
		/// </summary>
		private double TargetSectionInputQ(BRASAREX.WelmeRen.Common.IRibEndNode endNode)
		{
			double Q = 0;

			var adjacentRibs = endNode.AdjacentRibs;
			for (var i = 0; i < adjacentRibs.Count; i++)
			{
				var rib = adjacentRibs[i];
				var ribQ = rib.Q;
				if (Math.Abs(ribQ) < MinQ) continue;

				if (_targetSectionRibs.Contains(rib))
				{
					if (ribQ > 0 && endNode == rib.ToNode
					    || ribQ < 0 && endNode == rib.FromNode)
					{
						// output flow
						Q -= Math.Abs(ribQ);
					}
					else
					{
						// input flow
						Q += Math.Abs(ribQ);
					}
				}
			}

			return Math.Max(Q, 0);
		}

		/// <summary>
		/// One queued step: the rib being entered, the node it leads to and the node it leaves, its
		/// step count from the seed, and the value it carries.
		/// </summary>
		private struct PathInfo
		{
			public BRASAREX.WelmeRen.Common.IRib NextRib;
			public BRASAREX.WelmeRen.Common.IRib PreviousRib;
			public BRASAREX.WelmeRen.Common.IRibEndNode NextEndNode;
			public BRASAREX.WelmeRen.Common.IRibEndNode PreviousEndNode;
			public int PathLength;
			public double RibValue; // (from 0 to 1, from 100% to 0%)
		}
	}
}
