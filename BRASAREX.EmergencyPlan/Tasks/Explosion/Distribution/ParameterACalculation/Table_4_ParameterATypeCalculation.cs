/*
 * Computes A as p + 4p²/(p + 0.72) plus a second pressure term scaled by 1 − sigma.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_4_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;

        public Table_4_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma)
            : base(deltaPInitial)
        {
            // Only non-positive sigma is rejected, so sigma above 1 makes the second term
            // negative.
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

            var val1 = 4 * Math.Pow(deltaPInitial, 2);
            var val2 = deltaPInitial + .72;
            var val3 = deltaPInitial + val1 / val2;

            var val4 = 2 * Math.Pow(deltaPInitial, 2);
            var val5 = deltaPInitial + .72;
            // val6 = (1 − sigma)·(p + 2p²/(p + 0.72)); it is zero when sigma is 1.
            var val6 = (1 - _sigma) * (deltaPInitial + val4 / val5);

            // Example: pressure 1, sigma 0.5 gives val3 = 3.3256, val6 = 0.5 × 2.1628 = 1.0814 and
            // A = 4.407; with sigma 1, A = 3.3256.
            var val7 = val3 + val6;


            SbDebug.AppendLine(@"            A: " + val7.ToString());
            return val7;
        }

        public override string Formula => "4";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
