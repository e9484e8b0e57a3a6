using System;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
    /// <summary>
    /// Воздушные свойства концевых узлов выработок: температура и давление воздуха (заданные,
    /// расчетные, замеренные).
    /// </summary>
    public static class RibEndNodeProperties
    {
        public const string AirTField = "Airflow.AirTemperature";
        public const string AirPField = "Airflow.AirPressure";
        public const string CalculatedAirPField = "Airflow.CalculatedAirPressure";
        public const string AirflowStabilityCalculatedTemperatureField = "Airflow.AirflowStabilityCalculatedTemperature";

        /// <summary>
        /// Температура воздуха в узле; если не задана - температура по умолчанию
        /// </summary>
        public static double AirT(this IRibEndNode endNode) =>
            Value(endNode, AirTField) ?? AirOptions.Default.DefaultAirTemperature;

        public static void SetAirT(this IRibEndNode endNode, double airT) => SetValue(endNode, AirTField, airT);

        /// <summary>
        /// Давление воздуха в узле, 0 если не задано
        /// </summary>
        public static double AirP(this IRibEndNode endNode) => Value(endNode, AirPField) ?? 0;

        public static void SetAirP(this IRibEndNode endNode, double airP) => SetValue(endNode, AirPField, airP);

        /// <summary>
        /// Давление в узле, рассчитанное по модели, 0 если не рассчитано
        /// </summary>
        public static double CalculatedAirP(this IRibEndNode endNode) => Value(endNode, CalculatedAirPField) ?? 0;

        public static void SetCalculatedAirP(this IRibEndNode endNode, double airP) =>
            SetValue(endNode, CalculatedAirPField, airP);

        /// <summary>
        /// Давление по последнему замеру в узле, null если замеров нет
        /// </summary>
        public static double? MeasuredAirP(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            return IoC.Measurements.LastMeasurement(endNode.Id, AirPressureQuantity.IdValue)?.MeasuredValue();
        }

        /// <summary>
        /// Температура воздуха в узле по текущей тепловой модели: смесь приходящих струй,
        /// взвешенная по расходу; без режима просмотра модели - заданная температура.
        /// </summary>
        public static double TgdAirT(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            var model = HeatModelResults.CurrentHeatModel;
            var currentTime = HeatModelResults.CurrentTime;
            if (!IoC.Scene.HasDisplayModeEnabled(RibEndNodeHeatProperties.HeatModelViewModeId) || model == null || !currentTime.HasValue)
                return endNode.AirT();

            var generalT = 0.0;
            var generalQ = 0.0;
            foreach (var rib in endNode.AdjacentRibs.Where(r => model.Data.ContainsKey(r.Id)))
            {
                var tgdRibData = model.Data[rib.Id].ForTime(currentTime.Value);
                if (tgdRibData == null || tgdRibData.Temperature.Count == 0)
                    continue;
                if (tgdRibData.Q >= 0 && rib.ToNode == endNode)
                {
                    generalQ += tgdRibData.Q;
                    generalT += tgdRibData.Temperature.Last() * tgdRibData.Q;
                }
                else if (tgdRibData.Q < 0 && rib.FromNode == endNode)
                {
                    generalQ += Math.Abs(tgdRibData.Q);
                    generalT += tgdRibData.Temperature.First() * Math.Abs(tgdRibData.Q);
                }
            }
            if (generalQ > 0)
                return generalT / generalQ;
            return endNode.HasAtmosphere ? model.InputAirT : endNode.AirT();
        }

        /// <summary>
        /// Расчетная температура воздуха в узле по устойчивости проветривания, 0 если не задана
        /// </summary>
        public static double GetAirflowStabilityCalculatedTemperature(this IRibEndNode endNode) =>
            Value(endNode, AirflowStabilityCalculatedTemperatureField) ?? 0;

        public static void SetAirflowStabilityCalculatedTemperature(this IRibEndNode endNode, double temperature) =>
            SetValue(endNode, AirflowStabilityCalculatedTemperatureField, temperature);

        /// <summary>
        /// Баланс расходов депрессионной съёмки в узле: приходящие минус уходящие (расход ветви
        /// положителен по её направлению)
        /// </summary>
        public static double CalculateQBalance(this IRibEndNode endNode)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            return endNode.AdjacentRibs.Sum(r => (r.ToNode == endNode ? r.VentSurveyQ() : 0) - (r.FromNode == endNode ? r.VentSurveyQ() : 0));
        }

        private static double? Value(IRibEndNode endNode, string field)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            var value = endNode.CustomFields[field];
            return string.IsNullOrEmpty(value) ? (double?)null : double.Parse(value, CultureInfo.InvariantCulture);
        }

        private static void SetValue(IRibEndNode endNode, string field, double value)
        {
            if (endNode == null) throw new ArgumentNullException(nameof(endNode));
            endNode.CustomFields[field] = value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
