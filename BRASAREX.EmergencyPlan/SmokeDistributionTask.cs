/*
 * Computes time-dependent smoke spread from a fire point on an airway, on a private copy of the
 * scene's airway network. Flows in that copy come from a chosen ventilation mode. Initialize must
 * come first: it stores the mode and rebuilds the net. Run then clears smoke on the net, has the
 * distribution method calculate from the fire rib, offset and time, and copies each airway's smoke
 * start and end offsets back to the scene. The offsets go either to the accident-smoke properties
 * or to the ordinary ones.
 */
using System;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class SmokeDistributionTask
    {
        /// <summary>
        /// Rebuilt on each Initialize and reused by every Run until the next one, so scene changes
        /// in between are not seen.
        /// </summary>
        private readonly Net<SmokedRib, AiredNode> _net = new Net<SmokedRib, AiredNode>();
        private readonly SmokeDistributionMethod _method = new SmokeDistributionMethod();

        public VentMode CurrentVentMode { get; private set; }

        public SmokeDistributionTask Initialize(VentMode ventMode)
        {
            if (ventMode == null)
            {
                throw new ArgumentNullException(nameof(ventMode));
            }

            CurrentVentMode = ventMode;

            BuildNet(ventMode);
            
            return this;
        }

        public void Run(
            IRib fireRib, 
            double fireOffset, 
            double currentTime, 
            bool saveToScheme = false)
        {
            if (fireRib == null)
            {
                throw new ArgumentNullException(nameof(fireRib));
            }

            // Resets the previous result before calculating; this also disposes the method's
            // state.
            ClearSmoke();
            _method.Calculate(_net, fireRib.Id, fireOffset, currentTime);

            SaveSmokeDistribution(saveToScheme);
        }

        private void ClearSmoke()
        {
            foreach (var rib in _net.Ribs.ToList())
            {
                // Start 1 and end 0 is the empty span used for an airway with no smoke.
                rib.SmokeStartOffset = 1;
                rib.SmokeEndOffset = 0;
                rib.HasSmoke = false;
            }

            _method.Dispose();
        }

        private void BuildNet(VentMode ventMode)
        {
            BuildNetConnections(ventMode);
        }

        void BuildNetConnections(VentMode ventMode)
        {
            _net.Clear();

            var allRibs = IoC.Scene.Ribs().ToList();
            for (int i = 0; i < allRibs.Count; i++)
            {
                var rib = allRibs[i];

                var fromId = rib.FromNode.Id;
                var toId = rib.ToNode.Id;
                // Loops are left out of the net, so they get no smoke written back.
                if (fromId == toId)
                {
                    continue;
                }

                var addedRib = (SmokedRib)_net.AddRib(rib.Id, fromId, toId);
                addedRib.CrossArea = BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(rib);
                addedRib.Length = rib.RealLength();
                // Flow comes from the chosen mode, not from the airway's own value; its sign gives
                // the direction.
                addedRib.Q = ventMode.RibQ(rib);
                addedRib.IsNotUsed = RibProperties.IsNotUsed(rib);
                addedRib.FromNode.HasAtmosphere = rib.FromNode.HasAtmosphere;
                addedRib.ToNode.HasAtmosphere = rib.ToNode.HasAtmosphere;
                // Links the scene airway to its net copy.
                BRASAREX.AirflowProperties.RibProperties.SetAirRib(rib, addedRib);
            }
        }

        void SaveSmokeDistribution(bool saveToScheme = false)
        {
            var ribs = _net.Ribs.ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var realRib = IoC.Scene.Rib(rib.Id);
                // Net ribs whose id no longer matches a scene airway are skipped.
                if (realRib != null)
                {
                    if (saveToScheme)
                    {
                        RibProperties.SetAccidentSmokeStart(realRib, rib.SmokeStartOffset);
                        RibProperties.SetAccidentSmokeEnd(realRib, rib.SmokeEndOffset);
                    }
                    else
                    {
                        RibProperties.SetSmokeStart(realRib, rib.SmokeStartOffset);
                        RibProperties.SetSmokeEnd(realRib, rib.SmokeEndOffset);
                    }
                }
            }
        }
    }
}
