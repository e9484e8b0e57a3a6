using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.EmergencyPlan.Tasks.AirflowStability
{
    /// <summary>
    /// One airflow-stability run on working (cloned) airways: a fire of the given power in the start
    /// airway heats the air in it and downstream of it, the airflow is recalculated with the heated
    /// air's natural draught, and the airways whose flow reverses are returned.
    /// </summary>
    public sealed class AirflowStabilityCalculationTask
    {
        [DllImport("Kernel32", EntryPoint = "AllocConsole")]
        private static extern bool AllocConsoleNative();

        /// <summary>
        /// Opens a console window for the run's log; off Windows nothing is done.
        /// </summary>
        public static void AllocConsole()
        {
            if (OperatingSystem.IsWindows())
            {
                AllocConsoleNative();
            }
        }

        /// <summary>
        /// A run sends no messages; the mediator is taken as the callers give it.
        /// </summary>
        public AirflowStabilityCalculationTask(IMessageMediator messageMediator)
        {
        }

        /// <summary>
        /// Returns each reversed airway with its flow before the fire and its flow under the fire, m3/s.
        /// </summary>
        public Task<IEnumerable<(Guid invertedRibGuid, double invertedRibVolume, double invertedRibFirePower)>> RunOnceAndGetInvertedRibsGuidAsync(
            AirflowStabilityRunOnceParameters parameters, CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                var ribs = parameters.WorkingRibs;
                var previousQs = ribs.ToDictionary(r => r.Id, r => r.Q);
                HeatRibs(parameters);

                var success = false;
                new AirflowCalculationTask(ribs, parameters.WorkingVisibleRibs) { SeparateCalculationThread = false, SilentModeIsOn = true }
                    .Run(result => success = result, calculateService: new FireRibAirWeightPressureCalculateService());
                if (!success)
                {
                    throw new Exception("AirflowCalculationTask result = false");
                }

                return ribs.Where(r => previousQs[r.Id] * r.Q < 0)
                           .Select(r => (r.Id, previousQs[r.Id], r.Q))
                           .ToArray()
                           .AsEnumerable();
            }, cancellationToken);
        }

        /// <summary>
        /// The fire airway (its part after the fire along the flow) and every airway reached from it
        /// along the flow (unused airways only with UseUnusedRibs) get the fire's air temperature.
        /// </summary>
        private static void HeatRibs(AirflowStabilityRunOnceParameters parameters)
        {
            var fireRib = parameters.WorkingRibs.First(r => r.Id == parameters.StartRibGuid);
            var airT = (fireRib.FromNode.AirT() + fireRib.ToNode.AirT()) / 2;
            var fireT = FireProperties.CalculateFireTemperature(fireRib, parameters.FirePowerMBt);
            var heatedPart = fireRib.Q >= 0 ? 1 - parameters.FireOffset : parameters.FireOffset;
            BRASAREX.AirflowProperties.RibProperties.SetAirflowStabilityCalculatedTemperature(fireRib, airT + (fireT - airT) * heatedPart);

            var outflows = parameters.WorkingRibs.Where(r => r.Q != 0).ToLookup(r => r.Q > 0 ? r.FromNode.Id : r.ToNode.Id);
            var heated = new HashSet<Guid> { fireRib.Id };
            var nodes = new Queue<Guid>();
            nodes.Enqueue(fireRib.Q >= 0 ? fireRib.ToNode.Id : fireRib.FromNode.Id);
            while (nodes.Count > 0)
            {
                foreach (var rib in outflows[nodes.Dequeue()])
                {
                    if (!heated.Add(rib.Id) || (!parameters.UseUnusedRibs && RibProperties.IsNotUsed(rib)))
                        continue;

                    BRASAREX.AirflowProperties.RibProperties.SetAirflowStabilityCalculatedTemperature(rib, fireT);
                    nodes.Enqueue(rib.Q > 0 ? rib.ToNode.Id : rib.FromNode.Id);
                }
            }
        }
    }
}
