/*
 * Sizes auxiliary fans for the Cyrerix method by running the shared FanCalculation with no extra
 * air fraction and its own pressure formula.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class CyrerixFanCalculation : IAirComponentCalculation
    {

        public bool IsApplicable(IAirComponent component) => component.TypeId == AuxiliaryFan.IdValue && AirService.Default.MethodId == CyrerixMethod.IdValue;

        public double Priority => 2;

        /// <summary>
        /// Multiplies the flow by 60, then converts 0.00028 * R * Q² * 10 from pascals to mm water
        /// column. A flow of 2 becomes 120, giving 40.32 * R pascals before conversion.
        /// </summary>
        public static double RequiredP(double requiredQ, double ductR)
        {
            requiredQ *= 60;
            return Conversions.FromPascalToMmWaterColumn(0.00028 * ductR * requiredQ * requiredQ * 10);
        }

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            FanCalculation calculation = new FanCalculation();
            calculation.ExtraQFraction = 0;
            calculation.RequiredPCalculator = (requiredQ, ductR, ductLeakage) =>
            {
                return RequiredP(requiredQ, ductR);
            };
            return calculation.Calculate(component, section);
        }
    }
}
