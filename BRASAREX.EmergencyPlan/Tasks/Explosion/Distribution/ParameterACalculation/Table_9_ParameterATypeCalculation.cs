/*
 * Computes A as the product of two factors picked by a flag defaulting to the first; the angle
 * plays no part.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_9_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly bool _isFirstFormula;

        public Table_9_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma,
            bool isFirstFormula = true)
            : base(deltaPInitial)
        {
            // Only non-positive sigma is rejected, with ArgumentOutOfRangeException.
            if (sigma <= 0)
                throw new ArgumentOutOfRangeException(nameof(sigma));

            _sigma = sigma;
            _isFirstFormula = isFirstFormula;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Sigma: " + _sigma.ToString());

            double val1;
            double val2;
            if (_isFirstFormula)
            {
                val1 = 1 - 0.25 * _sigma;
                // Example: pressure 1, sigma 1 gives 0.75 × 3.907 = 2.9302.
                val2 = deltaPInitial +
                       5 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + 0.72);
            }
            else
            {
                // val1 and val2 swap roles here, which the product ignores; this branch is linear
                // in the pressure with no p² term, so pressure 1, sigma 1 gives 1 × 0.65 = 0.65.
                val1 = deltaPInitial;
                val2 = 1 - 0.35 * _sigma;

            }

            // A is negative when sigma exceeds 4 in the first branch or about 2.86 in the second.
            var a = val1 * val2;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "9";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
