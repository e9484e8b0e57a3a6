/*
 * Computes A as the pressure-only result p + 4p²/(p + 0.72) plus an angle term p²·cos²/(p + 0.72).
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_3_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _angle;

        public Table_3_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double angle)
            : base(deltaPInitial)
        {
            // A negative angle throws ArgumentOutOfRangeException; the value is in degrees.
            if (angle < 0)
                throw new ArgumentOutOfRangeException(nameof(angle));

            _angle = angle;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            Angle: " + _angle.ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());

            var val1 = 4 * Math.Pow(deltaPInitial, 2);
            var val2 = deltaPInitial + .72;
            // The cosine is squared, so angles a and 180 − a give the same A.
            var cosAngle = Math.Cos(DegreesToRadians(_angle));
            var val3 = Math.Pow(deltaPInitial, 2) * Math.Pow(cosAngle, 2);
            var val4 = deltaPInitial + 0.72;

            // val2 and val4 are the same denominator. Example: pressure 1 at 0 degrees gives 1 +
            // 2.3256 + 0.5814 = 3.907; at 90 degrees the angle term vanishes and A is about
            // 3.3256.
            var a = deltaPInitial + val1 / val2 + val3 / val4;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "3";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
