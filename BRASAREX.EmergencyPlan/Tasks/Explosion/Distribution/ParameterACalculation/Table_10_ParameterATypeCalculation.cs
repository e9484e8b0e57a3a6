/*
 * Computes A as a reduction factor in sigma times a pressure term, with a flag (default first)
 * choosing between two sets of coefficients; the angle enters only through its squared cosine.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_10_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly double _angle;
        private readonly bool _isFirstFormula;

        public Table_10_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma, double angle,
            bool isFirstFormula = true)
            : base(deltaPInitial)
        {
            // Sigma must be positive and the angle non-negative, else the constructor throws
            // ArgumentOutOfRangeException.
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
            double valCompressor;
            // The angle is in degrees; squaring the cosine makes angles a and 180 − a give the
            // same A.
            var cosAngle = Math.Cos(DegreesToRadians(_angle));
            if (_isFirstFormula)
            {
                val1 = 1 - 0.25 * _sigma;
                // Example: pressure 1, sigma 1, angle 0 gives 1 + 5/1.72 + 2.5/4.72 = 4.4366, and
                // A = 0.75 × 4.4366 = 3.3275.
                valCompressor = deltaPInitial +
                            5 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + 0.72) +
                            2.5 * _sigma * Math.Pow(deltaPInitial, 2) * Math.Pow(cosAngle, 2) / (4 * deltaPInitial + 0.72);

            }
            else
            {
                // This branch drops the 5p²/(p + 0.72) term and sigma from the pressure term; the
                // same inputs give 0.65 × (1 + 2.5/4.72) = 0.9943.
                val1 = 1 - 0.35 * _sigma;
                valCompressor = deltaPInitial +
                                 2.5 * Math.Pow(deltaPInitial, 2) * Math.Pow(cosAngle, 2) / (4 * deltaPInitial + 0.72);

            }

            // A turns negative once sigma exceeds 4 in the first branch or about 2.86 in the
            // second, since only non-positive sigma is rejected.
            var a = val1 * valCompressor;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "10";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
