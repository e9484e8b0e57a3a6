/*
 * Marks steady-state smoke by following the airflow downstream from a fire airway through
 * connected airways. Initialize picks the ventilation mode, current flows by default, and Run must
 * come after it. Run clears the smoke flags of the chosen kind and then walks the network with a
 * queue. Airways that carry enough air are marked smoked. The first one marked is smoked only
 * partly, from the fire offset, and later ones fully. The saveToScheme flag, held in a field
 * shared by the helpers, picks accident-smoke or ordinary smoke properties.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class StaticSmokeDistributionTask
    {
        /// <summary>
        /// Cross-section areas below this count as no passage; this also keeps the velocity
        /// division away from zero.
        /// </summary>
        public const double Epsilon = 0.0001;
        public const double MinQ = 0.1;

        private bool _saveToScheme;
        /// <summary>
        /// True only until the first airway reached is saved.
        /// </summary>
        private bool _isFireRib;
        private VentMode _ventMode;

        public StaticSmokeDistributionTask Initialize(VentMode ventMode = null)
        {
            _ventMode = ventMode ?? new CurrentQsVentMode();

            return this;
        }

        public void Run(IRib fireRib, double fireOffset, bool saveToScheme = false)
        {
            _saveToScheme = saveToScheme;

            // Sets the shared smoke flag before any airway is updated.
            IoC.IsSmokeActive = true;
            
            ClearSmoke();
            Calculate(fireRib, fireOffset);
        }

        private void Calculate(IRib fireRib, double fireOffset)
        {
            var queue = new Queue<IRib>();
            var markedRibs = new Dictionary<System.Guid, bool>();

            // When false, airways flagged as not used are never entered.
            var distributeViaUnusedRibs = PositionOptions.Default.DistributeSmokeViaUnusedRibs;

            _isFireRib = true;
            queue.Enqueue(fireRib);
            while (queue.Any())
            {
                var rib = queue.Dequeue();
                // An airway is marked when taken from the queue, so one queued twice is handled
                // once. Airways with too little air are marked but pass smoke nowhere.
                if (markedRibs.ContainsKey(rib.Id) == false)
                {
                    markedRibs.Add(rib.Id, true);
                    if (IsAirMoveInRib(rib))
                    {
                        var q = RibQ(rib);

                        // Negative flow runs from ToNode to FromNode, so the air leaves at
                        // FromNode.
                        var isReversed = q.CompareTo(0) < 0;
                        var endNode = !isReversed ? rib.ToNode : rib.FromNode;

                        SaveRibSmoke(rib, fireOffset, isReversed);
                        // Smoke stops at nodes with atmosphere; their neighbours are not queued.
                        if (!endNode.HasAtmosphere)
                        {
                            foreach (var adjacentRib in endNode.AdjacentRibs)
                            {
                                if (markedRibs.ContainsKey(adjacentRib.Id) == false)
                                    if (distributeViaUnusedRibs || !RibProperties.IsNotUsed(adjacentRib))
                                    {
                                        var adjacentRibQ = RibQ(adjacentRib);
                                        // Queued only if the airway carries air away from endNode:
                                        // it starts there with q ≥ 0, or ends there with q < 0. A
                                        // zero-flow airway can pass this test, but IsAirMoveInRib
                                        // stops it later.
                                        if ((endNode.Id == adjacentRib.FromNode.Id && adjacentRibQ.CompareTo(0) >= 0)
                                            || (endNode.Id == adjacentRib.ToNode.Id && adjacentRibQ.CompareTo(0) < 0))
                                            queue.Enqueue(adjacentRib);
                                    }
                            }
                        }
                    }
                }
            }
        }

        void ClearSmoke()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                if (_saveToScheme)
                {
                    RibProperties.SetHasAccidentSmoke(rib, false);
                }
                else
                {
                    RibProperties.SetHasSmoke(rib, false);
                }
            }
        }

        void SaveRibSmoke(IRib rib, double fireOffset, bool isReversed = false)
        {
            if (!_isFireRib)
            {
                // Every airway after the first is smoked end to end, 0 to 1.
                SetRibSmoke(rib, 0, 1);
                return;
            }

            // Example: fire offset 0.3. Forward flow smokes 0.3 to 1, the part downstream of the
            // fire; reversed flow smokes 0 to 0.3.
            if (!isReversed)
            {
                SetRibSmoke(rib, fireOffset);
            }
            else
            {
                SetRibSmoke(rib, 0, fireOffset);
            }

            _isFireRib = false;
        }

        private void SetRibSmoke(IRib rib, double start = 0, double end = 1)
        {
            if (_saveToScheme)
            {
                RibProperties.SetAccidentSmokeStart(rib, start);
                RibProperties.SetAccidentSmokeEnd(rib, end);
            }
            else
            {
                RibProperties.SetSmokeStart(rib, start);
                RibProperties.SetSmokeEnd(rib, end);
            }
        }

        private bool IsAirMoveInRib(IRib rib)
        {
            if (System.Math.Abs(RibQ(rib)).CompareTo(MinQ) < 0)
            {
                return false;
            }

            var crossSectionArea = BRASAREX.AirflowProperties.RibProperties.CrossSectionArea(rib);
            if (crossSectionArea.CompareTo(Epsilon) < 0)
            {
                return false;
            }

            // Example: perimeter 10 and area 5 give 0.1 × 10 / 5 = 0.2; an air velocity of 0.15
            // then counts as no movement.
            var minimumAirVelocity = MinQ * BRASAREX.AirflowProperties.RibProperties.CalculatePerimeter(rib) / crossSectionArea;
            return BRASAREX.AirflowProperties.RibProperties.AirVelocity(rib).CompareTo(minimumAirVelocity) >= 0;
        }

        private double RibQ(IRib rib)
        {
            // Falls back to the airway's own Q only when no mode is set, which happens only if
            // Initialize was never called.
            return _ventMode?.RibQ(rib) ?? rib.Q;
        }
    }
}
