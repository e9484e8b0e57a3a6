/*
 * Estimates a flow-weighted share for one mine section by spreading values along the directed
 * airflow of the rib network. Run first builds rib sets for the target section and for its sibling
 * sections under the same parent. It then seeds a breadth-first queue with boundary ribs and
 * pushes values downstream node by node, until changes fall within Epsilon or paths exceed
 * MaxPathLength. Finally it averages node values over the target section. Depending on
 * PropertyType, the target's ribs are the sources fixed at 1 and the sibling ribs are sinks fixed
 * at 0, or the reverse. All working state lives in the instance's sets and dictionaries, which the
 * three steps fill in order.
 */
namespace BRASAREX.AirflowCalculation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.AirflowProperties;




    #region First implementation

    internal class MineSectionQCalculation1
    {
        /// <summary>
        /// Flows whose magnitude is below this are treated as no flow everywhere: they are skipped
        /// in node mixing, path spreading and the target weight sum, and are never used to pick
        /// start or end ribs.
        /// </summary>
        public const double MinQ = 0.1;
        //
        private QProperties _property;
        /// <summary>
        /// Upper bound on how many ribs a queued path may span; longer paths are dropped, which
        /// bounds propagation around loops.
        /// </summary>
        private int _maxPathLength = 100;
        /// <summary>
        /// A node that already has a value spreads further only if its value moves by more than
        /// this.
        /// </summary>
        private double _epsilon = 0.01;
        //
        private readonly HashSet<IRib> _targetSectionRibs = new HashSet<IRib>();
        private readonly HashSet<IRib> _parentSectionRibs = new HashSet<IRib>();
        private readonly HashSet<IRib> _otherSectionsRibs = new HashSet<IRib>();
        //
        private readonly Dictionary<IRibEndNode, double> _endNodeValues = new Dictionary<IRibEndNode, double>();
        /// <summary>
        /// Value carried by each rib, filled as paths pass; a rib never reached counts as 0 when a
        /// node mixes its inflow.
        /// </summary>
        private readonly Dictionary<IRib, double> _ribValues = new Dictionary<IRib, double>();
        //
        private readonly HashSet<IRib> _startRibs = new HashSet<IRib>();
        /// <summary>
        /// Ribs in _startRibs are forced to 1 and ribs here to 0 whenever a path reaches them, so
        /// both sets act as fixed boundary values.
        /// </summary>
        private readonly HashSet<IRib> _endRibs = new HashSet<IRib>();
    



        public MineSectionQCalculation1(MineSection targetSection)
        {
            if (targetSection == null)
            {
                throw new ArgumentNullException("targetSection");
            }
            TargetSection = targetSection;
        }

        /// <summary>
        /// The steps must run in this order: PopulateRibs resets the start and end sets and fills
        /// the rib sets that DistributeRibValues reads, and CalculateResultValue reads the node
        /// values that distribution leaves. Returning this lets a caller read CalculatedValue in
        /// the same expression.
        /// </summary>
        public MineSectionQCalculation1 Run()
        {
            PopulateRibs();
            DistributeRibValues();
            CalculateResultValue();
            return this;
        }


        //


        public MineSection TargetSection { get; private set; }

        public QProperties PropertyType
        {
            get { return _property; }
            set { _property = value; }
        }

        public double CalculatedValue { get; private set; }

        /// <summary>
        /// Values below 1 are ignored and the previous limit is kept.
        /// </summary>
        public int MaxPathLength
        {
            get { return _maxPathLength; }
            set
            {
                if (value < 1)
                {
                    return;
                }
                _maxPathLength = value;
            }
        }

        /// <summary>
        /// Zero or negative values are ignored, so the convergence test at revisited nodes keeps a
        /// positive tolerance.
        /// </summary>
        public double Epsilon
        {
            get { return _epsilon; }
            set
            {
                if (value <= 0.0)
                {
                    return;
                }
                _epsilon = value;
            }
        }

        //general, small calculation methods 

        private void PopulateRibs()
        {
            _targetSectionRibs.Clear();
            _parentSectionRibs.Clear();
            _otherSectionsRibs.Clear();
            _startRibs.Clear();
            _endRibs.Clear();

            //target 
            IList<IRib> targetSectionRibs = TargetSection.Ribs();
            for (int i = 0; i < targetSectionRibs.Count; i++)
            {
                _targetSectionRibs.Add(targetSectionRibs[i]);
            }

            //parent
            MineSection parentSection = TargetSection.Parent();
            // With no parent there are no sibling sections, so the parent and sibling sets stay
            // empty and no rib outside the target becomes a start or end rib.
            if (parentSection == null)
            {
                return;
            }
            IList<IRib> parentSectionRibs = parentSection.Ribs();
            for (int i = 0; i < parentSectionRibs.Count; i++)
            {
                _parentSectionRibs.Add(parentSectionRibs[i]);
            }

            //others
            foreach (MineSection curSection in parentSection.ChildSections)
            {
                // The target is skipped so its own ribs are not counted as sibling ribs; a rib
                // shared by several siblings is stored only once.
                if (curSection == TargetSection)
                {
                    continue;
                }
                //
                var ribs = curSection.Ribs();
                for (int j = 0; j < ribs.Count; j++)
                {
                    IRib rib = ribs[j];
                    if (!_otherSectionsRibs.Contains(rib))
                    {
                        _otherSectionsRibs.Add(rib);
                    }
                }
            }
        }

        private double ValueForTargetSection()
        {
            if (PropertyType == QProperties.Pres)
            {
                return 0.0;
            }
            if (PropertyType == QProperties.Q)
            {
                return 1.0;
            }
            return 0.0;
        }

        private double ValueForOtherSections()
        {
            if (PropertyType == QProperties.Pres)
            {
                return 1.0;
            }
            if (PropertyType == QProperties.Q)
            {
                return 0.0;
            }
            return 1.0;
        }

        //

        private void DistributeRibValues()
        {
            // Only rib and node values are reset here. The start and end sets come from
            // PopulateRibs and are refilled by the two finder calls below, which also give each
            // start rib the value 1.
            _ribValues.Clear();
            _endNodeValues.Clear();

            //
            Queue<PathInfo> pathInfos = new Queue<PathInfo>();

            //on target section
            FindStartRibsOnTargetSection(pathInfos);

            //others sections
            FindStartRibsOnOtherSections(pathInfos);

            //proccess queue
            while (pathInfos.Count > 0)
            {
                PathInfo curPathInfo = pathInfos.Dequeue();
                IRib curRib = curPathInfo.NextRib;
                // Paths past the length limit are dropped before any value changes, so they
                // neither update nodes nor spread.
                if (curPathInfo.PathLength > _maxPathLength)
                {
                    continue;
                }
                //
                if (_startRibs.Contains(curRib))
                {
                    // A start rib always carries 1 and an end rib 0, whatever value the upstream
                    // node passed along; a rib in both sets counts as a start.
                    curPathInfo.RibValue = 1.0;
                }
                else
                    if (_endRibs.Contains(curRib))
                    {
                        curPathInfo.RibValue = 0.0;
                    }

                //
                IRibEndNode nextEndNode = curPathInfo.NextEndNode;
                // A node that already has a value spreads further only when its recomputed value
                // moves by more than Epsilon, which lets loops settle; a first visit always
                // spreads. In both branches the upstream node is recomputed as well, because the
                // rib it feeds just changed value.
                if (_endNodeValues.ContainsKey(nextEndNode))
                {
                    double oldValue = _endNodeValues[nextEndNode];

                    //set rib value
                    SetRibValue(curRib, curPathInfo.RibValue);
                    //set prev value
                    double prevEndNodeValue = CalculateEndNodeValue(curPathInfo.PreviousEndNode);
                    SetEndNodeValue(curPathInfo.PreviousEndNode, prevEndNodeValue);
                    //set new value
                    double endNodeValue = CalculateEndNodeValue(nextEndNode);

                    //
                    if (Math.Abs(endNodeValue - oldValue) > _epsilon)
                    {
                        SetEndNodeValue(nextEndNode, endNodeValue);
                        FindNextRibs(curPathInfo, pathInfos);
                    }
                }
                else
                {
                    //set rib value
                    SetRibValue(curRib, curPathInfo.RibValue);
                    //set prev value
                    double prevEndNodeValue = CalculateEndNodeValue(curPathInfo.PreviousEndNode);
                    SetEndNodeValue(curPathInfo.PreviousEndNode, prevEndNodeValue);
                    //set value
                    double endNodeValue = CalculateEndNodeValue(nextEndNode);
                    SetEndNodeValue(nextEndNode, endNodeValue);
                    //
                    FindNextRibs(curPathInfo, pathInfos);
                }
            }
        }

        /// <summary>
        /// One queued step: the rib being entered, its upstream end in PreviousEndNode and its
        /// downstream end in NextEndNode, the number of ribs the path has covered so far, and the
        /// value the rib is to take.
        /// </summary>
        private struct PathInfo
        {
            public IRib NextRib;
            public IRib PreviousRib;
            public IRibEndNode NextEndNode;
            public IRibEndNode PreviousEndNode;
            public int PathLength;
            public double RibValue;
        }

        //

       private  void FindStartRibsOnTargetSection(Queue<PathInfo> pathInfos)
        {
            // Each boundary node is examined once, even where several target ribs meet.
            HashSet<IRibEndNode> nodes = new HashSet<IRibEndNode>();
            //
            var ribs = _targetSectionRibs.ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib targetSectionRib = ribs[i];

                ValueForTargetSection();

                //from node
                IRibEndNode fromEndNode = targetSectionRib.FromNode;
                if (!nodes.Contains(fromEndNode))
                {
                    FindStartRibsNearNode(fromEndNode, _targetSectionRibs, pathInfos, PropertyType == QProperties.Q);
                    nodes.Add(fromEndNode);
                }
                //to node
                IRibEndNode toEndNode = targetSectionRib.ToNode;
                if (!nodes.Contains(toEndNode))
                {
                    FindStartRibsNearNode(toEndNode, _targetSectionRibs, pathInfos, PropertyType == QProperties.Q);
                    nodes.Add(toEndNode);
                }
            }
        }

        private void FindStartRibsOnOtherSections(Queue<PathInfo> pathInfos)
        {
            HashSet<IRibEndNode> nodes = new HashSet<IRibEndNode>();
            //
            var ribs = _otherSectionsRibs.ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib curOtherSectionRib = ribs[i];

                ValueForOtherSections();

                //from node
                IRibEndNode fromEndNode = curOtherSectionRib.FromNode;
                if (!nodes.Contains(fromEndNode))
                {
                    FindStartRibsNearNode(fromEndNode, _otherSectionsRibs, pathInfos, PropertyType == QProperties.Pres);
                    nodes.Add(fromEndNode);
                }
                //to node
                IRibEndNode toEndNode = curOtherSectionRib.ToNode;
                if (!nodes.Contains(toEndNode))
                {
                    FindStartRibsNearNode(toEndNode, _otherSectionsRibs, pathInfos, PropertyType == QProperties.Pres);
                    nodes.Add(toEndNode);
                }
            }
        }

        /// <summary>
        /// Handles one node of an area, which is either the target ribs or the sibling ribs. It
        /// acts only where some rib outside the area carries flow away from the node. Each area rib
        /// flowing into that node is then either queued as a start path with value 1 or marked as
        /// an end rib, according to startPaths. For Q the target's ribs start and the sibling ribs
        /// end; for Pres it is the reverse; for any other PropertyType both flags are false and
        /// nothing is queued.
        /// </summary>
        private void FindStartRibsNearNode(IRibEndNode endNode, HashSet<IRib> areaRibs, Queue<PathInfo> pathInfos, bool startPaths)
        {
            IList<IRib> adjacentRibs = endNode.AdjacentRibs;
            // This matches flow leaving the node through an outside rib, since Q above MinQ runs
            // From to To and Q below -MinQ runs the other way.
            if (!adjacentRibs.Any((r) => { return !areaRibs.Contains(r) && ((r.FromNode == endNode && r.Q > MinQ) || (r.ToNode == endNode && r.Q < -MinQ)); }))
            {
                return;
            }

            for (int i = 0; i < adjacentRibs.Count; i++)
            {
                IRib rib = adjacentRibs[i];
                double q = rib.Q;
                //
                if (!areaRibs.Contains(rib))
                {
                    continue;
                }
                //
                if (!(q > MinQ && rib.ToNode == endNode || q < -MinQ && rib.FromNode == endNode))
                {
                    continue;
                }

                if (startPaths)
                {
                    if (!_startRibs.Contains(rib))
                    {
                        // The path begins at the rib's downstream end, so its first step values
                        // that node and spreads onward from there.
                        pathInfos.Enqueue(new PathInfo
                        {
                            NextRib = rib,
                            NextEndNode = rib.ToNode == endNode ? rib.ToNode : rib.FromNode,
                            PreviousEndNode = rib.ToNode == endNode ? rib.FromNode : rib.ToNode,
                            PathLength = 1,
                            RibValue = 1.0
                        });

                        // The value is stored now, not only when the path is dequeued, so nodes
                        // recomputed earlier already see this rib at 1.
                        SetRibValue(rib, 1.0);
                        _startRibs.Add(rib);
                    }
                }
                else
                {
                    if (!_endRibs.Contains(rib))
                    {
                        _endRibs.Add(rib);
                    }
                }
            }
        }

        //

        private void SetEndNodeValue(IRibEndNode endNode, double value)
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

        private double EndNodeValue(IRibEndNode endNode)
        {
            if (!_endNodeValues.ContainsKey(endNode))
            {
                return 0.0;
            }
            return _endNodeValues[endNode];
        }

        private void SetRibValue(IRib rib, double value)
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
        /// Flow-weighted mean of the values of ribs carrying air into the node. Each inflow rib
        /// adds value times |Q| to the numerator and |Q| to valueSum, while every other rib adds
        /// |Q| to inputQ. A node with no inflow gets 0.
        /// </summary>
        private double CalculateEndNodeValue(IRibEndNode endNode)
        {
            double value = 0.0;
            double valueSum = 0.0;
            double inputQ = 0.0;
            IList<IRib> ribs = endNode.AdjacentRibs;
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                double q = rib.Q;
                double absQ = Math.Abs(q);
                if (absQ < MinQ)
                {
                    continue;
                }

                if ((endNode == rib.ToNode && q > 0.0) || (endNode == rib.FromNode && q < 0.0))
                {
                    double ribValue = _ribValues.ContainsKey(rib) ? _ribValues[rib] : 0.0;
                    value += ribValue * absQ;
                    valueSum += absQ;
                    continue;
                }

                inputQ += absQ;
            }

            // When the two totals agree within MinQ the divisor is valueSum; otherwise it is the
            // larger total, so the result never exceeds the largest incoming rib value. Example:
            // inflows of 2 at value 1 and 3 at value 0 with outflow 5 give 2/5 = 0.4; with outflow
            // 8 they give 2/8 = 0.25.
            if (Math.Abs(valueSum - inputQ) < MinQ)
            {
                //if value is equal to zero, value is not changing!
                if (valueSum > 0.0)
                {
                    value /= valueSum;
                }
            }
            else
            {
                double max = Math.Max(valueSum, inputQ);
                if (max > 0.0)
                {
                    value /= max;
                }
            }
            return value;
        }

        /// <summary>
        /// Queues every rib leaving the just-valued downstream node, each carrying that node's
        /// current value and a path length one greater; ribs under MinQ are skipped.
        /// </summary>
        private void FindNextRibs(PathInfo pathInfo, Queue<PathInfo> pathInfos)
        {
            IRibEndNode prevnEndNode = pathInfo.NextEndNode;
            double endNodeVal = EndNodeValue(prevnEndNode);
            IList<IRib> ribs = prevnEndNode.AdjacentRibs;
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                double _q = rib.Q;
                if (Math.Abs(_q) < MinQ)
                {
                    continue;
                }

                //
                if (_q > 0.0 && prevnEndNode == rib.FromNode)
                {
                    pathInfos.Enqueue(new PathInfo
                    {
                        NextEndNode = rib.ToNode,
                        PreviousEndNode = rib.FromNode,
                        NextRib = rib,
                        PreviousRib = pathInfo.NextRib,
                        PathLength = pathInfo.PathLength + 1,
                        RibValue = endNodeVal
                    });
                }
                else
                    if (_q < 0.0 && prevnEndNode == rib.ToNode)
                    {
                        pathInfos.Enqueue(new PathInfo
                        {
                            NextEndNode = rib.FromNode,
                            PreviousEndNode = rib.ToNode,
                            NextRib = rib,
                            PreviousRib = pathInfo.NextRib,
                            PathLength = pathInfo.PathLength + 1,
                            RibValue = endNodeVal
                        });
                    }
            }
        }

        //

        private void CalculateResultValue()
        {
            // Weighted mean of node values over the distinct nodes of the target section, each
            // node weighted by TargetSectionInputQ. Example: a node with weight 3 and value 1 plus
            // a node with weight 1 and value 0.2 give (3 + 0.2) / 4 = 0.8.
            CalculatedValue = 0.0;
            double allInputQ = 0.0;
            HashSet<IRibEndNode> nodes = new HashSet<IRibEndNode>();
            var ribs = _targetSectionRibs.ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                //from node
                IRibEndNode fromEndNode = rib.FromNode;
                if (!nodes.Contains(fromEndNode))
                {
                    double fromEndNodeValue = EndNodeValue(fromEndNode);
                    double fromEndNodeInputQ = TargetSectionInputQ(fromEndNode);
                    //
                    nodes.Add(fromEndNode);
                    CalculatedValue += fromEndNodeValue * fromEndNodeInputQ;
                    allInputQ += fromEndNodeInputQ;
                }
                //to node
                IRibEndNode toEndNode = rib.ToNode;
                if (!nodes.Contains(toEndNode))
                {
                    double toEndNodeValue = EndNodeValue(toEndNode);
                    double toEndNodeInputQ = TargetSectionInputQ(toEndNode);
                    //
                    nodes.Add(toEndNode);
                    CalculatedValue += toEndNodeValue * toEndNodeInputQ;
                    allInputQ += toEndNodeInputQ;
                }
            }

            // If every weight is 0, the weighted sum is also 0, so CalculatedValue stays 0.
            if (allInputQ > 0.0)
            {
                CalculatedValue /= allInputQ;
            }
        }

        /// <summary>
        /// Net flow leaving the node through target section ribs: ribs flowing out add |Q|, ribs
        /// flowing in subtract it. The total is clamped at 0, so a node where inflow through the
        /// target's ribs matches or exceeds outflow carries no weight.
        /// </summary>
        private double TargetSectionInputQ(IRibEndNode endNode)
        {
            double value = 0.0;
            IList<IRib> ribs = endNode.AdjacentRibs;
            for (int i = 0; i < ribs.Count; i++)
            {
                IRib rib = ribs[i];
                double _q = rib.Q;
                if (Math.Abs(_q) < MinQ)
                {
                    continue;
                }

                if (!_targetSectionRibs.Contains(rib))
                {
                    continue;
                }

                if ((_q > 0.0 && endNode == rib.ToNode) || (_q < 0.0 && endNode == rib.FromNode))
                {
                    value -= Math.Abs(_q);
                    continue;
                }
                value += Math.Abs(_q);
            }

            return Math.Max(value, 0.0);
        }
    }

    #endregion

   
}
