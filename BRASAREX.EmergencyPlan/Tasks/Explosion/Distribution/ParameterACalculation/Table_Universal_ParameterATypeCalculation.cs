/*
 * Computes A from pressure and angle in one formula; the pressure is divided by 10 and the
 * fraction's constant is 7.2 rather than 0.72.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_Universal_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _angle;

        public Table_Universal_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double angle)
            : base(deltaPInitial)
        {
            if (angle < 0)
                throw new ArgumentOutOfRangeException(nameof(angle));

            _angle = angle;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;

            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Angle: " + _angle.ToString());

            var val1 = deltaPInitial / 10;
            var val2 = 0.125 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + 7.2);
            var cosAngle = Math.Cos(DegreesToRadians(_angle));
            // sin(|90 − a|) equals cos a up to 90 degrees and −cos a beyond, so cos·sin is cos²
            // then −cos², making val4 run from 4 at 0 degrees through 3 at 90 to 2 at 180.
            var sinAngle = Math.Sin(DegreesToRadians(Math.Abs(90 - _angle)));
            var val4 = 1 + 2 + cosAngle * sinAngle;
             
            // Example: pressure 10 at 0 degrees gives val1 = 1, val2 = 0.7267, val4 = 4 and A =
            // 3.907; at 90 degrees A = 3.1802.
            var val3 = val1 + val2 * val4;


            SbDebug.AppendLine(@"            A: " + val3.ToString());
            return val3;
        }

        public override string Formula => "";

        public override string ToString()
        {
            return "Table_1_2 - universal";
        }
    }
}
