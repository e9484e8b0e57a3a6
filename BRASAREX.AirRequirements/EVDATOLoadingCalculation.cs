/*
 * Computes the EVDATO dust requirement for loading and hauling. It uses the same water coefficient
 * and 6 - 1.8 = 4.2 divisor as drilling, scaled by loading performance and an ore-grain
 * coefficient.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class EVDATOLoadingCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component) =>
            component.TypeId == LoadingAndHauling.IdValue && AirService.Default.MethodId == EVDATOMethod.IdValue;

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, MineSection section)
        {
            var result = new AirConsumption();

            var Bscr = 6;
            var Pm = 1.8;
            double Kvl = 1; //контроль нет
            switch (AirComponentProps.WaterContent(component))
            {
                case WaterContents.Irrigation:
                    Kvl = 0.5;
                    break;
                case WaterContents.Strong:
                    Kvl = 0.2;
                    break;
            }

            var mp = AirComponentProps.LoadingPerformance(component);
            double Kk = 1; // 5% < 77 мкм
            // Coarse-grained ore gives 3.7, fine-grained gives 4.5, and any other grain keeps 1.
            switch (AirComponentProps.OreGrain(component))
            {
                case OreGranularity.CoarseGrained:
                    Kk = 3.7;
                    break;
                case OreGranularity.FineGrained:
                    Kk = 4.5;
                    break;
            }

            // For example, coarse ore at performance 10 with the water coefficient left at 1 gives
            // 0.28 · 3.7 · 10 / 4.2 ≈ 2.47.
            double m = 0.28 * Kk * mp * Kvl / (Bscr - Pm);

            result.SetFactorQ(DustFactor.IdValue, m);
            return result;
        }
    }
}
