/*
 * Computes a water pressure for each reachable end node by walking the pipe network outward from
 * tanks. Run first clears node pressures to null and zeroes reducer input pressures, then seeds
 * qualifying tanks at 0 and works through a breadth-first queue. From each node it follows
 * unblocked water pipes along their flow, and SetWaterPressure adds the signed pipe drop to reach
 * the neighbour. On the way SetRibReducersPressures stores each enabled reducer's input pressure
 * and, when OrderReducers is set, numbers reducers in the order they are reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using BRASAREX.AirflowProperties;
using RibProperties = BRASAREX.PipeProperties.RibProperties;
using RibEndNodeProperties = BRASAREX.PipeProperties.RibEndNodeProperties;

namespace BRASAREX.PipeCalculation
{
    internal class ModelPCalculationTask
    {
        /// <summary>
        /// Moves the evaluation point by this fraction toward the starting end, so the input
        /// pressure is taken just before the reducer rather than at it.
        /// </summary>
        private const Double ReducerOffset = 0.00001; // смещение редуктора от узла
        /// <summary>
        /// The instance owns this counter and Run does not reset it, so repeated runs on one
        /// instance keep counting upward.
        /// </summary>
        private Int32 _reducerCounter = 1;

        /// <summary>
        /// When true, the walk numbers and enables each reducer it reaches, and it stops at the
        /// first reducer that is not open.
        /// </summary>
        public Boolean OrderReducers { get; set; }

        private Boolean IsDebugMode => false;

        public void Run()
        {
            // Clearing must come first because SetWaterPressure treats a non-null node pressure as
            // already visited, so values left from an earlier run would block propagation.
            ClearModelP();
            SetNewModelP();
        }

        private void ClearModelP()
        {
            foreach (IRibEndNode endNode in IoC.Scene.RibEndNodes().ToList())
            {
                // Null marks a node as unreached, and any node the walk never reaches keeps null
                // after Run.
                RibEndNodeProperties.SetWaterP(endNode, null);
            }

            foreach (IRibItem ri in IoC.Scene.RibItems().Where(ri
                => ri.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty)))
            {
                RibItemProperties.SetWaterReducerInputPressure(ri, 0);
            }
        }

        /// <summary>
        /// True for any tank and for a consumer that is turned on; other node types and consumers
        /// that are off return false.
        /// </summary>
        private Boolean ConnectedToAtmosphere(IRibEndNode endNode)
        {
            if (RibEndNodeProperties.NodeType(endNode) == NodeTypes.Tank
                || (RibEndNodeProperties.NodeType(endNode) == NodeTypes.Consumer && RibEndNodeProperties.IsTurnedOn(endNode)))
            {
                return true;
            }
            return false;
        }

        private void SetWaterPressure(IRib rib, Queue<IRibEndNode> nodesToView, Boolean isFirst)
        {
            // isFirst means the walk arrived from the rib's FromNode; firstNode is the node that
            // already has a pressure and secondNode is the node being reached.
            IRibEndNode firstNode = isFirst ? rib.FromNode : rib.ToNode;
            IRibEndNode secondNode = isFirst ? rib.ToNode : rib.FromNode;
            Double? firstNodeP = RibEndNodeProperties.WaterP(firstNode);

            // The first path to reach a node fixes its pressure; later arrivals over other ribs
            // neither change it nor enqueue it again.
            if (RibEndNodeProperties.WaterP(secondNode) != null)
            {
                return;
            }

            // False means ordering hit a reducer that is not open, so the far node gets no
            // pressure over this rib.
            if (!SetRibReducersPressures(rib, firstNodeP ?? 0, isFirst))
            {
                return;
            }

            // The drop is subtracted when walking from FromNode and added when walking from
            // ToNode. For example, from a tank at 0 with a calculated drop of 5000, the far node
            // gets -5000 going forward and 5000 going backward.
            Double pipeDeltaP = RibProperties.CalculatePipeDeltaP(rib) * (isFirst ? -1 : 1);
            Double? secondNodeP = firstNodeP + pipeDeltaP;

            nodesToView.Enqueue(secondNode);
            RibEndNodeProperties.SetWaterP(secondNode, secondNodeP);
        }


        private Boolean SetRibReducersPressures(IRib rib, Double firstNodeP, Boolean isFirst)
        {
            List<IRibItem> reducersOnRib = rib.Items.Where(ri =>
                ri.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty)).ToList();

            // Reducers are visited in walking order, by segment index and then offset, ascending
            // from FromNode and descending from ToNode, so their numbers follow the path.
            foreach (IRibItem reducer in isFirst
                ? reducersOnRib.OrderBy(ri => ri.RibSegment.Index).ThenBy(ri => ri.RibSegmentOffset)
                : reducersOnRib.OrderByDescending(ri => ri.RibSegment.Index).ThenByDescending(ri => ri.RibSegmentOffset))
            {
                if (OrderReducers)
                {
                    RibItemProperties.SetWaterReducerOrder(reducer, _reducerCounter);
                    RibItemProperties.SetWaterReducerIsEnabled(reducer, true);
                    // Returns before the counter advances, which leaves the remaining reducers on
                    // this rib unnumbered.
                    if (!RibItemProperties.WaterReducerIsOpen(reducer))
                        return false;
                    _reducerCounter++;
                }

                if (RibItemProperties.WaterReducerIsEnabled(reducer))
                {
                    Double position = reducer.RelativeOffset();
                    // The offset is measured from the starting end: a reducer at 0.4 gives 0.39999
                    // from FromNode, or 1 - 0.40001 = 0.59999 from ToNode.
                    Double reducerOffset = isFirst ? position - ReducerOffset : 1 - (position + ReducerOffset);
                    Double offsetDeltaP = RibProperties.CalculateOffsetPipeDeltaP(rib, reducerOffset, !isFirst);
                    Double pipeOffsetDeltaP = offsetDeltaP * (isFirst ? -1 : 1);
                    // Each input pressure comes from the starting node's pressure plus the signed
                    // drop up to the reducer; it does not pass through reducers met earlier on the
                    // same rib.
                    Double inputDeltaP = firstNodeP + pipeOffsetDeltaP;

                    RibItemProperties.SetWaterReducerInputPressure(reducer, inputDeltaP);

                    Double modelOutPressure = RibItemProperties.WaterReducerModelOutputPressure(reducer);
                    // A model output pressure of zero or less is replaced by the absolute input
                    // pressure.
                    if (modelOutPressure.CompareTo(0) <= 0)
                    {
                        RibItemProperties.SetWaterReducerModelOutputPressure(reducer, Math.Abs(inputDeltaP));
                    }

                    Double maxResistance = RibItemProperties.WaterReducerResistance(reducer);
                    // A resistance of zero or less also resets the output pressure to the absolute
                    // input and sets the resistance to 0.
                    if (maxResistance.CompareTo(0) <= 0)
                    {
                        RibItemProperties.SetWaterReducerModelOutputPressure(reducer, Math.Abs(inputDeltaP));
                        RibItemProperties.SetWaterReducerResistance(reducer, 0);
                    }

                    if (IsDebugMode)
                    {
                        // Pressures are divided by 1e6 to print megapascals, and the flow is
                        // multiplied by 3600 to print an hourly rate.
                        CommonUtils.AddLogInFile(new List<String>
                        {
                            $"На выработке {rib.Number} расположен РЕДУКТОР_{RibItemProperties.WaterReducerOrder(reducer)}",
                            $"      Смещение по выработке {(isFirst ? "от начальной вершины" : "от конечной вершины")}: {position * 100d}% (с корректировкой: {reducerOffset * 100d}%)",
                            $"      Давление в узле перед редуктором: {firstNodeP / 1e6} МПа",
                            $"      Перепад давления между узлом и смещением по выработке: {offsetDeltaP / 1e6} МПа",
                            $"      Давление на входе редуктора: {inputDeltaP / 1e6} МПа",
                            $"      Максимальное сопротивление: {maxResistance / 1e6} (МН∙с^2)/м^8",
                            $"      Расход на выработке: {RibProperties.WaterFlow(rib) * 3600d} м3/ч",
                        }, true);
                    }
                }
            }
            return true;
        }

        private void SetNewModelP()
        {
            Queue<IRibEndNode> nodesToView = new Queue<IRibEndNode>();
            IoC.Scene.Ribs()
                .Where(r => RibProperties.HasWaterPipe(r) && RibProperties.WaterFlow(r) >= 0 && ConnectedToAtmosphere(r.FromNode))
                .Select(r => r.FromNode)
                .Where(en => RibEndNodeProperties.NodeType(en) == NodeTypes.Tank)
                .ToList().ForEach(n =>
                {
                    RibEndNodeProperties.SetWaterP(n, 0);
                    nodesToView.Enqueue(n);
                });
            IoC.Scene.Ribs()
                .Where(r => RibProperties.HasWaterPipe(r) && RibProperties.WaterFlow(r) <= 0 && ConnectedToAtmosphere(r.ToNode))
                .Select(r => r.ToNode)
                .Where(en => RibEndNodeProperties.NodeType(en) == NodeTypes.Tank)
                .ToList().ForEach(n =>
                {
                    RibEndNodeProperties.SetWaterP(n, 0);
                    nodesToView.Enqueue(n);
                });

            while (nodesToView.Any())
            {
                IRibEndNode node = nodesToView.Dequeue();
                foreach (IRib r in node.AdjacentRibs)
                {
                    if (!RibProperties.HasWaterPipe(r))
                        continue;
                    Double flow = RibProperties.WaterFlow(r);
                    // Skips ribs whose flow runs into this node; a rib with zero flow passes this
                    // test from either end.
                    if (r.ToNode == node && flow > 0 || r.FromNode == node && flow < 0)
                        continue;
                    // A closed valve, or an enabled reducer that is not open, anywhere on the rib
                    // stops propagation across it.
                    if (r.Items.Any(item => item.Template.HasPropertyEnabled(RibItemTemplateBase.IsValveProperty)
                                            && !RibItemProperties.ValveIsOpen(item)))
                        continue;
                    if (r.Items.Any(item => item.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty)
                                            && RibItemProperties.WaterReducerIsEnabled(item)
                                            && !RibItemProperties.WaterReducerIsOpen(item)))
                        continue;
                    SetWaterPressure(r, nodesToView, r.FromNode == node);
                };
            }
        }
    }
}
