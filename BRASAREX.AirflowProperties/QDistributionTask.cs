/*
 * Distributes air quantities over an airway net built from the scene, using station measurements
 * as known quantities, and saves the results to the scene ribs. Run builds the net and requires it
 * to be connected. It takes the known quantities from the caller or reads them from the scene's
 * stations, then computes on the calculation thread with QDistributionMethod. Saving and the
 * optional callback follow on the UI thread, and each failure before the calculation reports false
 * to the callback.
 */
namespace BRASAREX.AirflowProperties
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Представляет алгоритм распределения расходов.
    /// </summary>
    public class QDistributionTask : TaskBase
    {
        /// <summary>
        /// Item code passed to IoC.Scene.RibItems to select the rib items read as measuring
        /// stations.
        /// </summary>
        public const int StationItemCode = 20;
        /// <summary>
        /// Configured once from QDistributionProperties.Default when the task is created.
        /// </summary>
        readonly QDistributionMethod _method = new QDistributionMethod
            {
                MaxError = QDistributionProperties.Default.MaxError,
                IterationCount = QDistributionProperties.Default.IterationCount,
                QCorrectionMaxError = QDistributionProperties.Default.QCorrectionMaxError,
                QCorrectionMaxIterationCount = QDistributionProperties.Default.QCorrectionMaxIterationCount
            };

        string _errorMessage;

        public double ResultError => _method.ResultError;

        public string ErrorMessage
        {
            // A message set by this task, such as for a duplicate station, takes precedence;
            // otherwise the method's message is returned.
            get => string.IsNullOrEmpty(_errorMessage) ? _method.ErrorMessage : _errorMessage;
            private set => _errorMessage = value;
        }

        public double ActualIterationCount => _method.ActualIterationCount;

        /// <summary>
        /// Only resistances are set here, clamped to the range from MinResistance to MaxResistance;
        /// ribs missing from the scene keep what AirflowCalculationTask.BuildNet gave them.
        /// </summary>
        private static Net<AiredRib, AiredNode> BuildNet()
        {
            var net = AirflowCalculationTask.BuildNet<AiredRib, AiredNode>(QDistributionProperties.Default.UseVisibleRibsOnly, null);

            foreach (var airedRib in net.Ribs)
            {
                var rib = IoC.Scene.Rib(airedRib.Id);
                if (rib == null)
                    continue;

                var res = 0.0;

                if (RibProperties.RType(rib) != AirRCalculationTypes.UserDefined)
                {
                    res = RibProperties.CalculateRDefinedByDesign(rib);
                }
                else
                {
                    res = RibProperties.UserDefinedR(rib);
                }

                // К сопротивлению рассчитанному по таблице + Перемычки +\- Калорифер.
                res += RibProperties.CalculateBulkheadR(rib);
                res += RibProperties.CalculateHeaterR(rib);

                airedRib.FixedResistance = Math.Min(Math.Max(res, MinResistance), MaxResistance);
            }

            return net;
        }

        /// <summary>
        /// Lazy query: stations are filtered by visibility only when UseVisibleRibsOnly is set, and
        /// each must also pass StationIsUsedInCalculation.
        /// </summary>
        IEnumerable<IRibItem> TargetStations()
        {
            var stations = IoC.Scene.RibItems(StationItemCode);

            if (QDistributionProperties.Default.UseVisibleRibsOnly)
                stations = stations.Where(r => r.IsVisible);

            return stations.Where(s => StationProperties.StationIsUsedInCalculation(s));
        }

        /// <summary>
        /// Keyed by the station's rib id. Stations with no computed Q or no rib are skipped. A
        /// second station with a Q on the same rib sets ErrorMessage and returns null, since the
        /// result holds one quantity per rib.
        /// </summary>
        Dictionary<Guid, StationQInfo> KnownQsFromSchema()
        {
            var result = new Dictionary<Guid, StationQInfo>();

            foreach (var station in TargetStations())
            {
                var measuredQ = StationProperties.CalculateStationQ(station);
                if (measuredQ.HasValue && station.Rib != null)
                {
                    if (!result.ContainsKey(station.Rib.Id))
                    {
                        result.Add(station.Rib.Id, new StationQInfo { Q = measuredQ.Value, QIsPrecise = StationProperties.StationQIsPrecise(station) });
                    }
                    else
                    {
                        ErrorMessage = IoC.LanguageIsEnglish
                            ? "One of the airways contains more than one measuring station."
                            : "На одной из выработок больше одной замерной станции";
                        return null;
                    }
                }
            }

            return result;
        }

        public void Run(Dictionary<Guid, StationQInfo> knownQs = null, Action<bool> afterAction = null)
        {
            var net = BuildNet();

            // A disconnected net invokes the callback with false and stops the run; in silent mode
            // no message is shown.
            if (!net.IsFullyConnected())
            {
                if (!SilentModeIsOn)
                {
                    var message = IoC.LanguageIsEnglish
                        ? "The current airway net is not fully connected, which prevents the algorithm of airflow distribution from starting."
                        : "Построенная сеть выработок получилась несвязной, что не позволяет запустить алгоритм распределения расходов.";

                    IoC.MessageBox.ShowMessage(message);
                    afterAction?.Invoke(false);
                    return;
                }

                afterAction?.Invoke(false);
                return;
            }

            // A dictionary from the caller is used as it is, instead of the stations read from the
            // scene.
            if (knownQs == null)
            {
                knownQs = KnownQsFromSchema();
                if (knownQs == null)
                {
                    afterAction?.Invoke(false);
                    return;
                }
            }

            DoActionOnCalculationThread(() =>
                {
                    var success = _method.Calculate(net, knownQs);

                    // Results are saved, as SaveResultsAfterCalculation asks, whether or not a
                    // callback is given; the callback, if any, runs afterwards inside the UI-thread action.
                    DoActionOnUiThread(() =>
                    {
                        if (success && SaveResultsAfterCalculation) SaveResultsOnSceneRibs();
                        afterAction?.Invoke(success);
                    });
                });
        }

        /// <summary>
        /// Only scene ribs with an AiredRib are written. Besides the current Q, the deviation,
        /// guaranteed Q and recirculation flag are reset, and with SaveAsMeasuredQs the Q is also
        /// stored as the surveyed value.
        /// </summary>
        void SaveResultsOnSceneRibs()
        {
            var doSaveAsMeasuredQs = QDistributionProperties.Default.SaveAsMeasuredQs;

            IoC.Scene.Ribs().ToList().ForEach(rib =>
                {
                    var airedRib = RibProperties.AiredRib(rib);

                    if (airedRib != null)
                    {
                        if (doSaveAsMeasuredQs)
                            RibProperties.SetVentSurveyQ(rib, airedRib.Q);

                        rib.Q = airedRib.Q;
                        RibProperties.SetQDeviation(rib, 0);
                        RibProperties.SetGuaranteedQ(rib, 0);
                        RibProperties.SetHasRecirculation(rib, false);
                    }
                });
        }
    }
}
