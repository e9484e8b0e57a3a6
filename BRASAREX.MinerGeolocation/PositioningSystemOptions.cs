using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.MinerGeolocation
{
    /// <summary>
    /// Подключение к СУБД системы позиционирования, из настроек программы (IOptions)
    /// </summary>
    internal class PositioningSystemOptions
    {
        public static readonly PositioningSystemOptions Default = new PositioningSystemOptions();

        /// <summary>
        /// ODBC connection string; unset, the data source PositioningSystem of this machine.
        /// </summary>
        public string ConnectionString
        {
            get { return LoadOption("PositioningSystem.ConnectionString") ?? "DSN=PositioningSystem"; }
        }

        /// <summary>
        /// Seconds between reads of the journal; 60 when unset.
        /// </summary>
        public double RefreshInterval
        {
            get
            {
                var value = LoadOption("PositioningSystem.RefreshInterval");
                return string.IsNullOrEmpty(value) ? 60 : double.Parse(value, CultureInfo.InvariantCulture);
            }
        }

        private static string LoadOption(string optionName)
        {
            var options = IoC.Default.TryGet<IOptions>();
            return options == null ? null : options.LoadOption(optionName);
        }
    }
}
