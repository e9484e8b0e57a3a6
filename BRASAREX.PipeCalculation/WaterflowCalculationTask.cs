/*
 * Computes steady water flow through the scene's pipe network, then searches for water-reducer
 * resistances that bring each reducer's outlet pressure to its target. Run snapshots and resets
 * flows, node pressures and reducer state. On a calculation thread it rebuilds a Net from the
 * scene ribs, solves each connected subnet with the configured method, writes flows back and
 * checks node balance, retrying up to a fixed limit. Scene reads and writes are wrapped in
 * UI-thread actions, while solving stays on the calculation thread. Reducers are then stepped one
 * search pass at a time, with a full recalculation after each step, until every outlet pressure is
 * within a tolerance of its target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using Math = System.Math;
using RibProperties = BRASAREX.PipeProperties.RibProperties;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Keeps state between calls within a run: the snapshot used by the Restore methods, the
    /// per-reducer step memory and the id list used by the balance check. SetCalculationSettings
    /// must run first in each run, as Run does, because it resets the pass counter and the reducer
    /// tolerance.
    /// </summary>
    internal class WaterflowCalculationTask : TaskBase
    {
        /// <summary>
        /// Shifts a reducer's relative position off a section boundary in
        /// CalculateReducerOutputPressure; SetWaterWeightPressure also reuses it as the length
        /// below which a rib gets no height pressure.
        /// </summary>
        private const double ReducerOffset = 1e-5;
        /// <summary>
        /// Fixed id of the single virtual node that BuildNet links every tank and turned-on
        /// consumer node to, so the solver sees all open ends joined through one common node.
        /// </summary>
        public static readonly Guid AtmosphereNodeId = new Guid("807f999c-b84d-4296-94f8-d4d7f8220f18");
        public static readonly double MaxPipeResistance = 1e9;
        /// <summary>
        /// Caps the rebuild-and-recheck loop in RunIteration; because the loop test is it &lt;=
        /// limit, up to 10001 balance-checked passes run before the final pass.
        /// </summary>
        private readonly int _maxRebuildNetForCheckNodeWaterBalance = 10000;
        /// <summary>
        /// Filled with node ids through HighlightErrorNode during balance checks;
        /// TurnOnHighlightNode later switches back on every node whose id appears here.
        /// </summary>
        private readonly List<Guid> _turnedOffValves = new List<Guid>();
        /// <summary>
        /// Snapshot of rib flows and node pressures taken by SaveRibsAndRibNodes at the start of
        /// Run, read back only by RestoreRibsAndRibNodes.
        /// </summary>
        private readonly Dictionary<Guid, double> _previousRibsQs = new Dictionary<Guid, double>();
        private readonly Dictionary<Guid, double?> _previousRibNodesPressures = new Dictionary<Guid, double?>();
        /// <summary>
        /// Filled by SaveReducers in the order resistance, input pressure, model output pressure,
        /// and unpacked in that same order by RestoreReducers.
        /// </summary>
        private readonly Dictionary<Guid, (double r, double targetP, double currentP)> _previousWaterReducers =
            new Dictionary<Guid, (double, double, double)>();
        /// <summary>
        /// Reducer convergence tolerance, set in SetCalculationSettings to MaxError times 1000.
        /// </summary>
        private double _waterReducersPressureEpsilon;
        /// <summary>
        /// Last step size and direction of the resistance search for each reducer, kept across
        /// search passes.
        /// </summary>
        private readonly Dictionary<Guid, (double step, int direction)> _reducerSteps =
            new Dictionary<Guid, (double, int)>();

        /// <summary>
        /// One solver shared by all passes; SetCalculationSettings applies its settings, and the
        /// three forwarding properties below report what its last Calculate call left.
        /// </summary>
        private readonly IAirCalculationMethod _method = WaterFlowCalculationProperties.Default.FindCalculationMethod();

        public double ResultError => _method.ResultError;

        public int ActualIterationCount => _method.ActualIterationCount;

        public string ErrorMessage => _method.ErrorMessage;

        public int ActualCalculationCount { get; private set; }

        /// <summary>
        /// Constant false, so every debug-log block in this class is skipped.
        /// </summary>
        private bool IsDebugMode => false;

        /// <summary>
        /// afterAction runs on the UI thread and gets true only if the first pass and the whole
        /// reducer search succeeded; continueAction is passed unchanged to the solver on every
        /// pass.
        /// </summary>
        public void Run(Action<bool> afterAction = null, Func<int?> continueAction = null)
        {
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string> { "Начало расчета течения воды" }, false);
            }

            DoActionOnCalculationThread(() =>
            {
                // Must run before the first pass: it snapshots the scene and resets every reducer
                // to disabled with zero resistance and pressures, so the first pass solves the
                // network with no reducer effect.
                SetCalculationSettings();
                var check = RunIteration(continueAction);
                IList<IRibItem> reducers = null;
                DoActionOnUiThread(() =>
                {
                    // The reducer list is read on the UI thread and sorted by stored order, which
                    // fixes the order in which reducers are stepped and evaluated in each search
                    // pass.
                    var se = IoC.Scene.RibItems().Where(ri => ri.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty));
                    reducers = se.OrderBy(ri => RibItemProperties.WaterReducerOrder(ri)).ToList();
                });
                // Short-circuits: if the first pass failed, no reducer search runs and check stays
                // false.
                check = check && CalculateWaterReducerResistances(reducers, continueAction);

                if (IsDebugMode)
                {
                    CommonUtils.AddLogInFile(new List<string> { "Конец расчета течения воды" });
                }
                DoActionOnUiThread(() =>
                {
                    afterAction?.Invoke(check);
                });
            });
        }


        /// <summary>
        /// One full solve: build the net, retry solve plus balance check with a rebuild after each
        /// failed check, run a last solve that turns nodes back on instead of checking, then
        /// recalculate model pressures. The return value comes only from that last solve, so it is
        /// true whenever the solver succeeded on every subnet, whatever the earlier checks found.
        /// </summary>
        private bool RunIteration(Func<int?> continueAction = null, bool orderReducers = false)
        {
            // Counts passes over a whole run; with no reducers a run makes one pass, with reducers
            // it adds the closed-reducer pass, one per search step and a final one.
            ActualCalculationCount++;

            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    $"Итерация {ActualCalculationCount}. Строим сеть и вычисляем расходы воды."
                });
            }

            var it = 0;
            Net<AiredRib, AiredNode> net = null;

            // The net is built from scene objects inside a UI-thread action and then read on the
            // following lines.
            DoActionOnUiThread(() =>
            {
                net = BuildNet();
            });
            
            var ret = false;
            // Stops at the first pass whose solve and balance check both succeed; balance
            // highlighting is suppressed in these passes.
            while(it <= _maxRebuildNetForCheckNodeWaterBalance && !ret)
            {
                ret = CalculatePipe(net, continueAction, false, true);
                if (!ret)
                {
                    // Rebuilding picks up the scene as the failed check left it, including the
                    // node on/off state that ConnectedToAtmosphere reads.
                    DoActionOnUiThread(() =>
                    {
                        net = null;
                        net = BuildNet();
                    });
                }
                it++;
            }
            // turnOnNodes true makes this pass skip the balance check and switch back on the nodes
            // listed in _turnedOffValves.
            ret = CalculatePipe(net, continueAction, true, false);
            DoActionOnUiThread(() =>
            {
                // orderReducers is handed to ModelPCalculationTask; only the closed-reducer pass
                // sets it.
                AfterRunIteration(orderReducers);
            });

            return ret;
        }

        private void SetCalculationSettings()
        {
            var props = WaterFlowCalculationProperties.Default;
            ActualCalculationCount = 0;
            // Example: MaxError 0.01 gives a reducer tolerance of 10, in the same pressure units
            // as the reducer pressures.
            _waterReducersPressureEpsilon = props.MaxError * 1000;

            _method.MaxIterationCount = props.MaxIterationCount;
            _method.MaxError = props.MaxError;
            _method.ContourFlowMethodFactorStep = props.ContourFlowMethodFactorStep;
            _method.CalculateLocalResistances = false;
            // The flow method gets the liquid's density in its air density slot and no local
            // resistances; pipe losses come only through the fixed and extra resistances that
            // BuildNet sets.
            _method.AirDensity = PipeOptions.Default.LiquidDensity;

            DoActionOnUiThread(() =>
            {
                // The snapshot is taken before any scene value is changed, so the Restore methods
                // return the scene to its state before Run.
                SaveRibsAndRibNodes();
                SaveReducers();
            });
        }

        private void AfterRunIteration(bool orderReducers = false)
        {
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    "Пересчитываем модельные давления."
                });
            }

            // Called from RunIteration's UI-thread action after the last solve has written flows
            // to the scene.
            var mpCalcTask = new ModelPCalculationTask
            {
                OrderReducers = orderReducers
            };
            mpCalcTask.Run();
        }

        /// <summary>
        /// Returns true at once for a null or empty list. Otherwise it runs a pass with closed
        /// reducers cut out, then alternates: step every unfinished reducer's resistance, solve the
        /// network, read each reducer's output pressure and mark it done or reopen it. The loop
        /// ends when every reducer is done or a pass fails, and a final pass solves with the
        /// resistances found.
        /// </summary>
        private bool CalculateWaterReducerResistances(IList<IRibItem> reducers, Func<int?> continueAction = null)
        {

            if (reducers == null || reducers.Count <= 0) return true;

            var check = CalculateWithClosedReducers(reducers, continueAction);
            // Clears step memory so each reducer's first step in this search is its full maximum
            // resistance.
            _reducerSteps.Clear();
            var reducerResults = new Dictionary<Guid, ValueTuple<double, double, double>>();
            // Closed reducers are done at once and get no entry in reducerResults, so they are
            // never stepped or reopened; open ones start at R 0 with their starting pressures and
            // may already be marked done by GetReducerInitialPressures.
            foreach (var reducer in reducers)
            {
                if (!reducer.WaterReducerIsOpen())
                {
                    reducer.SetWaterReducerIsCompleted(true);
                }
                else
                {
                    var (targetP, currentP) = GetReducerInitialPressures(reducer);
                    reducerResults.Add(reducer.Id, (0d, targetP, currentP));
                }
            }

            // A reducer reopened in the evaluation loop below keeps this loop going.
            while (reducers.Any(r => !r.WaterReducerIsCompleted()))
            {
                foreach (var reducer in reducers)
                {
                    if (!reducer.WaterReducerIsCompleted() && reducerResults.ContainsKey(reducer.Id))
                    {
                        var (r, targetP, currentP) = reducerResults[reducer.Id];
                        // The new R is stored on the reducer, where the next BuildNet reads it for
                        // enabled reducers.
                        r = CalculateNextReducerResistance(reducer, r, targetP, currentP);
                        reducerResults[reducer.Id] = (r, targetP, currentP);
                    }
                }
                // Once check becomes false, the search stops, since the network is no longer
                // recomputed.
                check = check && RunIteration(continueAction);
                if (!check)
                {
                    break;
                }
                foreach (var reducer in reducers)
                {
                    if (reducerResults.ContainsKey(reducer.Id))
                    {
                        var (r, targetP, currentP) = reducerResults[reducer.Id];

                        // Recomputed for every open reducer, done or not, so a finished reducer
                        // can be reopened if later steps of other reducers push its output up.
                        currentP = CalculateReducerOutputPressure(reducer);
                        reducer.SetWaterReducerModelOutputPressure(currentP);
                        if (IsDebugMode)
                        {
                            CommonUtils.AddLogInFile(new List<string>
                            {
                                $"РЕДУКТОР_{reducer.WaterReducerOrder()}",
                                $"Pвх: {reducer.WaterReducerInputPressure() / 1e6} МПа",
                                $"Pвых: {currentP / 1e6} МПа",
                                $"Q: {reducer.Rib.WaterFlow() * 3600} м3/ч",
                                $"R: {r / 1e6} (МН∙с^2)/м^8"
                            });
                        }

                        reducerResults[reducer.Id] = (r, targetP, currentP);

                        // A done reducer is reopened only when its output exceeds the target by
                        // more than the tolerance; falling below the target does not reopen it.
                        if (reducer.WaterReducerIsCompleted())
                        {
                            UncompleteReducerIfNeed(reducer, targetP, currentP);
                        }
                        else
                        {
                            // ReducerIsCompleted is evaluated first and marks the reducer done as
                            // a side effect, so it runs whatever IsDebugMode is.
                            if (!ReducerIsCompleted(reducer, r, targetP, currentP) && IsDebugMode)
                            {
                                CommonUtils.AddLogInFile(new List<string>
                                {
                                    $"РЕДУКТОР_{reducer.WaterReducerOrder()} на выработке {reducer.Rib.Number}:",
                                    $"      Вычисленное выходное давление на редукторе: {(currentP / 1e6)} МПа"
                                });
                            }
                        }
                    }

                }
            }
            // Final solve with the found resistances in place, so the scene ends with matching
            // flows and pressures; skipped if check is already false.
            check = check && RunIteration(continueAction);

            return check;
        }

        /// <summary>
        /// Enables only the closed reducers; BuildNet drops any rib holding an enabled closed
        /// reducer, so this pass splits the network there. Open reducers keep the disabled state
        /// SaveReducers gave them.
        /// </summary>
        private bool CalculateWithClosedReducers(IEnumerable<IRibItem> reducers, Func<int?> continueAction = null)
        {
            foreach (var reducer in reducers)
            {
                if (!reducer.WaterReducerIsOpen())
                {
                    reducer.SetWaterReducerIsEnabled(true);
                }
            }

            return RunIteration(continueAction, true);
        }

        /// <summary>
        /// Returns the target and the current model output pressure. A search is needed only when
        /// the target is below the input pressure; otherwise the reducer is marked done with
        /// resistance left at zero. Example: input 0.8e6 and target 1e6 is done at once, while
        /// target 0.5e6 is left to the search.
        /// </summary>
        private ValueTuple<double, double> GetReducerInitialPressures(IRibItem reducer)
        {
            var inputP = reducer.WaterReducerInputPressure();
            var targetP = reducer.WaterReducerOutputPressure();
            var modelP = reducer.WaterReducerModelOutputPressure();
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    $"Поиск подходящего сопротивления для РЕДУКТОР_{reducer.WaterReducerOrder()} на выработке {reducer.Rib.Number}",
                    $"      Целевое выходное давление: {targetP / 1e6} МПа",
                    $"      Текущее выходное давление: {modelP / 1e6} МПа"
                });
                CommonUtils.AddLogInFile(new List<string>
                {
                    $"РЕДУКТОР_{reducer.WaterReducerOrder()}",
                    $"Pвх: {reducer.WaterReducerInputPressure() / 1e6} МПа",
                    $"Pвых: {modelP / 1e6} МПа",
                    $"Q: {reducer.Rib.WaterFlow() * 3600} м3/ч",
                    "R: 0 (МН∙с^2)/м^8"
                });
            }

            if (targetP.CompareTo(inputP) < 0)
            {
                return (targetP, modelP);
            }

            reducer.SetWaterReducerIsCompleted(true);
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    "Найденное сопротивление: 0 (МН∙с^2)/м^8",
                    $"Модельное выходное давление на редукторе: {modelP / 1e6} МПа",
                    "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++",
                    "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++",
                    "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++"
                });
            }

            return (targetP, modelP);
        }

        private double CalculateNextReducerResistance(IRibItem reducer, double currentR, double targetP, double currentP)
        {
            var maxResistance = reducer.CalculateWaterReducerMaxResistance();
            // Step search: each pass moves R by the current step, which starts at maxResistance
            // and is halved whenever the direction reverses, down when the output is below target
            // and up otherwise. R is clamped at 0 from below. Example: max 5e6, R 1e7, output
            // above target gives 1.5e7 on the first step.
            var direction = currentP.CompareTo(targetP) < 0 ? -1 : 1;
            var step = maxResistance;
            // No entry exists on a reducer's first step or after UncompleteReducerIfNeed has
            // reopened it.
            if (_reducerSteps.TryGetValue(reducer.Id, out var previous))
            {
                step = previous.direction == direction ? previous.step : previous.step / 2;
            }
            _reducerSteps[reducer.Id] = (step, direction);
            // Repeated downward steps stop at zero resistance, and the step still halves on later
            // reversals.
            var result = Math.Max(currentR + direction * step, 0d);
            reducer.SetWaterReducerResistance(result);
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    $"РЕДУКТОР_{reducer.WaterReducerOrder()} на выработке {reducer.Rib.Number}:",
                    $"      Следующее сопротивление (устанавливаем в редуктор): {result / 1e6} (МН∙с^2)/м^8"
                });
            }

            return result;
        }

        /// <summary>
        /// Called only for reducers already marked done. Example with target 1e6 and tolerance 10:
        /// output 1000015 reopens the reducer, 1000005 does not.
        /// </summary>
        private void UncompleteReducerIfNeed(IRibItem reducer, double targetP, double currentP)
        {
            var log = new List<string>
            {
                $"РЕДУКТОР_{reducer.WaterReducerOrder()} на выработке {reducer.Rib.Number}:",
                $"      Вычисленное выходное давление на редукторе: {(currentP / 1e6)} МПа"
            };
            if (currentP - targetP > _waterReducersPressureEpsilon)
            {
                reducer.SetWaterReducerIsCompleted(false);
                // The reopened search starts again from the full step.
                _reducerSteps.Remove(reducer.Id);

                log.Add("Модельное выходное давление на редукторе превысило целевое, редуктор вновь включен в расчет");
                log.Add($"Модельное выходное давление на редукторе: {currentP / 1e6} МПа");
            }

            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(log);
            }
        }

        /// <summary>
        /// Two-sided test, unlike UncompleteReducerIfNeed: an output within the tolerance above or
        /// below target marks the reducer done and returns true; otherwise nothing changes.
        /// </summary>
        private bool ReducerIsCompleted(IRibItem reducer, double currentR, double targetP, double currentP)
        {
            if (Math.Abs(currentP - targetP) > _waterReducersPressureEpsilon)
            {
                return false;
            }

            reducer.SetWaterReducerIsCompleted(true);
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    $"РЕДУКТОР_{reducer.WaterReducerOrder()} на выработке {reducer.Rib.Number}:",
                    $"      Вычисленное выходное давление на редукторе: {currentP / 1e6} МПа",
                    $"      Найденное сопротивление: {currentR / 1e6} (МН∙с^2)/м^8",
                    "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++",
                    "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++",
                    "+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++"
                });
            }

            return true;
        }

        /// <summary>
        /// Pressure just past the reducer: the upstream end node's pressure minus the pipe pressure
        /// change from that node to the reducer position, with upstream chosen by the sign of the
        /// rib's flow.
        /// </summary>
        private static double CalculateReducerOutputPressure(IRibItem reducer)
        {
            if (reducer == null)
            {
                throw new ArgumentNullException(nameof(reducer));
            }

            var rib = reducer.Rib;
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            // Расчет производится без редуктора. Результат идентичен, поскольку редуктор не влияет на гидростатическое давление.
            var q = rib.WaterFlow();
            var isNegative = q.CompareTo(0d) < 0;

            var relativeOffset = reducer.RelativeOffset();
            // Сдвигаем смещение, чтобы редуктор не попадал на границу секции, чтобы исключить ошибки вычислений
            var offset = isNegative ? 1d - (relativeOffset - ReducerOffset) : relativeOffset + ReducerOffset;
            var gd = rib.CalculateOffsetPipeDeltaP(offset, isNegative);
            // A node with no pressure value is taken as zero.
            var startNodePressure = (isNegative ? rib.ToNode : rib.FromNode).WaterP() ?? 0d;

            // The change is subtracted for flow leaving FromNode and added for flow leaving
            // ToNode; zero flow counts as positive.
            var delta = gd * (isNegative ? 1 : -1);

            var outPressure = startNodePressure + delta;
            return outPressure;
        }

        /// <summary>
        /// Solves fully connected subnets in turn and stops at the first one the method fails on.
        /// Flows go back to the full net by rib id, then into the scene on the UI thread. A failed
        /// solve returns false and saves nothing; otherwise the result is the balance check when
        /// turnOnNodes is false, or true after turning nodes back on.
        /// </summary>
        private bool CalculatePipe(Net<AiredRib, AiredNode> net, Func<int?> continueAction = null,
            bool turnOnNodes = false, bool notHighlightNode = false)
        {
            var result = true;

            var subnets = net.FullyConnectedSubnets().ToList();
            var success = true;
            for (var i = 0; i < subnets.Count; i++)
            {
                var subnet = subnets[i];
                success &= _method.Calculate(subnet, continueAction);
                if (!success)
                {
                    break;
                }

                var ribs = subnet.Ribs.ToList();
                for (var k = 0; k < ribs.Count; k++)
                {
                    var rib = ribs[k];
                    var nrb = net.Rib(rib.Id);
                    if (nrb != null)
                    {
                        nrb.Q = rib.Q;
                    }
                }
            }


            DoActionOnUiThread(() =>
            {
                if (success)
                {
                    SaveResults();
                    if (!turnOnNodes)
                    {
                        var check = CheckNodeWaterBalance(notHighlightNode);
                        if (result)
                        {
                            result = check;
                        }
                    }
                    else
                    {
                        TurnOnHighlightNode();
                    }
                }
                else
                {
                    result = false;
                }
            });
            return result;
        }

        /// <summary>
        /// Tanks always count as open to atmosphere; consumers only while IsTurnedOn, a flag
        /// TurnOnHighlightNode sets back to true.
        /// </summary>
        private static bool ConnectedToAtmosphere(IRibEndNode node)
        {
            var type = node.NodeType(); 
            if (type == NodeTypes.Tank)
            {
                return true;
            }
            if (type == NodeTypes.Consumer && node.IsTurnedOn())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a fresh Net from the scene ribs that have a water pipe. Every scene rib's
        /// AiredRib link is cleared first, so any rib skipped here has none, and SaveResults then
        /// writes zero flow for it.
        /// </summary>
        private Net<AiredRib, AiredNode> BuildNet()
        {
            var net = new Net<AiredRib, AiredNode>();

            var ribs = IoC.Scene.Ribs().ToList();

            foreach (var rib in ribs)
            {
                rib.SetAirRib(null);
                if (!rib.HasWaterPipe())
                {
                    continue;
                }

                //Для связывания с атмосферой создаем искусственные выработки
                //Каждая связавшаяся с атмосферой выработка получает сопротивление атмосферной связи
                if (ConnectedToAtmosphere(rib.FromNode) &&
                    !net.NodesAreConnected(AtmosphereNodeId, rib.FromNode.Id))
                {
                    // Atmosphere links are added before the skip checks below, so a tank or
                    // turned-on consumer is linked even if this rib itself is left out;
                    // NodesAreConnected keeps it to one link per node.
                    AiredRib fakeRib = (AiredRib)net.AddRib(rib.FromNode.Id, AtmosphereNodeId);
                    var atmRes = rib.FromNode.GetFixedResistance();
                    fakeRib.IsAtmosphere = true;
                    fakeRib.FixedResistance = atmRes;
                }

                if (ConnectedToAtmosphere(rib.ToNode) &&
                    !net.NodesAreConnected(AtmosphereNodeId, rib.ToNode.Id))
                {
                    // FromNode links run from the node to the atmosphere, ToNode links from the
                    // atmosphere to the node.
                    AiredRib fakeRib = (AiredRib)net.AddRib(AtmosphereNodeId, rib.ToNode.Id);
                    var atmRes = rib.ToNode.GetFixedResistance();
                    fakeRib.IsAtmosphere = true;
                    fakeRib.FixedResistance = atmRes;
                }

                // Переменные для удобства
                var fromNodeId = rib.FromNode.Id;
                var toNodeId = rib.ToNode.Id;

                // Self-loops and pipes with an area below double.Epsilon add no rib.
                if (fromNodeId == toNodeId)
                {
                    continue;
                }

                if (rib.CalculatePipeArea() < double.Epsilon)
                {
                    continue;
                }

                //Если в выработке есть закрытый кран - никакого расчета в этой выработке не производим
                //Сеть разделяется на две отдельные подсети
                if (rib.Items.Any(item => item.Template.HasPropertyEnabled(RibItemTemplateBase.IsValveProperty) && !item.ValveIsOpen()))
                {
                    continue;
                }

                //Если в выработке есть выключенный редуктор - никакого расчета в этой выработке не производим
                //Сеть разделяется на две отдельные подсети
                if (rib.Items.Any(item => item.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty) && item.WaterReducerIsEnabled() && !item.WaterReducerIsOpen()))
                {
                    continue;
                }

                // The net rib reuses the scene rib's id, which CalculatePipe uses to match subnet
                // ribs back to net ribs.
                var airRib = (AiredRib)net.AddRib(rib.Id, fromNodeId, toNodeId);

                //Задаем вручную фиксированное сопротивление = Р воды 
                //Сопротивление самотечной воды  рассчитывается как Pвозд = q^2*P/2
                //где Р - статический напор для воды, например, при длине трубы 1000 м, она равна  1000 кг/м3 * 9.80665 кг*м/с2 /м3 = 9806.65 Па - определяется из свойств выработки
                //q - расход воды в трубе равный 1
                airRib.FixedResistance = rib.CalculatePipeR() / Conversions.G;
                airRib.FixedResistance += CalculateReducersResistance(rib);
                // Velocity-dependent part: the fixed resistance times (PipeSpecificRFactor(Q /
                // CrossArea) - 1), with velocity 0 when the area is not positive; it reads r.Q, so
                // it follows the solver's current flow.
                airRib.ExtraResistance = r =>
                {
                    var r0 = r.FixedResistance;
                    var qq = r.Q;
                    var s = r.CrossArea;
                    return (RibProperties.PipeSpecificRFactor(s > 0 ? qq / s : 0) - 1) * r0;
                };
                airRib.CrossArea = rib.CalculatePipeArea();
                airRib.Perimeter = rib.CalculatePipePerimeter();
                airRib.Length = rib.CalculatePipeLength();

                var fromNode = net.Node(rib.FromNode.Id);
                var toNode = net.Node(rib.ToNode.Id);
                // SetWaterWeightPressure below reads the end-node elevations, so they are set
                // first.
                fromNode.Elevation = rib.FromNode.Elevation;
                toNode.Elevation = rib.ToNode.Elevation;

                SetPumps(rib, airRib);
                SetWaterWeightPressure(airRib);

                rib.SetAirRib(airRib);
            }

            return net;
        }

        /// <summary>
        /// Sums enabled reducer resistances over all segments, each divided by Conversions.G like
        /// the pipe resistance; disabled reducers add nothing.
        /// </summary>
        private double CalculateReducersResistance(IRib rib)
        {
            double r = 0;
            foreach (var segment in rib.Segments)
            {
                foreach (var item in segment.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty)))
                {
                    if (item.WaterReducerIsEnabled())
                    {
                        r += item.WaterReducerResistance() / Conversions.G;
                    }
                }
            }

            return r;
        }
     

        /// <summary>
        /// Collects pump items with a non-null PumpPressure. Two or more become one sequential
        /// chain, a single pump is used directly, and with none FanPressure keeps whatever value
        /// the new rib had.
        /// </summary>
        private void SetPumps(IRib rib, AiredRib airRib)
        {
            var chain = new SequantialFanChainPressure(rib.Id);
            foreach (var segment in rib.Segments)
            {
                foreach (var item in segment.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsPumpProperty)))
                {
                    var pressure = item.PumpPressure();
                    if (pressure != null)
                    {
                        chain.AddFan(pressure);
                    }
                }
            }

            if (chain.Fans.Count() > 1)
            {
                airRib.FanPressure = chain;
            }
            else if(chain.Fans.Count() == 1)
            {
                airRib.FanPressure = chain.Fans.First();
            }
        }

        /// <summary>
        ///  Добавляем насосу давление вертикального столба воды
        /// </summary>
        public static void SetWaterWeightPressure(AiredRib rib)
        {
            // Ribs shorter than 1e-5 get no height pressure.
            if (Math.Abs(rib.Length) < ReducerOffset)
            {
                return;
            }
            var density = PipeOptions.Default.LiquidDensity;
            var fromNode = rib.FromNode;
            var toNode = rib.ToNode;

            var height = toNode.Elevation;
            var height0 = fromNode.Elevation;
            // Example: FromNode at 100, ToNode at 40 and density 1000 give AdditionalPressureDelta
            // 60000; a rib that rises gives a negative value. No gravity factor is applied here.
            var heightDiff = (height0 - height) * density;
            rib.AdditionalPressureDelta = heightDiff;
        }

        /// <summary>
        ///             Проверяем, что в каждом узле есть вход, есть выход и расход входного и выходного потоков совпадает
        /// </summary>
        /// <param name="notHighlightNode">
        ///     Указывает, нужно ли отключить подсвечивание ошибок узлов. Подсвечивание выключается при
        ///     вычислении сопротивлений редукторов воды, поскольку это сделает невозможным
        ///     просмотр нормального фонового состояния сети.
        /// </param>
        private bool CheckNodeWaterBalance(bool notHighlightNode)
        {
            // HighlightErrorNode runs on every rib even after a failure, so all ribs are
            // processed; the result is true only if every call returned true.
            var result = true;
            var ribs = IoC.Scene.Ribs().ToList();
            foreach (var rib in ribs)
            {
                var lres = rib.HighlightErrorNode(notHighlightNode, _turnedOffValves);
                if (result)
                {
                    result = lres;
                }
            }

            return result;
        }

        /// <summary>
        /// Turns back on each end node whose id is in _turnedOffValves; a node shared by several
        /// ribs is simply set more than once.
        /// </summary>
        private void TurnOnHighlightNode()
        {
            var ribs = IoC.Scene.Ribs().ToList();
            foreach (var rib in ribs)
            {
                if (_turnedOffValves.Any(w => w == rib.FromNode.Id))
                {
                    rib.FromNode.SetIsTurnedOn(true);
                }
                if (_turnedOffValves.Any(w => w == rib.ToNode.Id))
                {
                    rib.ToNode.SetIsTurnedOn(true);
                }
            }
        }

        /// <summary>
        /// Records the flow of every water-pipe rib and the pressure of each end node once, with
        /// the ContainsKey tests guarding against nodes shared by several ribs.
        /// </summary>
        private void SaveRibsAndRibNodes()
        {
            _previousRibsQs.Clear();
            _previousRibNodesPressures.Clear();
            //Запоминаем предыдущие расходы выработок
            var ribs = IoC.Scene.Ribs().Where(r => r.HasWaterPipe());
            foreach (var rib in ribs)
            {
                var fanNode = rib.FromNode;
                var backNode = rib.ToNode;

                _previousRibsQs.Add(rib.Id, rib.WaterFlow());
                if (!_previousRibNodesPressures.ContainsKey(fanNode.Id))
                {
                    _previousRibNodesPressures.Add(fanNode.Id, fanNode.WaterP());
                }
                if (!_previousRibNodesPressures.ContainsKey(backNode.Id))
                {
                    _previousRibNodesPressures.Add(backNode.Id, backNode.WaterP());
                }
            }
        }

        /// <summary>
        /// Saves each reducer's resistance and pressures, then resets every reducer to disabled,
        /// unfinished, order 0 and zero values, the state in which the first pass of Run solves.
        /// </summary>
        private void SaveReducers()
        {
            _previousWaterReducers.Clear();
            var reducers = IoC.Scene.RibItems().Where(ri => ri.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty)).ToList();
            foreach (var reducer in reducers)
            {
                var r = reducer.WaterReducerResistance();
                var inputP = reducer.WaterReducerInputPressure();
                var outputP = reducer.WaterReducerModelOutputPressure();
                _previousWaterReducers.Add(reducer.Id, (r, inputP, outputP));

                reducer.SetWaterReducerIsEnabled(false);
                reducer.SetWaterReducerIsCompleted(false);
                reducer.SetWaterReducerOrder(0);
                reducer.SetWaterReducerResistance(0);
                reducer.SetWaterReducerInputPressure(0);
                reducer.SetWaterReducerModelOutputPressure(0);
            }
        }

        /// <summary>
        /// Writes back saved flows and node pressures for water-pipe ribs in the snapshot; ribs and
        /// nodes missing from it are left as they are.
        /// </summary>
        public void RestoreRibsAndRibNodes()
        {
            //Восстанавливаем предыдущие расходы выработок
            var ribs = IoC.Scene.Ribs().Where(r => r.HasWaterPipe());
            foreach (var rib in ribs)
            {
                var fanNode = rib.FromNode;
                var backNode = rib.ToNode;

                if (_previousRibsQs.ContainsKey(rib.Id))
                {
                    rib.SetWaterFlow(_previousRibsQs[rib.Id]);
                }
                if (_previousRibNodesPressures.ContainsKey(fanNode.Id))
                {
                    fanNode.SetWaterP(_previousRibNodesPressures[fanNode.Id]);
                }
                if (_previousRibNodesPressures.ContainsKey(backNode.Id))
                {
                    backNode.SetWaterP(_previousRibNodesPressures[backNode.Id]);
                }
            }
        }

        /// <summary>
        /// Puts back the saved resistance and pressures, giving zeros to reducers with no snapshot
        /// entry; the enabled, completed and order flags are not restored.
        /// </summary>
        public void RestoreReducers()
        {
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string>
                {
                    "Произошла отмена расчета."
                });
            }
            var reducers = IoC.Scene.RibItems().Where(ri => ri.Template.HasPropertyEnabled(RibItemTemplateBase.IsWaterReducerProperty)).ToList();
            foreach (var reducer in reducers)
            {
                var r = 0d;
                var inputP = 0d;
                var outputP = 0d;
                if (_previousWaterReducers.ContainsKey(reducer.Id))
                {
                    (r, inputP, outputP) = _previousWaterReducers[reducer.Id];
                }

                reducer.SetWaterReducerResistance(r);
                reducer.SetWaterReducerInputPressure(inputP);
                reducer.SetWaterReducerModelOutputPressure(outputP);
            }
        }

        /// <summary>
        /// Copies the solved flow of each scene rib's AiredRib into the scene, or zero for ribs
        /// that BuildNet left out.
        /// </summary>
        private void SaveResults()
        {
            var ribs = IoC.Scene.Ribs().ToList();
            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var airRib = rib.AiredRib();
                if (airRib == null)
                {
                    rib.SetWaterFlow(0);
                }
                else
                {
                    rib.SetWaterFlow(airRib.Q);
                }
            }
        }
    }
}
