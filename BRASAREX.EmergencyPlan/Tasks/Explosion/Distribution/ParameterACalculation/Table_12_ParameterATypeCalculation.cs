/*
 * Computes A as the product of a pressure term reduced by sigma and an angle factor that blends 1
 * − cos with a pressure-weighted cos.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_12_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly double _angle;

        public Table_12_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma, double angle)
            : base(deltaPInitial)
        {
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
            SbDebug.AppendLine(@"            Todo!!!: спросить про отрицательные значения cos");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());
            SbDebug.AppendLine(@"            Sigma: " + _sigma.ToString());
            SbDebug.AppendLine(@"            Angle: " + _angle.ToString());

            var val1 = Math.Pow(deltaPInitial, 2);
            var val2 = deltaPInitial + .72;
            var cosAngle = Math.Cos(DegreesToRadians(_angle));
            var val4 = 2 * deltaPInitial;
            var val5 = 6 * val1 / (deltaPInitial + 0.72);
            var val6 = deltaPInitial + 2 * val1 / val2;

            // val3 = 2p + 6p²/(p + 0.72) − sigma·(p + 2p²/(p + 0.72)); it falls as sigma rises and
            // turns negative for large sigma.
            var val3 = val4 + val5 -
                       val6 * _sigma;

            // At 0 degrees val9 is 0, so the angle factor is only val7; at 90 degrees cos is about
            // 0 and the factor is about 1.
            var val9 = 1 - cosAngle;

            var val7 = (deltaPInitial + 5 * val1 / val2) * cosAngle;

            // ReSharper disable once InconsistentNaming
            var val8 = val9 + val7;

            // Example: pressure 1, sigma 1, angle 0 gives val3 = 2 + 3.4884 − 2.1628 = 3.3256,
            // val8 = 3.907 and A = 12.993; at 90 degrees A is about 3.3256.
            var a = val3 * val8;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "12";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
