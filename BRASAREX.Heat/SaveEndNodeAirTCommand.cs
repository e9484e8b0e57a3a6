/*
 * Writes the heat model's air temperatures at a chosen time onto the end nodes of ribs as an
 * undoable scene command. For each rib in the model data that exists in the scene and has
 * temperatures and enough flow, it writes the first temperature to the start node and the last to
 * the end node. Before any overwrite it stores each node's previous value in a dictionary, and
 * undo restores from that dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    class SaveEndNodeAirTCommand : SceneCommandBase
    {
        /// <summary>
        /// Holds each node's temperature from before this command ran. It is shared by Execute and
        /// Undo.
        /// </summary>
        private readonly Dictionary<IRibEndNode, double> _oldAirT = new Dictionary<IRibEndNode, double>();
        /// <summary>
        /// Ribs whose absolute Q is below this (0.1) are skipped; a Q of -0.05, for example, is
        /// skipped.
        /// </summary>
        public const double MinAirVelocity = 0.1;

        public SaveEndNodeAirTCommand(HeatModel model, double modelTime)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            Model = model;
            Time = modelTime;
        }

        public HeatModel Model { get; private set; }
        public double Time { get; private set; }

        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish
                       ? "Saving end nodes' air temperatures"
                       : "Сохранение температуры воздуха в конечных узлах";
            }
        }

        /// <summary>
        /// Returns false when the model has no data or when no rib qualified, so nothing changed.
        /// </summary>
        protected override bool ExecuteInternal()
        {
            if (!Model.Data.Any())
            {
                return false;
            }

            var anyTemperatureChanged = false;
            foreach (var keyVal in Model.Data)
            {
                var ribId = keyVal.Key;
                var rib = IoC.Scene.Rib(ribId);
                if (rib != null)
                {
                    // get model data
                    var modelData = keyVal.Value.ForTime(Time);
                    if (modelData.Temperature == null || !modelData.Temperature.Any()
                                                      || Math.Abs(modelData.Q) < MinAirVelocity)
                    {
                        continue;
                    }

                    // undo handling
                    SaveNodeOldTemperature(rib.FromNode);
                    SaveNodeOldTemperature(rib.ToNode);

                    // update ends' temperatures
                    RibEndNodeProperties.SetAirT(rib.FromNode, modelData.Temperature.First());
                    RibEndNodeProperties.SetAirT(rib.ToNode, modelData.Temperature.Last());

                    rib.FromNode.Render(false);
                    rib.ToNode.Render(false);

                    anyTemperatureChanged = true;
                }
            }

            return anyTemperatureChanged;
        }

        /// <summary>
        /// Only the first value per node is kept. A node shared by two ribs would otherwise store
        /// the first rib's new temperature instead of its original one.
        /// </summary>
        private void SaveNodeOldTemperature(IRibEndNode node)
        {
            if (!_oldAirT.ContainsKey(node))
            {
                _oldAirT.Add(node, RibEndNodeProperties.AirT(node));
            }
        }

        /// <summary>
        /// Restores every saved node and re-renders it. It touches only nodes recorded during
        /// Execute.
        /// </summary>
        protected override void UndoInternal()
        {
            foreach (var keyVal in _oldAirT)
            {
                var node = keyVal.Key;
                var oldT = keyVal.Value;
                RibEndNodeProperties.SetAirT(node, oldT);
                node.Render(false);
            }
        }
    }
}
