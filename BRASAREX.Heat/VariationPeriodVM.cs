using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Один период колебаний атмосферы (месяц или двухчасовой интервал) в форме параметров модели;
    /// правки переносятся в период только по <see cref="SaveChanges"/>.
    /// </summary>
    internal class VariationPeriodVM : ViewModelBase
    {
        private readonly VariationPeriod _period;

        public VariationPeriodVM(VariationPeriod period, string name)
        {
            _period = period;
            Name = name;
            AirTemperature = period.AirTemperature;
            AirRelativeHumidity = period.AirRelativeHumidity;
        }

        public string Name { get; }

        public double AirTemperature { get; set; }

        public double AirRelativeHumidity { get; set; }

        public void SaveChanges()
        {
            _period.AirTemperature = AirTemperature;
            _period.AirRelativeHumidity = AirRelativeHumidity;
        }
    }
}
