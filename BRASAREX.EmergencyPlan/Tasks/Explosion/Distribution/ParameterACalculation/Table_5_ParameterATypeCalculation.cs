/*
 * Computes A as sigma times the pressure-only term p + 4p²/(p + 0.72).
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_5_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;

        public Table_5_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma)
            : base(deltaPInitial)
        {
            // Sigma must be positive, else ArgumentOutOfRangeException, so A keeps the sign of the
            // pressure term.
            if (sigma <= 0)
                throw new ArgumentOutOfRangeException(nameof(sigma));

            _sigma = sigma;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Sigma: " + _sigma.ToString());

            // Same 4p²/(p + 0.72) term as the pressure-only variant, so with sigma 1 the results
            // match.
            var val1 = 4 * Math.Pow(deltaPInitial, 2);
            var val2 = deltaPInitial + .72;
            // Example: pressure 1 and sigma 0.5 give 3.3256 × 0.5 = 1.6628; A scales linearly with
            // sigma.
            var a = (deltaPInitial + val1 / val2) * _sigma;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "5";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
