using System;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.AirRequirements.AirComponentProps;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaDrillingCalculation : IAirComponentCalculation
    {
        public bool IsApplicable(IAirComponent component)
        {
            return component.TypeId == Drilling.IdValue && AirService.Default.MethodId == PrineRiaMethod.IdValue;
        }

        public double Priority => 2;

        /// <summary>
        /// Dust air for drilling: dust output a scaled by watering (K3), number of rigs (K1) and
        /// direction (K2), over the 4.2 mg/m³ margin between outlet and intake limits.
        /// </summary>
        public AirConsumption Calculate(IAirComponent component, BRASAREX.WelmeRen.Common.MineSection section)
        {
            if (component == null) throw new ArgumentNullException(nameof(component));
            if (section == null) throw new ArgumentNullException(nameof(section));
            var result = new AirConsumption();
            double onMax = 6; // допустимая концентрация пыли на исходящей струе, мг/м^3
            double on = 1.8; // допустимая концентрация пыли, поступающей из окружающей среды, мг/м^3
            double K3 = 1;

            switch (AirComponentProps.WaterContent(component))
            {
                case WaterContents.Irrigation:
                    K3 = 0.5;
                    break;
                case WaterContents.Strong:
                    K3 = 0.2;
                    break;
            }
            const double a = 7; // коэффициент, учитывающий вид пыли и ее происхождение (количество пыли, попадающей в воздух при бурении одним перфоратором)
            int n = AirComponentProps.RigCount(component); // количество перфораторов - для выработок круглого сечения
            double K1 = 1; // коэффициент, учитывающий количество одновременно работающих в забое перфораторов
            // Steps are cumulative thresholds: one rig or fewer keeps 1, and four or more all get
            // 2.7. Example: 3 rigs, watered, drilling up gives 7·0.5·2.3·1.3/4.2 ≈ 2.49.
            if (n >= 4)
                K1 = 2.7;
            else if (n >= 3)
                K1 = 2.3;
            else if (n >= 2)
                K1 = 1.7;
            double K2 = 1; 
            switch (AirComponentProps.DrillingDirection(component))
            {
                case DrillingDirections.Up:
                    K2 = 1.3;
                    break;
                case DrillingDirections.Down:
                    K2 = 0.7;
                    break;
            }

            // The divisor onMax - on is 4.2; raising `on` to 6 or more would make it zero or
            // negative.
            double L = a * K3 * K1 * K2 / (onMax - on); // объём требуемого воздуха
            result.SetFactorQ(DustFactor.IdValue, L);
            return result;

        }
}
}
