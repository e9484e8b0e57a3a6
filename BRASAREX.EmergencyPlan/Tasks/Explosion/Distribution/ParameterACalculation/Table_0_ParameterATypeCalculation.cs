/*
 * Formula variant that returns the initial pressure itself as A.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_0_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _angle;

        public Table_0_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double angle)
            : base(deltaPInitial)
        {
            if (angle < 0)
                throw new ArgumentOutOfRangeException(nameof(angle));

            _angle = angle;
        }

        public override double CalculateA()
        {
            // No debug lines are written here, so CalculationDebug stays empty; for a pressure of
            // 1.5, A is 1.5.
            return DeltaPInitial;
        }

        /// <summary>
        /// Empty, unlike the numbered variants.
        /// </summary>
        public override string Formula => "";

        public override string ToString()
        {
            return "Table_1_2 - 0";
        }
    }
}
