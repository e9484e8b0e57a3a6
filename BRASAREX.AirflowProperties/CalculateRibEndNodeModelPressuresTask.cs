/*
 * Computes a model air pressure for every node of a ventilation net reachable from the atmosphere
 * and optionally writes it to the scene's rib end nodes. Run either takes a computed net or builds
 * one from the scene and copies the scene's flows onto it, then zeroes the scene pressures,
 * spreads pressures across the net, and writes them back, in that order. SetModelPressures starts
 * from the nodes joined to atmosphere ribs and walks the net breadth-wise, giving each newly
 * reached node its neighbour's pressure plus that rib's pressure change. All results live in the
 * net nodes' ModelAirP until SaveModelPressure copies them out.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
    {
    /// <summary>
    /// Задача расчета модельных давлений на концах выработок.
    /// </summary>
    public class CalculateRibEndNodeModelPressuresTask<RibType, NodeType>
        where RibType : AiredRib, new()
        where NodeType : AiredNode, new()
        {
        /// <summary>
        /// Backs UseAirWeights; starts true, so natural-draught pressure is included unless
        /// switched off.
        /// </summary>
        private Boolean _useAirWeights = true;

        /// <summary>
        /// Плотность воздуха.
        /// </summary>
        public const Double AirDensity = 1.225;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CalculateRibEndNodeModelPressuresTask{RibType, NodeType}" />.
        /// </summary>
        public CalculateRibEndNodeModelPressuresTask()
            {
            // Scene writing is on by default; callers that only want net values must turn it off
            // before Run.
            UpdateSceneObjects = true;
            }

        /// <summary>
        /// Получает или задает признак необходимости записи рассчитанных модельных 
        /// давлений в выработки и сечения.
        /// </summary>
        public Boolean UpdateSceneObjects { get; set; }

        /// <summary>
        /// Получает или задает значение учета дополнительных давлений от веса воздуха в выработках.
        /// </summary>
        public bool UseAirWeights
            {
            get => _useAirWeights;
            set => _useAirWeights = value;
            }

        /// <summary>
        /// Запускает задачу.
        /// </summary>
        /// <param name="net">Вычисленная вентиляционная сеть. Если не задано, то будет построена из модели.</param>
        public void Run(Net<RibType, NodeType> net = null)
            {
            if (net == null)
                {
                net = AirflowCalculationTask.BuildNet<RibType, NodeType>();
                // A net built here gets each rib's Q from the scene rib with the same Id, because
                // the traversal reads Q to choose directions and losses.
                SetModelDicharges(net);
                }

            if (UpdateSceneObjects)
                {
                // Zeroing first means scene nodes the traversal never reaches end at 0 rather than
                // keeping an older result.
                ClearModelPressures();
                }

            SetModelPressures(net);

            if (UpdateSceneObjects)
                {
                SaveModelPressure(net);
                }
            }

        private void ClearModelPressures()
            {
            var nodes = IoC.Scene.RibEndNodes().ToList();

            for (var i = 0; i < nodes.Count; i++)
                {
                // Every rib end node in the scene is reset, not only those in this net.
                nodes[i].SetCalculatedAirP(0);
                }
            }

        private void SetModelDicharges(Net<RibType, NodeType> net)
            {
            var scene = IoC.Scene;
            var ribs = net.Ribs.ToList();

            for (int i = ribs.Count, j = 0; j < i; j++)
                {
                var airedRib = ribs[j];
                // Net ribs with no matching scene rib keep whatever Q they already had.
                var brasarexRib = scene.Rib(airedRib.Id);

                if (brasarexRib != null)
                    {
                    airedRib.Q = brasarexRib.Q;
                    }
                }
            }

        /// <summary>
        /// Collects, for each atmosphere rib, the end that is not the shared atmosphere node; these
        /// seed the traversal and their ModelAirP is used as it stands. Dictionary.Add throws if
        /// two atmosphere ribs share that end node.
        /// </summary>
        private System.Collections.Generic.Dictionary<Guid, AiredNode> StartNodes(Net<RibType, NodeType> net)
            {
            var nodes = new System.Collections.Generic.Dictionary<Guid, AiredNode>();

            foreach (var atmosphere in net.Ribs.Where(r => r.IsAtmosphere))
                {
                if (atmosphere.FromNode.Id == AirflowCalculationTask.AtmosphereNodeId)
                    {
                    nodes.Add(
                        atmosphere.ToNode.Id, 
                        atmosphere.ToNode);
                    }

                else
                    {
                    nodes.Add(
                        atmosphere.FromNode.Id, 
                        atmosphere.FromNode);
                    }
                }

            return nodes;
            }

        private void SetModelPressures(Net<RibType, NodeType> net)
            {
            var processed = new System.Collections.Generic.Dictionary<Guid, AiredNode>();
            // Seeds become the first queued nodes; with no atmosphere ribs the loop never runs and
            // no pressure is set.
            var toProcess = StartNodes(net);

            while (toProcess.Count > 0)
                {
                // Pressures spread outward from the start nodes; each node is expanded once and a
                // neighbour's pressure is set only when it is neither queued nor processed, so a
                // node reached by several paths keeps the first value it receives.
                var node = toProcess.Values.First();
                // Which queued node comes next follows the dictionary's enumeration order, so it
                // decides which path reaches a shared neighbour first.
                var id = node.Id;
                toProcess.Remove(id);

                if (!processed.ContainsKey(id))
                    {
                    processed.Add(id, node);
                    // Outgoing ribs with non-negative flow carry air away from this node, so the
                    // downstream pressure is this node's plus the loss and gains.
                    var inputRibs = node.OutputRibs.Where(r => r.Q >= 0).ToList();
                    
                    for (int i = inputRibs.Count, j = 0; j < i; j++)
                        {
                        var rib = inputRibs[j];
                        var q = rib.Q;
                        var deltaP = 0d;
                        // Friction loss is Q squared times resistance, e.g. Q = 2 and resistance
                        // 0.5 give 2; from a node at 100 the next node gets 98 before draught and
                        // fan terms.
                        deltaP -= q * q * rib.Resistance();
                        
                        // Итоговое давление с учетом состояния естественной тяги
                        if (_useAirWeights) deltaP += rib.AdditionalPressureDelta;

                        // Учет вентилятора
                        if (rib.FanPressure != null)
                            {
                            deltaP += rib.FanPressure.Pressure(q);
                            }

                        var outputNode = rib.ToNode;
                        var outputNodeId = outputNode.Id;

                        if (!toProcess.ContainsKey(outputNodeId) && !processed.ContainsKey(outputNodeId))
                            {
                            outputNode.ModelAirP = node.ModelAirP + deltaP;
                            toProcess.Add(outputNode.Id, outputNode);
                            }
                        }

                    // Incoming ribs whose flow is zero or reversed are walked back to their
                    // FromNode; draught and fan terms are subtracted because the rib is crossed
                    // against its own direction.
                    var outputRibs = node.InputRibs.Where(r => r.Q <= 0).ToList();

                    for (int i = outputRibs.Count, j = 0; j < i; j++)
                        {
                        var rib = outputRibs[j];
                        var q = rib.Q;
                        var deltaP = 0d;
                        // The loss is subtracted on this side too, since q squared is never
                        // negative.
                        deltaP -= q * q * rib.Resistance();

                        // Итоговое давление с учетом состояния естественной тяги
                        if (_useAirWeights) deltaP -= rib.AdditionalPressureDelta;
                                       
                        // Учет вентилятора
                        if (rib.FanPressure != null)
                            {
                            deltaP -= rib.FanPressure.Pressure(q);
                            }

                        var inputNode = rib.FromNode;
                        var inputNodeId = inputNode.Id;

                        if (!toProcess.ContainsKey(inputNodeId) && !processed.ContainsKey(inputNodeId))
                            {
                            inputNode.ModelAirP = node.ModelAirP + deltaP;
                            toProcess.Add(inputNode.Id, inputNode);
                            }
                        }
                    }
                }
            }

        private void SaveModelPressure(Net<RibType, NodeType> net)
            {
            var scene = IoC.Scene;
            var airedNodes = net.Nodes.Cast<AiredNode>().ToList();

            for (int i = airedNodes.Count, j = 0; j < i; j++)
                {
                var airedNode = airedNodes[j];
                // Only net nodes that have a scene counterpart are written; others keep their
                // pressure only in the net.
                var ribEndNode = scene.RibEndNode(airedNode.Id);

                if (ribEndNode != null)
                    {
                    ribEndNode.SetCalculatedAirP(airedNode.ModelAirP);
                    }
                }
            }
        }
    }
