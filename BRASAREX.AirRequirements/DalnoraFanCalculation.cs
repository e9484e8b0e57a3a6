using BRASAREX.AirRequirements;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.WelmeRen.Common;
using BRASAREX;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Auxiliary fan under the Dalnora method. The shared FanCalculation adds 30% extra flow and
    /// uses the pressure formula below.
    /// </summary>
    internal sealed class DalnoraFanCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == AuxiliaryFan.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
        }

        public double Priority => 2.0;

        /// <summary>
        /// requiredQ is taken in m³/s. Pressure is 0.0028·R·Q², with Q in m³/min, then converted to
        /// mm of water column. For example, Q = 2 m³/s is 120 m³/min, and with R = 10 that gives
        /// 403.2 Pa before conversion.
        /// </summary>
        public static double RequiredP(double requiredQ, double ductR)
        {
            requiredQ *= 60.0; /* from m3/s to m3/min */
            return Conversions.FromPascalToMmWaterColumn(0.00028 * ductR * requiredQ * requiredQ * 10.0);
        }

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            var calc = new FanCalculation
            {
                ExtraQFraction = 0.3,
                RequiredPCalculator = (requiredQ, ductR, dl) => RequiredP(requiredQ, ductR),
            };

            return calc.Calculate(component, section);
        }
    }
}
