/*
 * Computes the EVDATO NOx requirement for a rib cleared by diffusion. A specific rate is derived
 * from the rib's length, width, height, charge and fumes, multiplied by the cross-section area,
 * and then reduced according to bevel length.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
    internal class EVDATODiffusionCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) =>
            component.TypeId == Diffusion.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 1;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            if (component == null) throw new ArgumentNullException("component");
            if (section == null) throw new ArgumentNullException("section");

            var l = AirComponentProps.RibLength(component);

            var b = AirComponentProps.RibWidth(component);
            var h = AirComponentProps.RibHeight(component);

            var m = AirComponentProps.ExplosiveMass(component);
            var Q = AirComponentProps.ExplosiveFumes(component) / 1000;

            // Unlike the blasting formulas, the period is used as read, without multiplying by 60.
            var t = AirComponentProps.VentPeriod(component);

            var Cx = new NOxEmissionCalculation().MaxGasC;
            // Natural log of 100·m·Q / (l·b·h) divided by MaxGasC from NOxEmissionCalculation. A
            // ratio of 1 or less makes fi, and so q, zero or negative, and nothing clamps it here.
            var fi = Math.Log(100 * m * Q / l / b / h / Cx);

            var qss = 55.2 * Math.Pow(l, 1.1) * fi / b / b / Math.Sqrt(h) / t;

            var S = AirComponentProps.RibCrossSectionArea(component);

            double q = qss * S;

            // Bevel length is capped at 10, so the factor below goes no lower than 0.4; a bevel of
            // 5 gives 1 - 0.3 = 0.7.
            var Lb = Math.Min(AirComponentProps.BevelLength(component), 10);

            q *= (1 - Lb * 0.06);

            var result = new AirConsumption();
            result.SetFactorQ(NOxFactor.IdValue, q);
            return result;
        }
    }
}
