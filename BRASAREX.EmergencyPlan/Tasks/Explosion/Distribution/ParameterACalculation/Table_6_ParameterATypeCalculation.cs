/*
 * Computes A in one of two ways chosen by a flag: a base pressure term plus a term weighted by 1 −
 * sigma, or the base term times sigma.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_6_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _sigma;
        private readonly bool _isFirstFormula;

        /// <summary>
        /// No range check is made here, so any sigma, including zero or negative, is used as given.
        /// </summary>
        public Table_6_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double sigma, bool isFirstFormula)
            : base(deltaPInitial)
        {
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

            if (_isFirstFormula)
            {
                var val1 = .7 * deltaPInitial + 2.8 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + .72);
                var val3 = (1 - _sigma) * (1.3 * deltaPInitial + 3.2 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + .72));
                // Example: pressure 1, sigma 0.5 gives val1 = 0.7 + 2.8/1.72 = 2.3279, val3 = 0.5
                // × 3.1605 = 1.5802 and A = 3.9081.
                var a = val1 + val3;


                SbDebug.AppendLine(@"            A: " + a.ToString());
                return a;
            }
            else
            {
                // The same inputs give 2.3279 × 0.5 = 1.1640; with sigma 1 both branches equal
                // 2.3279.
                var a = (.7 * deltaPInitial + 2.8 * Math.Pow(deltaPInitial, 2) / (deltaPInitial + .72)) * _sigma;

                SbDebug.AppendLine(@"            A: " + a.ToString());
                return a;
            }
        }

        public override string Formula => "6";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
