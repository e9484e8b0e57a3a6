/*
 * Runs the pressure distribution on a net built from the scene and writes the resulting node
 * pressures back to it. Run builds the net on the calling thread and computes it on the
 * calculation thread with PressureDistributionMethod. Saving and the callback follow on the UI
 * thread.
 */
namespace BRASAREX.AirflowProperties
{
    using System;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Represents an algorithm of pressure distribution. 
    /// </summary>
    public class PressureDistributionTask : TaskBase
    {
        /// <summary>
        /// Settings are read from PressureDistributionProperties.Default once, when the task is
        /// created, so later changes to Default do not reach this instance.
        /// </summary>
        readonly PressureDistributionMethod _method = new PressureDistributionMethod
            {
                IterationCount = PressureDistributionProperties.Default.IterationCount,
                UseRibResistances = PressureDistributionProperties.Default.UseRibResistances,
                MinNonZeroQ = PressureDistributionProperties.Default.MinNonZeroQ
            };

        /// <summary>
        /// Gets the actual performed iteration count after the calculation.
        /// </summary>
        public int ActualIterationCount => _method.ActualIterationCount;

        /// <summary>
        /// Gets the total iteration count defined.
        /// </summary>
        public int TotalIterationCount => _method.IterationCount;

        /// <summary>
        /// Gets the error message of an occured error.
        /// </summary>
        public string ErrorMessage => _method.ErrorMessage;

        /// <summary>
        /// Each rib that exists in the scene gets its surveyed Q, a resistance, and measured
        /// pressures for both end nodes; ribs without a scene rib keep what
        /// AirflowCalculationTask.BuildNet gave them.
        /// </summary>
        static Net<AiredRib, AiredNode> BuildNet()
        {
            var net = AirflowCalculationTask.BuildNet<AiredRib, AiredNode>(PressureDistributionProperties.Default.UseVisibleRibsOnly, null);
            var maxRes = PressureDistributionProperties.Default.MaxRibResistance;

            foreach (var airedRib in net.Ribs)
            {
                var rib = IoC.Scene.Rib(airedRib.Id);
                if (rib == null)
                    continue;

                airedRib.Q = RibProperties.VentSurveyQ(rib);

                var res = 0.0;

                if (RibProperties.RType(rib) != AirRCalculationTypes.UserDefined)
                {
                    res = RibProperties.CalculateRDefinedByDesign(rib);
                }
                else
                {
                    res = RibProperties.UserDefinedR(rib);
                }

                // К сопротивлению рассчитанному по таблице + Перемычки +\- Калорифер.
                res += RibProperties.CalculateBulkheadR(rib);
                res += RibProperties.CalculateHeaterR(rib);

                // Clamped to the range from MinResistance to MaxRibResistance, so a negative sum
                // becomes MinResistance and anything above the maximum is cut to it.
                airedRib.FixedResistance = Math.Min(Math.Max(res, MinResistance), maxRes);

                var fromAirP = RibEndNodeProperties.MeasuredAirP(rib.FromNode);
                var toAirP = RibEndNodeProperties.MeasuredAirP(rib.ToNode);
                // A MeasuredAirP without a value makes the method treat the node as unknown.
                airedRib.FromNode.MeasuredAirP = fromAirP;
                airedRib.ToNode.MeasuredAirP = toAirP;
            }

            return net;
        }

        public void Run(Action<bool> afterAction = null)
        {
            var net = BuildNet();

            DoActionOnCalculationThread(() =>
            {
                var success = _method.Calculate(net);

                // Without a callback and without saving, no UI-thread action is queued.
                if (afterAction != null || SaveResultsAfterCalculation)
                {
                    DoActionOnUiThread(() =>
                    {
                        // Saving depends on SaveResultsAfterCalculation and on success, so a
                        // failed run does not write pressures.
                        if (SaveResultsAfterCalculation && success)
                            SaveResults();
                        afterAction?.Invoke(success);
                    });
                }
            });
        }

        /// <summary>
        /// Only scene ribs with an AiredRib get pressures, taken from the AiredRib's own end nodes.
        /// </summary>
        void SaveResults()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                var aiRib = RibProperties.AiredRib(rib);
                if (aiRib != null)
                {
                    RibEndNodeProperties.SetAirP(rib.FromNode, aiRib.FromNode.AirP);
                    RibEndNodeProperties.SetAirP(rib.ToNode, aiRib.ToNode.AirP);
                }
            }
        }
    }
}
