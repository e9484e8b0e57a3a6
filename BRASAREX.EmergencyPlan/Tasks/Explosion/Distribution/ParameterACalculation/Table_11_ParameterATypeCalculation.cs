/*
 * Computes A as pressure × sigma × (1 + 4p/(p + 0.72) + p·cos²/(p + 0.72)), with the angle in
 * degrees.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_11_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly double _angle;

        public Table_11_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma, double angle)
            : base(deltaPInitial)
        {
            // Sigma must be positive and the angle non-negative, else ArgumentOutOfRangeException.
            if (sigma <= 0)
                throw new ArgumentOutOfRangeException(nameof(sigma));
            if (angle < 0)
                throw new ArgumentOutOfRangeException(nameof(angle));

            _sigma = sigma;
            _angle = angle;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Sigma: " + _sigma.ToString());
            SbDebug.AppendLine(@"            Angle: " + _angle.ToString());

            // Both fractions share the p + 0.72 denominator, so a pressure of exactly -0.72 yields
            // infinity or NaN rather than an exception.
            var val2 = 4 * deltaPInitial / (deltaPInitial + 0.72);
            var cosAngle = Math.Cos(DegreesToRadians(_angle));
            var val3 = deltaPInitial * Math.Pow(cosAngle, 2) / (deltaPInitial + 0.72);

            // Example: pressure 1, sigma 1, angle 0 gives val2 = 2.3256, val3 = 0.5814 and A =
            // 3.907; at 90 degrees val3 is about 0 and A is about 3.3256. A is linear in sigma.
            var a = deltaPInitial * _sigma * (1 + val2 + val3);

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "11";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
