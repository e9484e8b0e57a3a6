/*
 * Shows one rib's heat model results at a chosen model time, one row per part, with air
 * temperature, relative humidity and gas concentration. The constructor fills the window only when
 * the model has data for the rib at that time, and only then sets FormCanBeOpened, which callers
 * check before showing it. Filled forms are tracked in a static list so CloseAllOpenedForms can
 * close them all.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Результаты теплофизической модели по участкам одной выработки в выбранный момент модельного
    /// времени (от начала выработки к концу).
    /// </summary>
    internal partial class RibHeatModelResultsForm : Window
    {
        private static readonly List<RibHeatModelResultsForm> _openedForms = new List<RibHeatModelResultsForm>();

        public RibHeatModelResultsForm(IRib rib, HeatModel heatModel, double time)
        {
            InitializeComponent();
            Owner = IoC.Shell.OwnerForDialogs;
            // Without data the window stays empty, FormCanBeOpened stays false and the form is
            // never tracked.
            if (!heatModel.Data.ContainsKey(rib.Id))
                return;

            var data = heatModel.Data[rib.Id].ForTime(time);
            if (data == null)
                return;

            FormCanBeOpened = true;
            var language = IoC.Language;
            Title = rib.ToString();
            // Model time is stored in seconds and shown in minutes with up to two decimals; for
            // example, 90 s is shown as 1.5.
            _tModelTime.Text = string.Format("{0}: {1:0.##}", language.Text(RibHeatModelResultsFormText.ModelTimeId), Conversions.FromSecondsToMinutes(data.Time));
            _tAirflowQuantity.Text = string.Format("{0}: {1} {2}", language.Text(RibHeatModelResultsFormText.AirflowQuantityId), IoC.UnitDisplayValueStr(AirQQuantity.IdValue, data.Q), IoC.UnitStr(AirQQuantity.IdValue));
            _cAirTemperature.Header = language.Text(RibHeatModelResultsFormText.AirTemperatureId);
            _cRelativeHumidity.Header = language.Text(RibHeatModelResultsFormText.RelativeHumidityId);
            _cGasConcentration.Header = language.Text(RibHeatModelResultsFormText.GasConcentrationId);

            // The three series can differ in length. The longest one sets the row count, and
            // missing cells are left empty: 5 temperatures and 3 gas values give 5 rows, and the
            // last two rows have no gas value.
            var count = new[] { data.Temperature.Count, data.AbsoluteHumidity.Count, data.GasConcentration.Count }.Max();
            // Relative humidity is derived from the absolute humidity and the temperature at the
            // same index, so it is shown only where both series reach that index.
            _lvParts.ItemsSource = Enumerable.Range(0, count).Select(i => new
            {
                AirTemperature = i < data.Temperature.Count ? IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, data.Temperature[i]) : "",
                RelativeHumidity = i < data.AbsoluteHumidity.Count && i < data.Temperature.Count
                    ? IoC.UnitDisplayValueStr(AirRelativeHumidityQuantity.IdValue, HeatPhysicsHelper.RelativeHumidity(data.AbsoluteHumidity[i], data.Temperature[i])) : "",
                GasConcentration = i < data.GasConcentration.Count ? IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, data.GasConcentration[i]) : ""
            }).ToList();

            _openedForms.Add(this);
            Closed += (o, e) => _openedForms.Remove(this);
        }

        /// <summary>
        /// Есть ли у модели данные по выработке на этот момент.
        /// </summary>
        public bool FormCanBeOpened { get; }

        public static void CloseAllOpenedForms()
        {
            // Iterates over a copy because each Close raises Closed, which removes the form from
            // the list.
            foreach (var form in _openedForms.ToList())
                form.Close();
        }
    }
}
