/*
 * Estimates the air needed to dilute dust from loading and hauling under the PrineRia method. It
 * uses the loader's shift performance, a wetting factor and an ore granularity factor, divided by
 * the gap between the allowed outgoing and incoming dust concentrations. The value is stored only
 * under the dust factor.
 */
using BRASAREX.WelmeRen.Common;
using static BRASAREX.AirRequirements.AirComponentProps;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaLoadingCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == LoadingAndHauling.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
        }

        public double Priority => 2;

        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            var result = new AirConsumption();
            double onMax = 6; // допустимая концентрация пыли на исходящей струе, мг/м^3
            double on = 1.8; // допустимая концентрация пыли, поступающей из окружающей среды, мг/м^3
            double K3 = 1;
            // A water content or granularity not listed here keeps its factor at 1.
            switch (AirComponentProps.WaterContent(component))
            {
                case WaterContents.Irrigation:
                    K3 = 0.5;
                    break;
                case WaterContents.Strong:
                    K3 = 0.2;
                    break;
            }
            double QT = AirComponentProps.LoadingPerformance(component); // сменная производительность погрузочной машины
            double Dk = 1; // коэффициент, зависящий от крепости горной породы
            switch (AirComponentProps.OreGrain(component))
            {
                case OreGranularity.Gravel:
                    Dk = 3.7;
                    break;
                case OreGranularity.FineGrained:
                    Dk = 4.5;
                    break;
            }
            // The divisor is fixed at 6 − 1.8 = 4.2. Example: gravel (Dk 3.7), irrigation (K3 0.5)
            // and QT 100 give 0.28 · 3.7 · 100 · 0.5 / 4.2 = 51.8 / 4.2 ≈ 12.3.
            double L = (0.28 * Dk * QT * K3) / (onMax - on); // объём требуемого воздуха
            result.SetFactorQ(DustFactor.IdValue, L);
            return result;

        }
    }
}
