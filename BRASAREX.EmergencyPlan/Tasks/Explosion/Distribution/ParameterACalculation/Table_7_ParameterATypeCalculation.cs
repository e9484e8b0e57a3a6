/*
 * Computes A from pressure and sigma, with a flag choosing a full formula or a reduced one that
 * keeps only the linear pressure term.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_7_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly bool _isMain;

        public Table_7_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma, bool isMain)
            : base(deltaPInitial)
        {
            // Sigma must be positive, else ArgumentOutOfRangeException; there is no upper bound.
            if (sigma <= 0)
                throw new ArgumentOutOfRangeException(nameof(sigma));

            _sigma = sigma;
            _isMain = isMain;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Sigma: " + _sigma.ToString());

            double a;
            if (_isMain)
            {
                // Example: pressure 1 and sigma 1 give 0.49 × 3.907 = 1.9144; the factor turns
                // negative once sigma exceeds about 1.96.
                a = (1 - 0.51 * _sigma) * (deltaPInitial + 5 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + .72));

            }
            else
            {
                // The same inputs give 0.36 × 1 = 0.36; negative once sigma exceeds 1.5625.
                a = (1 - 0.64 * _sigma) * deltaPInitial;
            }

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "7";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
