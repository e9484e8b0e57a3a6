/*
 * Computes A from the initial pressure and a corrected angle, and reports that angle through
 * GetAngle.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_1_ParameterATypeCalculation : ParameterATypeCalculation
    {
        private readonly double _correctedAngle;

        public Table_1_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial, double correctedAngle)
            : base(deltaPInitial)
        {
            if (correctedAngle < 0)
                throw new ArgumentOutOfRangeException(nameof(correctedAngle));

            _correctedAngle = correctedAngle;
        }

        /// <summary>
        /// Only this variant overrides GetAngle; the others return the base default of 0.
        /// </summary>
        public override double GetAngle()
        {
            return _correctedAngle;
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            Angle: " + _correctedAngle.ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());

            // The squared sine scales the 5p² term down by at most a quarter, reached at 90
            // degrees.
            var sinAngle = Math.Sin(DegreesToRadians(_correctedAngle));
            var val2 = 5 * Math.Pow(deltaPInitial, 2) * (1 - 0.25 * Math.Pow(sinAngle, 2));
            var val3 = deltaPInitial + .72;
            // Example: pressure 1 at 0 degrees gives 1 + 5/1.72 = 3.907; at 90 degrees val2 = 3.75
            // and A = 1 + 3.75/1.72 = 3.1802.
            var a = deltaPInitial + val2 / val3;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "1";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
