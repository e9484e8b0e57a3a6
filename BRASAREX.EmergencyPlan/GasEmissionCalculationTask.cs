/*
 * Spreads gas from emission sources through the airflow network and writes the resulting methane,
 * carbon monoxide and hydrogen concentrations, in percent, onto the scene's ribs. Run saves and
 * zeroes the current values on the UI thread, calculates on the calculation thread, then writes
 * the results back on the UI thread. Each source is handled on its own: its rib is seeded with the
 * source's concentration, and flow-weighted mixing at downstream nodes carries the gas on until
 * the values settle or the air reaches an atmosphere node. The per-source results are then summed
 * for each rib.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class GasEmissionCalculationTask : TaskBase
    {
        /// <summary>
        /// Ribs whose absolute flow is below this count as carrying no air: a source on such a rib
        /// is skipped, propagation stops there, and these ribs are left out of node mixing.
        /// </summary>
        private const double MinQ = 0.1;
        /// <summary>
        /// Propagation into a rib stops once none of its three values would change by this much,
        /// which ends loops where air comes back to a rib already reached.
        /// </summary>
        private const double Epsilon = 1e-06;
        private const int DigitsAfterComma = 6;

        /// <summary>
        /// Values before the run, keyed by rib id as (methane, carbon monoxide, hydrogen), kept so
        /// RestoreConcentrations can put them back.
        /// </summary>
        private readonly Dictionary<Guid, (double, double, double)> _previousGasConcentrations =
            new Dictionary<Guid, (double, double, double)>();

        /// <summary>
        /// Result for the source being processed. It is cleared for each source, and any rib not
        /// yet reached reads as 0.
        /// </summary>
        private readonly Dictionary<Guid, (double, double, double)> _ribConcentrations =
            new Dictionary<Guid, (double, double, double)>();

        /// <summary>
        /// Sum over all sources in the current run; this is what UpdateConcentrations writes to the
        /// scene.
        /// </summary>
        private readonly Dictionary<Guid, (double, double, double)> _ribAllConcentrations =
            new Dictionary<Guid, (double, double, double)>();

        /// <summary>
        /// Set by CalculateLocation for the source in progress and read by the later steps. The
        /// three doubles below are that source's own concentrations on this rib.
        /// </summary>
        private IRib _gasEmissionRib;
        private double _methaneConcentration;
        private double _carbonMonoxideConcentration;
        private double _hydrogenConcentration;

        private bool IsDebugMode => false;

        public int GasEmissionsCount { get; private set; }
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The callback flag reports the outcome: false means an exception stopped the calculation,
        /// with its message in ErrorMessage. Scene values are zeroed before the calculation and
        /// rewritten after it.
        /// </summary>
        public void Run(Action<bool> afterAction = null)
        {
            List<IRibItem> gasEmissionLocations = new List<IRibItem>();
            DoActionOnUiThread(() =>
            {
                IoC.Scene.ClearSelection();
                SaveConcentrations();
                // If VisibleRibItems returns null, the chain stays null, and CalculateGasEmissions
                // treats null like an empty list and reports success.
                gasEmissionLocations = IoC.Scene.VisibleRibItems()?.Where(r => r.Template is GasEmission).ToList();
            });
            // The calculation reads the captured variable, so it works on whatever the UI step
            // assigned to it.
            DoActionOnCalculationThread(() =>
            {
                var success = CalculateGasEmissions(gasEmissionLocations);
                DoActionOnUiThread(() =>
                {
                    UpdateConcentrations();
                    afterAction?.Invoke(success);
                });
            });
        }

        private bool CalculateGasEmissions(List<IRibItem> gasEmissionLocations)
        {
            var result = true;
            try
            {
                // Cleared before the empty check, so a run with no sources writes 0 to every rib.
                _ribAllConcentrations.Clear();
                if (gasEmissionLocations == null || gasEmissionLocations.Count <= 0)
                {
                    return true;
                }

                if (IsDebugMode)
                {
                    CommonUtils.AddLogInFile(new List<string> { "Начало расчета газораспределения" }, false);
                }

                _ribAllConcentrations.Clear();
                GasEmissionsCount = 0;
                // The count includes sources that are later skipped for low flow or zero
                // concentration. If one source throws, the loop stops, and later sources are
                // neither counted nor calculated.
                foreach (var gasEmission in gasEmissionLocations)
                {
                    GasEmissionsCount++;
                    CalculateLocation(gasEmission);
                }
            }
            catch (Exception ex)
            {
                // Totals from sources before the failing one stay in _ribAllConcentrations, and
                // UpdateConcentrations still writes them.
                result = false;
                ErrorMessage = ex.Message;
            }
            return result;
        }

        private void CalculateLocation(IRibItem gasEmission)
        {
            if (gasEmission == null)
            {
                throw new ArgumentNullException(nameof(gasEmission));
            }

            _gasEmissionRib = gasEmission.Rib;
            if (_gasEmissionRib == null)
            {
                throw new ArgumentNullException(nameof(_gasEmissionRib));
            }

            _ribConcentrations.Clear();
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    "-----------------------------------------------------------------",
                    "-----------------------------------------------------------------",
                    "Начало обработки источника на выработке " + _gasEmissionRib.Number
                }, true);
            }

            // False when the source rib has too little flow or all three gases are zero or below.
            // The source then adds nothing to the totals.
            if (!CalculateLocationConcentrations(gasEmission))
            {
                return;
            }

            // The source rib is seeded first, so air that loops back to it adds the node mixture
            // on top of the source's own output.
            SetRibConcentrations(_gasEmissionRib.Id, _methaneConcentration, _carbonMonoxideConcentration, _hydrogenConcentration);
            CalculateRibConcentrations(_gasEmissionRib);
            AddConcentrations();
        }

        private bool CalculateLocationConcentrations(IRibItem gasEmission)
        {
            if (gasEmission == null)
            {
                throw new ArgumentNullException(nameof(gasEmission));
            }

            if (Math.Abs(_gasEmissionRib.Q).CompareTo(MinQ) < 0)
            {
                return false;
            }

            _methaneConcentration = RibItemProperties.CalculateGasConcentration(gasEmission, GasEmissionTypes.Methane, false);
            _carbonMonoxideConcentration = RibItemProperties.CalculateGasConcentration(gasEmission, GasEmissionTypes.CarbonMonoxide, false);
            _hydrogenConcentration = RibItemProperties.CalculateGasConcentration(gasEmission, GasEmissionTypes.Hydrogen, false);
            return _methaneConcentration.CompareTo(0.0) > 0 ||
                   _carbonMonoxideConcentration.CompareTo(0.0) > 0 ||
                   _hydrogenConcentration.CompareTo(0.0) > 0;
        }

        /// <summary>
        /// Depth-first worklist. For each popped rib, the mixture at its downstream node is
        /// computed, and every rib leaving that node receives it. A rib is pushed again only when
        /// one of its values changes by at least Epsilon, so the walk ends when the network settles
        /// or the air reaches atmosphere.
        /// </summary>
        private void CalculateRibConcentrations(IRib initialRib)
        {
            if (initialRib == null)
            {
                throw new ArgumentNullException(nameof(initialRib));
            }

            var ribs = new Stack<IRib>();
            ribs.Push(initialRib);
            while (ribs.Count > 0)
            {
                var rib = ribs.Pop();
                var (isEndNodeHasAtmosphere, endNodeMethaneConcentration, endNodeCarbonMonoxideC, endNodeHydrogenC, nextRibs) = CalculateEndNodeConcentrations(rib);
                // False for ribs below MinQ and for atmosphere nodes; nothing downstream is
                // updated from them.
                if (!isEndNodeHasAtmosphere)
                {
                    continue;
                }
                foreach (var nextRib in nextRibs)
                {
                    var initialMethaneC = GetRibConcentration(nextRib.Id, GasEmissionTypes.Methane);
                    var initialCarbonMonoxideC = GetRibConcentration(nextRib.Id, GasEmissionTypes.CarbonMonoxide);
                    var initialHydrogenC = GetRibConcentration(nextRib.Id, GasEmissionTypes.Hydrogen);

                    // The node mixture comes back as a fraction, and multiplying by 100 turns it
                    // into percent, the unit stored per rib. For example, 0.004 becomes 0.4%.
                    var newMethaneC = endNodeMethaneConcentration * 100.0; // Концентрация на вершине в предыдущей
                    var newCarbonMonoxideC = endNodeCarbonMonoxideC * 100.0; // Концентрация на вершине в предыдущей
                    var newHydrogenC = endNodeHydrogenC * 100.0; // Концентрация на вершине в предыдущей
                    // Air that has returned into the source rib carries the node mixture plus the
                    // source's output again; other ribs take the node value alone.
                    if (nextRib.Id == _gasEmissionRib.Id)
                    {
                        newMethaneC += _methaneConcentration; // Данная выработка - выработка с источником
                        newCarbonMonoxideC += _carbonMonoxideConcentration; // Данная выработка - выработка с источником
                        newHydrogenC += _hydrogenConcentration; // Данная выработка - выработка с источником
                        if (IsDebugMode)
                        {
                            CommonUtils.AddLogInFile(new List<string>
                            {
                                "Вернулись в выработку " + nextRib.Number + " с источником, " +
                                $"новая концентрация метана: {newMethaneC}% " + "(сумма концентрации на источнике и новой из узла)"
                            }, true);
                        }
                    }
                    // A change smaller than Epsilon for all three gases counts as settled, and
                    // nothing past this rib is recalculated from this branch.
                    if (Math.Abs(initialMethaneC - newMethaneC).CompareTo(Epsilon) < 0 &&
                        Math.Abs(initialCarbonMonoxideC - newCarbonMonoxideC).CompareTo(Epsilon) < 0 &&
                        Math.Abs(initialHydrogenC - newHydrogenC).CompareTo(Epsilon) < 0)
                    {
                        if (IsDebugMode)
                        {
                            CommonUtils.AddLogInFile(new List<string>
                            {
                                $"Значение концентрации для выработки {nextRib.Number} не изменилось, расчет окончен",
                                "*******************************************"
                            }, true);
                        }
                        continue;
                    }
                    // Значение концентрации во вершине изменилось, поэтому обновляем значение и заново считаем остальные выработки
                    SetRibConcentrations(nextRib.Id, newMethaneC, newCarbonMonoxideC, newHydrogenC);
                    ribs.Push(nextRib);
                }
            }
        }

        /// <summary>
        /// Returns whether to go on, the flow-weighted fraction of each gas at the node where
        /// currentRib's flow ends, and the ribs carrying air out of that node.
        /// </summary>
        private (bool, double, double, double, IList<IRib>) CalculateEndNodeConcentrations(IRib currentRib)
        {
            var rashCurrent = currentRib.Q;
            if (Math.Abs(rashCurrent).CompareTo(MinQ) < 0)
            {
                return (false, 0.0, 0.0, 0.0, new List<IRib>());
            }
            // The node the flow in currentRib runs into: ToNode for Q >= 0, FromNode for Q < 0.
            var fromNode = rashCurrent.CompareTo(0.0) >= 0 ? currentRib.ToNode : currentRib.FromNode;
            var log = new List<string>();
            if (IsDebugMode)
            {
                log.Add("=====================================================");
                log.Add("Номер предыдущей выработки: " + currentRib.Number);
                log.Add("Вершина номер: " + fromNode.Number);
                log.Add("Все предыдущие выработки:");
            }
            var inputRibs = new List<IRib>();
            double endNodeMethaneC = 0;
            double endNodeCarbonMonoxideC = 0;
            double endNodeHydrogenC = 0;
            double summaryQ = 0;
            foreach (var rib in fromNode.AdjacentRibs)
            {
                // Все выработки, которые могут прийти к нам
                var rashRib = Math.Abs(rib.Q);
                if (rashRib.CompareTo(MinQ) < 0)
                {
                    continue;
                }
                // Если выработка не входит в QFromNode, то пропускаем
                if (fromNode.Id != rib.FromNode.Id || rib.Q.CompareTo(0.0) > 0)
                {
                    if (fromNode.Id != rib.ToNode.Id || rib.Q.CompareTo(0.0) < 0)
                    {
                        inputRibs.Add(rib);
                        continue;
                    }
                }
                var ribMethane = GetRibConcentration(rib.Id, GasEmissionTypes.Methane);
                var ribCarbonMonoxide = GetRibConcentration(rib.Id, GasEmissionTypes.CarbonMonoxide);
                var ribHydrogen = GetRibConcentration(rib.Id, GasEmissionTypes.Hydrogen);
                if (IsDebugMode)
                {
                    log.Add("      Номер выработки: " + rib.Number);
                    log.Add($"      Расход выработки: {rashRib}");
                    log.Add($"      Концентрация метана в выработке: {Math.Round(ribMethane, DigitsAfterComma)}%\n");
                }
                // Percent becomes a fraction weighted by absolute flow. Example: inflows of 2 at
                // 1% methane and 3 at 0% give 0.02 here and summaryQ 5, so the node fraction is
                // 0.004.
                endNodeMethaneC += (ribMethane / 100.0) * rashRib;
                endNodeCarbonMonoxideC += (ribCarbonMonoxide / 100.0) * rashRib;
                endNodeHydrogenC += (ribHydrogen / 100.0) * rashRib;
                summaryQ += rashRib;
            }
            // Checked after the loop, so the outflow list is still built, but the false flag makes
            // the caller stop here.
            if (fromNode.HasAtmosphere)
            {
                return (false, 0.0, 0.0, 0.0, inputRibs); // На конце расчета, т. к. приходит с поверхности (0% метана)
            }
            double maC = 0.0;
            double macO = 0.0;
            double maH = 0.0;
            if (summaryQ.CompareTo(0.0) > 0)
            {
                maC = endNodeMethaneC / summaryQ;
                macO = endNodeCarbonMonoxideC / summaryQ;
                maH = endNodeHydrogenC / summaryQ;
            }
            if (IsDebugMode)
            {
                var inputRibsMethane = inputRibs.Select(r =>
                    $"{r.Number}: " + Math.Round(GetRibConcentration(r.Id, GasEmissionTypes.Methane), DigitsAfterComma) + "%");
                log.Add($"Концентрация метана в узле: {Math.Round(maC * 100.0, DigitsAfterComma)}%");
                log.Add("Номера выработок, в которые пишем концентрацию метана и предыдущая концентрация в них:\n        " +
                    string.Join("\n        ", inputRibsMethane));
                CommonUtils.AddLogInFile(log, true);
            }
            return (true, maC, macO, maH, inputRibs);
        }

        /// <summary>
        /// Values are saved and then zeroed. Add throws if two ribs share an id.
        /// </summary>
        private void SaveConcentrations()
        {
            _previousGasConcentrations.Clear();
            foreach (var rib in IoC.Scene.Ribs())
            {
                var methaneC = BRASAREX.AirflowProperties.RibProperties.MethaneConcentration(rib);
                var cMonoxideC = BRASAREX.AirflowProperties.RibProperties.CarbonMonoxideConcentration(rib);
                var hydrogenC = BRASAREX.AirflowProperties.RibProperties.HydrogenConcentration(rib);
                _previousGasConcentrations.Add(rib.Id, (methaneC, cMonoxideC, hydrogenC));
                BRASAREX.AirflowProperties.RibProperties.SetMethaneConcentration(rib, 0.0);
                BRASAREX.AirflowProperties.RibProperties.SetCarbonMonoxideConcentration(rib, 0.0);
                BRASAREX.AirflowProperties.RibProperties.SetHydrogenConcentration(rib, 0.0);
            }
        }

        /// <summary>
        /// Ribs with no saved entry get 0 for every gas.
        /// </summary>
        public void RestoreConcentrations()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                double tempM = 0.0, tempCO = 0.0, tempH = 0.0;
                if (_previousGasConcentrations.ContainsKey(rib.Id))
                {
                    tempM = _previousGasConcentrations[rib.Id].Item1;
                    tempCO = _previousGasConcentrations[rib.Id].Item2;
                    tempH = _previousGasConcentrations[rib.Id].Item3;
                }
                BRASAREX.AirflowProperties.RibProperties.SetMethaneConcentration(rib, tempM);
                BRASAREX.AirflowProperties.RibProperties.SetCarbonMonoxideConcentration(rib, tempCO);
                BRASAREX.AirflowProperties.RibProperties.SetHydrogenConcentration(rib, tempH);
            }
        }

        // Если получили type = GasEmissionTypes.All, то вернет 0.0
        private double GetRibConcentration(Guid ribId, GasEmissionTypes type)
        {
            // A rib the current source has not reached counts as clean air, so inflows from
            // untouched ribs dilute the node mixture.
            if (!_ribConcentrations.ContainsKey(ribId))
            {
                return 0.0;
            }

            return type switch
            {
                GasEmissionTypes.Methane => _ribConcentrations[ribId].Item1,
                GasEmissionTypes.CarbonMonoxide => _ribConcentrations[ribId].Item2,
                GasEmissionTypes.Hydrogen => _ribConcentrations[ribId].Item3,
                _ => 0.0
            };
        }

        private void SetRibConcentrations(Guid ribId, double methaneC, double carbonMonoxideC, double hydrogenC)
        {
            if (_ribConcentrations.ContainsKey(ribId))
            {
                _ribConcentrations[ribId] = (methaneC, carbonMonoxideC, hydrogenC);
            }
            else
            {
                _ribConcentrations.Add(ribId, (methaneC, carbonMonoxideC, hydrogenC));
            }
        }

        /// <summary>
        /// Called once per source after propagation, so the totals are plain sums over sources.
        /// Example: 0.3% methane from one source and 0.5% from another give 0.8% on the rib.
        /// </summary>
        private void AddConcentrations()
        {
            foreach (var pair in _ribConcentrations)
            {
                var ribId = pair.Key;
                var (methaneC, carbonMonoxideC, hydrogenC) = pair.Value;
                if (!_ribAllConcentrations.ContainsKey(ribId))
                {
                    _ribAllConcentrations.Add(ribId, (methaneC, carbonMonoxideC, hydrogenC));
                }
                else
                {
                    var (oldMethaneConcentration, oldCarbonMonoxideConcentration, oldHydrogenConcentration) = _ribAllConcentrations[ribId];
                    _ribAllConcentrations[ribId] = (
                        oldMethaneConcentration + methaneC,
                        oldCarbonMonoxideConcentration + carbonMonoxideC,
                        oldHydrogenConcentration + hydrogenC);
                }
            }
        }

        /// <summary>
        /// Ribs no source reached are set to 0, not left with their earlier value.
        /// </summary>
        private void UpdateConcentrations()
        {
            foreach (var rib in IoC.Scene.Ribs())
            {
                if (!_ribAllConcentrations.ContainsKey(rib.Id))
                {
                    BRASAREX.AirflowProperties.RibProperties.SetMethaneConcentration(rib, 0.0);
                    BRASAREX.AirflowProperties.RibProperties.SetCarbonMonoxideConcentration(rib, 0.0);
                    BRASAREX.AirflowProperties.RibProperties.SetHydrogenConcentration(rib, 0.0);
                    continue;
                }
                var methaneConcentration = FormattedGasConcentration(_ribAllConcentrations[rib.Id].Item1);
                var carbonMonoxideConcentration = FormattedGasConcentration(_ribAllConcentrations[rib.Id].Item2);
                var hydrogenConcentration = FormattedGasConcentration(_ribAllConcentrations[rib.Id].Item3);
                BRASAREX.AirflowProperties.RibProperties.SetMethaneConcentration(rib, methaneConcentration);
                BRASAREX.AirflowProperties.RibProperties.SetCarbonMonoxideConcentration(rib, carbonMonoxideConcentration);
                BRASAREX.AirflowProperties.RibProperties.SetHydrogenConcentration(rib, hydrogenConcentration);
            }
        }

        /// <summary>
        /// Rounds to six decimals, then clamps to the range 0 to 100 percent, since summed totals
        /// can go past 100. Examples: 123.4 becomes 100, -0.2 becomes 0, and 0.12345678 becomes
        /// 0.123457.
        /// </summary>
        private static double FormattedGasConcentration(double concentration) =>
            Math.Max(0.0, Math.Min(Math.Round(concentration, DigitsAfterComma), 100.0));
    }
}
