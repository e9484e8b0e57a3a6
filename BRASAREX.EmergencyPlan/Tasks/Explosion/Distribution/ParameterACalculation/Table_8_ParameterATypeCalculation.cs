/*
 * Computes A as a two-part reduction factor in sigma and the angle times a pressure term, with a
 * flag (default first) choosing the coefficients.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_8_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly double _angle;
        private readonly bool _isFirstFormula;

        public Table_8_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma, double angle,
            bool isFirstFormula = true)
            : base(deltaPInitial)
        {
            // Sigma must be positive and the angle non-negative, else ArgumentOutOfRangeException.
            if (sigma <= 0)
                throw new ArgumentOutOfRangeException(nameof(sigma));
            if (angle < 0)
                throw new ArgumentOutOfRangeException(nameof(angle));

            _sigma = sigma;
            _angle = angle;
            _isFirstFormula = isFirstFormula;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Sigma: " + _sigma.ToString());
            SbDebug.AppendLine(@"            Angle: " + _angle.ToString());

            double val1;
            double val2;
            // Only the squared cosine is used, so the sign of the cosine past 90 degrees does not
            // matter.
            var cosAngle = Math.Cos(DegreesToRadians(_angle));
            if (_isFirstFormula)
            {
                // Example: pressure 1, sigma 1, angle 0 gives val1 = 0.75 × 0.667 = 0.5003, val2 =
                // 3.907 and A = 1.9545.
                val1 = (1 - 0.25 * _sigma) * (1 - 0.333 * _sigma * Math.Pow(cosAngle, 2));
                val2 = deltaPInitial +
                       5 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + 0.72);
            }
            else
            {
                val1 = (1 - 0.35 * _sigma) * (1 - 0.231 * _sigma * Math.Pow(cosAngle, 2));
                // Here cos² also scales the 5p² term. The same inputs give val1 = 0.65 × 0.769 =
                // 0.4999 and A = 1.9529; at 90 degrees val1 = 0.65, val2 = 1 and A is about 0.65.
                val2 = deltaPInitial +
                       5 * Math.Pow(deltaPInitial, 2) * Math.Pow(cosAngle, 2) / (deltaPInitial + 0.72);
            }

            var a = val1 * val2;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "8";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
