/*
 * Simulates explosions from every visible explosion-location item on the scene. First it saves and
 * zeroes node explosion pressures and bulkhead destroyed flags, then for each source it walks the
 * mine network rib by rib outward from the source rib. At each step the current path is passed to
 * ExplosionDistributionTask.Calculate; node pressures are raised to the highest value seen, and
 * bulkhead destroyed flags are combined with OR. A branch stops once the pressure at its end
 * rounds to zero or it reaches a missing node. Saving happens in the UI step before the
 * calculation step, and RestorePressures and RestoreBulkheads write the saved values back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution
{
    public class ExplosionSimulationTask : TaskBase
    {
        /// <summary>
        /// Number of decimal places used when deciding that a computed pressure is zero; for
        /// example 0.0004 rounds to 0 and ends the branch, while 0.002 keeps it going.
        /// </summary>
        private const int DigitsAfterComma = 3;

        /// <summary>
        /// Source currently being processed; SetAndCalculateExplosions sets it for each location,
        /// and Calculate reads it when building the parameters for each path.
        /// </summary>
        private IRibItem _explosionLocation;

        /// <summary>
        /// Режим отладки?
        /// </summary>
        private static bool IsDebugMode
        {
            // Returns false, so the start and end log lines in Run are not written.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// A single distribution calculator reused for every source and path; ConfigureExplosion
        /// sets its start location before each source is traced.
        /// </summary>
        private ExplosionDistributionTask ExplosionDistributionTask { get; } = new ExplosionDistributionTask();

        /// <summary>
        /// Number of ribs entered by Calculate for the current source. It is reset before each
        /// source, so after a run it holds the count for the last one.
        /// </summary>
        public int PathCount { get; private set; }

        /// <summary>
        /// Number of sources started in the last run; a source is counted even if processing it
        /// then throws.
        /// </summary>
        public int ExplosionCount { get; private set; }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Save, reset and source gathering go through DoActionOnUiThread and the simulation goes
        /// through DoActionOnCalculationThread. afterAction receives true on success or when there
        /// are no sources, and false after an exception.
        /// </summary>
        public void Run(Action<bool> afterAction = null)
        {
            if (IsDebugMode)
            {
                CommonUtils.AddLogInFile(new List<string> { "Начало работы алгоритма «Моделирование взрыва»" }, false);
            }

            // Filled inside the UI action below; the calculation step reads whatever this list
            // holds, so it depends on the UI step having run first.
            List<IRibItem> explosionLocations = new List<IRibItem>();

            DoActionOnUiThread(() =>
            {
                IoC.Scene.ClearSelection(); // Сброс выделения стволов и узлов

                // Zeroing before the run matters because CalculateExplosionPressure only ever
                // raises node pressures with Math.Max.
                SavePressures(); //Сохраняем предыдущие значения параметра "Взрывное воздействие"
                // Bulkheads are reset to not destroyed here because later results are OR-ed into
                // this flag.
                SaveBulkheads(); // Сохраняем перемычки

                // The ?. operator leaves null when VisibleRibItems returns null, and
                // SetAndCalculateExplosions treats that like an empty list.
                explosionLocations = IoC.Scene.VisibleRibItems()?.Where(r => r.Template is ExplosionLocation).ToList();
            });

            DoActionOnCalculationThread(() =>
            {
                // Главный метод
                bool success = SetAndCalculateExplosions(explosionLocations);

                DoActionOnUiThread(() =>
                {
                    // afterAction is optional and is invoked through the UI thread action.
                    afterAction?.Invoke(success);
                });

                if (IsDebugMode)
                {
                    CommonUtils.AddLogInFile(new List<string> { "Конец работы алгоритма «Моделирование взрыва»" }, true);
                }
            });
        }

        /// <summary>
        /// Processes sources one after another. The first exception ends the loop, stores its
        /// message in ErrorMessage and makes the result false, while results already written for
        /// earlier sources stay on the scene.
        /// </summary>
        private bool SetAndCalculateExplosions(List<IRibItem> explosionLocations)
        {
            bool isSuccess = true;

            try
            {
                // A null or empty source list counts as success and leaves both counters
                // unchanged.
                if (explosionLocations == null || explosionLocations.Count <= 0) return true;

                ExplosionCount = 0;

                foreach (IRibItem explosionLocation in explosionLocations)
                {
                    ExplosionCount++;
                    _explosionLocation = explosionLocation;

                    IRib explosionRib = _explosionLocation.Rib;

                    // A source not placed on a rib aborts the whole run through the catch below.
                    if (explosionRib == null)
                        throw new ArgumentNullException(nameof(explosionRib));

                    // Для каждого источника 
                    ConfigureExplosion(_explosionLocation); //Устанавливаем параметры для места взрыва

                    PathCount = 0;
                    // The walk starts from the source rib with an empty path and no arrival node;
                    // isExplosionRib true makes Calculate spread to both ends of the rib.
                    Calculate(new List<IRib>(), explosionRib, null, false, true);
                }
            }
            catch (Exception exc)
            {
                isSuccess = false;
                ErrorMessage = exc.Message;
            }
            return isSuccess;
        }

        /// <summary>
        /// Prepares the shared calculator for one source. It turns off starting tracks from the
        /// from-node, clears the plan's wave source segment, then passes the source rib and the
        /// item's position on it.
        /// </summary>
        private static void ConfigureExplosion(IRibItem explosionLocation)
        {
            // Т.к. перемещение от узла происходит и при взрыве в воздухе, то этот режим выключен
            ExplosionDistributionTask.SetRibsTrackStartWithFromNode(false);

            //Настройка параметров расчёта
            ErPlan.ExplosionWaveSourceRibSegment = null;
            ExplosionDistributionTask.SetExplosionLocation(explosionLocation.Rib,
                explosionLocation.CalculateLocationOnRib());
        }

        /// <summary>
        /// Рассчитать избыточное давление при взрыве для определённого пути
        /// </summary>
        /// <param name="explosionDistributionParams">Параметры пути</param>
        /// <param name="startWithFromNode">Направление расчёта</param>
        private double CalculateExplosionPressure([NotNull] ExplosionDistributionParams explosionDistributionParams, bool startWithFromNode = false)
        {
            (IDictionary<Guid, double> nodePressures, IDictionary<Guid, bool> destroyedBulkheads) = ExplosionDistributionTask.Calculate(explosionDistributionParams, startWithFromNode);

            // The value of the last entry in the returned node dictionary is taken as the pressure
            // at the end of the path. An empty dictionary gives 0, which the caller treats as the
            // pressure having died out.
            double result = nodePressures.LastOrDefault().Value;

            // Запоминаем координату для узлов, где избыточное давление при взрыве больше предыдущего
            foreach (IRib item in explosionDistributionParams.ExplosionPath)
            {
                IRibEndNode fromNode = item.FromNode;
                IRibEndNode toNode = item.ToNode;

                // Each node on the path keeps the highest pressure any path or source has
                // produced; for example, a stored 12.5 and a new 8 leave 12.5.
                if (nodePressures.ContainsKey(fromNode.Id))
                {
                    double newPressure = Math.Max(RibEndNodeProperties.AccidentExplosionPressure(fromNode), nodePressures[fromNode.Id]);
                    RibEndNodeProperties.SetAccidentExplosionPressure(fromNode, newPressure);
                }

                if (nodePressures.ContainsKey(toNode.Id))
                {
                    double newPressure = Math.Max(RibEndNodeProperties.AccidentExplosionPressure(toNode), nodePressures[toNode.Id]);
                    RibEndNodeProperties.SetAccidentExplosionPressure(toNode, newPressure);
                }
            }

            // Обрабатываем "разрушение" перемычек
            foreach (IRibItem bulkhead in _bulkheads)
            {
                // Only bulkheads reported by this calculation are touched, and a destroyed flag,
                // once set, stays set for the rest of the run.
                if (destroyedBulkheads.ContainsKey(bulkhead.Id))
                {
                    bool destroyed = destroyedBulkheads[bulkhead.Id];
                    bool isDestroyedByExplosion = RibItemProperties.IsDestroyedByExplosion(bulkhead);

                    RibItemProperties.SetIsDestroyedByExplosion(bulkhead, destroyed || isDestroyedByExplosion);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true when the walk should stop at this rib: the last rib has no nodes, the path
        /// is only the source rib and both directions give zero, the next node is missing, or the
        /// pressure at the path end rounds to zero.
        /// </summary>
        private bool CalculateExplosionByPath(IRibItem explosionLocation, List<IRib> ribsPath, IRibEndNode lastRibEndNode, bool startWithFromNode = false)
        {
            //Формируем параметры для расчёта взрыва
            ExplosionDistributionParams explosionDistributionParams = new ExplosionDistributionParams
            {
                ExplosionPath = ribsPath.ToArray(),
                ExplodedRibOffset = ErPlan.ExplosionRibOffset,
                ExplosiveMixtureType = RibItemProperties.ExplosiveMixtureType(explosionLocation),
                ExplosivesMass = RibItemProperties.ExplosivesMass(explosionLocation),
                HeatOfCombustion = RibItemProperties.HeatOfCombustion(explosionLocation),
                CombustibleMixtureAirDistance = RibItemProperties.CombustibleMixtureAirDistance(explosionLocation),
                ExplosionInitialPressure = RibItemProperties.ExplosionInitialPressure(explosionLocation),
                ExplosionSetupType = RibItemProperties.CalculatorAlgorithmExplosionSetupType(explosionLocation)
            };

            // Only the newest rib of the path is checked for end nodes.
            IRib lastRib = ribsPath[ribsPath.Count - 1];
            IRibEndNode lastNodeInPath = lastRib.ToNode;
            IRibEndNode firstNodeInPath = lastRib.FromNode;

            if (lastNodeInPath == null && firstNodeInPath == null)
            {
                return true;
            }

            // В этом случае не нужно продолжать рекурсию - произошёл взрыв в воздухе и мы не можем определить 
            // направление движения
            if (ribsPath.Count == 1)
            {
                // For the source rib alone both directions are computed, which also records node
                // pressures and bulkhead damage on both sides. The walk continues unless both
                // round to zero.
                double fromNodePressure = CalculateExplosionPressure(explosionDistributionParams, true);
                double toNodePressure = CalculateExplosionPressure(explosionDistributionParams, false);

                return Math.Round(fromNodePressure, DigitsAfterComma) == 0 &&
                       Math.Round(toNodePressure, DigitsAfterComma) == 0;
            }

            // Для узлов с одним присоединенным стволом нет смысла продолжать рекурсию
            if (lastRibEndNode == null)
            {
                // lastRibEndNode here is the far node chosen by Calculate; when it is null the
                // path cannot be extended.
                return true;
            }

            // For longer paths the direction chosen at the source rib is carried on, and the whole
            // path is recalculated each time it grows by one rib.
            double pressureWithZero = CalculateExplosionPressure(explosionDistributionParams, startWithFromNode);

            return Math.Round(pressureWithZero, DigitsAfterComma) == 0;
        }

        /// <summary>
        /// Depth-first walk over the network. passedRibs is the current path from the source, not a
        /// global visited set: each rib is pushed on entry and popped on every return. The same rib
        /// can therefore be reached again along another branch, while a rib already on the current
        /// path is skipped to avoid looping.
        /// </summary>
        private void Calculate(List<IRib> passedRibs, IRib rib, IRibEndNode lastRibEndNode, bool startWithFromNode = false, bool isExplosionRib = false)
        {
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));

            // Проверяем, проходили ли мы уже по этой выработке
            if (passedRibs.Contains(rib)) return;

            passedRibs.Add(rib);
            PathCount++;

            // Проверяем, достигнут ли порог избыточного давления при взрыве максимального возможного значения при взрыве
            IRibEndNode nextRibEndNode = lastRibEndNode == rib.FromNode ? rib.ToNode : rib.FromNode;

            // nextRibEndNode is the end opposite the one the walk arrived from. Arriving at a rib
            // whose FromNode is the arrival node gives its ToNode, otherwise its FromNode. For the
            // source rib the arrival node is null, so a non-null FromNode is chosen.
            if (CalculateExplosionByPath(_explosionLocation, passedRibs, nextRibEndNode, startWithFromNode))
            {
                // Popping here keeps passedRibs equal to the caller's path when this branch ends
                // early.
                passedRibs.RemoveAt(passedRibs.Count - 1);
                return;
            }

            // Если это выработка с местом взрыва, то рекурсивно вызываем расчет для выработок, присоединенных к обоим её узлам
            if (isExplosionRib)
            {
                // From the source rib the walk branches from both ends: ribs at the from-node are
                // traced with startWithFromNode false, ribs at the to-node with true, and neither
                // branch is marked as the source again.
                IRibEndNode fromNode = rib.FromNode;
                IRibEndNode toNode = rib.ToNode;

                if (fromNode?.AdjacentRibs.Count > 0)
                {
                    foreach (IRib tmpRib in fromNode.AdjacentRibs)
                    {
                        // Skips the source rib itself; it is also already on the path, so
                        // Calculate would return at once anyway.
                        if (tmpRib.Id == rib.Id)
                            continue;

                        Calculate(passedRibs, tmpRib, fromNode);
                    }
                }

                if (toNode?.AdjacentRibs.Count > 0)
                {
                    foreach (IRib tmpRib in toNode.AdjacentRibs)
                    {
                        if (tmpRib.Id == rib.Id)
                            continue;

                        Calculate(passedRibs, tmpRib, toNode, true, false);
                    }
                }
            }
            else
            {
                // Ordinary ribs continue only through the far node, keeping the direction flag
                // inherited from the source rib.
                if (nextRibEndNode != null && nextRibEndNode.AdjacentRibs.Count > 0)
                {
                    foreach (IRib tmpRib in nextRibEndNode.AdjacentRibs)
                    {
                        if (tmpRib.Id == rib.Id)
                            continue;

                        Calculate(passedRibs, tmpRib, nextRibEndNode, startWithFromNode);
                    }
                }
            }

            // Removes this rib so that siblings explored by the caller see the path without it.
            passedRibs.RemoveAt(passedRibs.Count - 1);
        }

        #region Предыдущие значения давления

        private readonly Dictionary<Guid, double> _previousExplosionPressures = new Dictionary<Guid, double>();

        /// <summary>
        /// Сохранить предыдущие значения избыточного давления при взрыве, установить ноль
        /// </summary>
        private void SavePressures()
        {
            // Previous values are replaced each time a run starts, so a restore returns to the
            // state before the latest run.
            _previousExplosionPressures.Clear();

            IEnumerable<IRibEndNode> ribEndNodes = IoC.Scene.RibEndNodes();

            foreach (IRibEndNode node in ribEndNodes)
            {
                double pressure = RibEndNodeProperties.AccidentExplosionPressure(node);
                _previousExplosionPressures.Add(node.Id, pressure);
                RibEndNodeProperties.SetAccidentExplosionPressure(node, 0);
            }
        }

        /// <summary>
        /// Восстановить предыдущие значения избыточного давления при взрыве
        /// </summary>
        public void RestorePressures()
        {
            // Nodes absent from the saved dictionary, such as ones not present when the run
            // started, are set to 0.
            IEnumerable<IRibEndNode> ribEndNodes = IoC.Scene.RibEndNodes();

            foreach (IRibEndNode node in ribEndNodes)
            {
                double pressure = 0;

                if (_previousExplosionPressures.ContainsKey(node.Id))
                {
                    pressure = _previousExplosionPressures[node.Id];
                }

                RibEndNodeProperties.SetAccidentExplosionPressure(node, pressure);
            }
        }
        #endregion

        #region Сохранение/восстановление перемычек 

        /// <summary>
        /// Bulkhead items captured at the start of the run; CalculateExplosionPressure updates only
        /// these, and RestoreBulkheads restores only these.
        /// </summary>
        private readonly List<IRibItem> _bulkheads = new List<IRibItem>();
        private readonly Dictionary<Guid, bool> _previousDestroyedBulkheads = new Dictionary<Guid, bool>();

        /// <summary>
        /// Сохраняем состояние перемычек
        /// </summary>
        private void SaveBulkheads()
        {
            // An item counts as a bulkhead when its template has the bulkhead property enabled.
            _bulkheads.Clear();

            // Все объекты, имеющие свойство "Перемычка"
            _bulkheads.AddRange(IoC.Scene.RibItems().Where(ri => ri.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty)));

            // Сохраняем свойство перемычек
            _previousDestroyedBulkheads.Clear();

            foreach (IRibItem bulkhead in _bulkheads)
            {
                _previousDestroyedBulkheads.Add(bulkhead.Id, RibItemProperties.IsDestroyedByExplosion(bulkhead));
                RibItemProperties.SetIsDestroyedByExplosion(bulkhead, false);
            }
        }

        public void RestoreBulkheads()
        {
            foreach (IRibItem bulkhead in _bulkheads)
            {
                // A bulkhead without a saved entry is restored as not destroyed.
                bool destroyed = _previousDestroyedBulkheads.ContainsKey(bulkhead.Id) && _previousDestroyedBulkheads[bulkhead.Id];
                RibItemProperties.SetIsDestroyedByExplosion(bulkhead, destroyed);
            }
        }
        #endregion
    }

}
