/*
 * Computes A as p + 4p²/(p + 0.72) from the initial pressure alone, with no other inputs.
 */
using System;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ParameterACalculation
{
    public sealed class Table_2_ParameterATypeCalculation : ParameterATypeCalculation
    {
        public Table_2_ParameterATypeCalculation(TwoValue<double, double> deltaPInitial)
            : base(deltaPInitial)
        {
        }

        public override double CalculateA()
        {
            var deltaPInitial = DeltaPInitial;
            SbDebug.AppendLine(@"            Вычисление параметра А:");
            SbDebug.AppendLine(@"            Формула: " + ToString());
            SbDebug.AppendLine(@"            DeltaP initial: " + deltaPInitial.ToString());

            var power = Math.Pow(deltaPInitial, 2);
            var val2 = 4 * power;
            var val3 = deltaPInitial + .72;
            // Example: pressure 1 gives 1 + 4/1.72 = 3.3256; pressure 0 gives 0. A pressure of
            // -0.72 divides by zero and yields infinity or NaN instead of throwing.
            var a = deltaPInitial + val2 / val3;

            SbDebug.AppendLine(@"            A: " + a.ToString());
            return a;
        }

        public override string Formula => "2";

        public override string ToString()
        {
            return $"Table_1_2 - {Formula}";
        }
    }
}
