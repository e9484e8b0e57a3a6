using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    /// <summary>
    ///  запись в схему результатов моделирования теплораспределения
    /// </summary>
    class SaveFromModelCommand : SceneCommandBase
    {
        /// <summary>Минимальный расход воздуха, при котором еще сохраняются данные в схему</summary>
        public const double MinAirVelocity = 0.1;

        public SaveFromModelCommand(HeatModel model, double modelTime)
        {
            // The model is required. The time is taken as given and later selects the rib result
            // through ForTime.
            Model = model ?? throw new ArgumentNullException("model");
            Time = modelTime;
        }

        /// <summary>Модель, на основе которой инициировано создание команды</summary>
        public HeatModel Model { get; private set; }
        /// <summary>Время модели, на основании которого инициировано создание команды</summary>
        public double Time { get; private set; }

        /// <summary>Отображаемое имя команды</summary>
        public override string DisplayName
        {
            get
            {
                return !IoC.LanguageIsEnglish ? "Сохранение данных из модели в схему" : "Saving data from model to scheme";
            }
        }

        /// <summary>Запись в схему результатов моделирования теплораспределения</summary>
        /// <returns>Истина, если данные удалось сохранить</returns>
        protected override bool ExecuteInternal()
        {
            // With no model data there is nothing to write, and returning false leaves nothing to
            // undo.
            if (!Model.Data.Any()) return false;
            bool isCommandExecuted = false;
            var settings = SavingResultsToModelOptions.Default;

            // If no save option is switched on, the command does nothing. Returning false keeps it
            // out of the undo history.
            if (!settings.SavingNodeAirT && !settings.SavingRibFrostbiteIndex && !settings.SavingRibQ && !settings.SavingNodeGasConcentration)
                return false;

            foreach (var kvp in Model.Data)
            {
                var ribId = kvp.Key;
                var rib = IoC.Scene.Rib(ribId);

                // Results for ribs that no longer exist in the scheme are skipped.
                if (rib == null) continue;
                var ribModelData = kvp.Value.ForTime(Time);
                // The absolute value is used, so reversed airflow such as -0.5 is still saved.
                // Only flows below 0.1 in magnitude, such as ±0.05, are skipped.
                if (ribModelData == null || Math.Abs(ribModelData.Q) < MinAirVelocity) continue; // выработка либо удалена, либо работа вентиляции приостановлена

                bool isRibChanged = false;
                bool isNodeChanged = false;

                if (ribModelData.Temperature != null && ribModelData.Temperature.Count > 0)
                {
                    if (settings.SavingNodeAirT)
                    {
                        // The first and last samples along the rib are the temperatures at its
                        // start node and end node.
                        var fromT = ribModelData.Temperature.First();
                        var toT = ribModelData.Temperature.Last();
                        SaveNodesTemperature(rib, fromT, toT);
                        isNodeChanged = true;
                    }

                    // индекс обмороженности
                    if (settings.SavingRibFrostbiteIndex)
                    {
                        // The frostbite index uses the mean of all temperature samples along the
                        // rib. For example, samples of 2, 4 and 6 give a mean of 4.
                        var middleT = ribModelData.Temperature.Average();
                        SaveRibFrostbiteIndex(rib, middleT);
                        isRibChanged = true;
                    }
                }

                if (settings.SavingRibQ)
                {
                    // Only the first recorded flow is kept, so undo returns the value from before
                    // this command even if the rib appears more than once.
                    if (!_oldRibQ.ContainsKey(rib)) _oldRibQ.Add(rib, rib.Q);
                    rib.Q = ribModelData.Q;
                    isRibChanged = true;
                }

                // запись в схему концентрации газа, в случае если после расчета состав воздуха газами не определялось и оно осталось как было в схеме, то и запись произведена не будет
                if (settings.SavingNodeGasConcentration)
                {
                    if (ribModelData.GasConcentration != null && ribModelData.GasConcentration.Count > 0)
                    {
                        // Model concentrations are fractions and the scheme stores percent. For
                        // example, 0.005 becomes 0.5.
                        var fromValue = ribModelData.GasConcentration.First() * 100;
                        var toValue = ribModelData.GasConcentration.Last() * 100;
                        SaveNodesGasConcentration(rib, fromValue, toValue);
                        isNodeChanged = true;
                    }
                }

                if (isNodeChanged)
                {
                    // Node values changed, so both end nodes are redrawn. The false argument is
                    // passed through unchanged to Render.
                    rib.FromNode.Render(false);
                    rib.ToNode.Render(false);
                }
                if (isRibChanged)
                {
                    rib.Render(false);
                }
                // The command counts as executed if any rib or node changed. This is the value
                // that decides whether it can be undone.
                isCommandExecuted = isCommandExecuted || isRibChanged || isNodeChanged;
            }
            return isCommandExecuted;
        }

        /// <summary>
        /// Отменить записи, сделанные в схему
        /// </summary>
        protected override void UndoInternal()
        {
            // Restores every value captured before the first write, in all four categories.
            UndoNodesTemperature();
            UndoRibFrostbiteIndex();
            UndoRibQ();
            UndoNodeGasConcentration();
        }

        /// <summary>
        /// Запись результатов моделирования температуры воздуха в концевые узлы выработки
        /// </summary>
        /// <param name="rib">Выработка, данные из модели по которой сохраняются</param>
        /// <param name="fromTemperature">Температура воздуха в выработке, начало</param>
        /// <param name="toTemperature">Температура воздуха в выработке, конец</param>
        private void SaveNodesTemperature(IRib rib, float fromTemperature, float toTemperature)
        {
            // Original values are captured before anything is overwritten, because undo restores
            // from them.
            SaveNodeOldTemperature(rib.FromNode);
            SaveNodeOldTemperature(rib.ToNode);

            var fromNodeId = rib.FromNode.Id;
            var toNodeId = rib.ToNode.Id;
            // A node shared by several ribs keeps the lowest temperature written to it during this
            // command. For example, writes of 12 and then 9 leave 9, and a later write of 15 still
            // leaves 9.
            if (_passedEndNodesWithTemperature.ContainsKey(fromNodeId))
            {
                fromTemperature = Math.Min(fromTemperature, _passedEndNodesWithTemperature[fromNodeId]);
                _passedEndNodesWithTemperature[fromNodeId] = fromTemperature;
            }
            else
            {
                _passedEndNodesWithTemperature.Add(fromNodeId, fromTemperature);
            }

            if (_passedEndNodesWithTemperature.ContainsKey(toNodeId))
            {
                toTemperature = Math.Min(toTemperature, _passedEndNodesWithTemperature[toNodeId]);
                _passedEndNodesWithTemperature[toNodeId] = toTemperature;
            }
            else
            {
                _passedEndNodesWithTemperature.Add(toNodeId, toTemperature);
            }

            RibEndNodeProperties.SetAirT(rib.FromNode, fromTemperature);
            RibEndNodeProperties.SetAirT(rib.ToNode, toTemperature);
        }

        /// <summary>
        /// Запись индекса обмороженности для выработки
        /// </summary>
        /// <param name="rib">Выработка, данные из модели по которой сохраняются</param>
        /// <param name="middleT">Температура воздуха в выработке, посчитанная как среднее по модели</param>
        private void SaveRibFrostbiteIndex(IRib rib, float middleT)
        {
            if (!_oldRibFrostbiteIndexes.ContainsKey(rib))
            {
                _oldRibFrostbiteIndexes.Add(rib, RibHeatProperties.FrostbiteIndex(rib));
            }

            var frostbiteIndex = HeatPhysicsHelper.FrostbiteIndex(middleT, RibProperties.TgdAirVelocity(rib));
            // The index is stored rounded to 2 decimals. For example, 1.2367 is stored as 1.24.
            RibHeatProperties.SetFrostbiteIndex(rib, Math.Round(frostbiteIndex, 2));
        }

        /// <summary>
        /// Запись в схему результатов моделирования концентрации газа в концевые узлы выработки
        /// </summary>
        /// <param name="rib">Выработка, данные из модели по которой сохраняются</param>
        /// <param name="fromConcentration">Концентрация газа в выработке на начальном узле в %</param>
        /// <param name="toConcentration">Концентрация газа в выработке на конечном узле в %</param>
        private void SaveNodesGasConcentration(IRib rib, float fromConcentration, float toConcentration)
        {
            SaveNodeOldGasConcentration(rib.FromNode);
            SaveNodeOldGasConcentration(rib.ToNode);

            var fromNodeId = rib.FromNode.Id;
            var toNodeId = rib.ToNode.Id;
            // Unlike temperature, a node shared by several ribs keeps the highest concentration.
            // For example, writes of 0.3 and then 0.7 leave 0.7.
            if (_passedEndNodesWithGasConcentration.ContainsKey(fromNodeId))
            {
                fromConcentration = Math.Max(fromConcentration, _passedEndNodesWithGasConcentration[fromNodeId]);
                _passedEndNodesWithGasConcentration[fromNodeId] = fromConcentration;
            }
            else
            {
                _passedEndNodesWithGasConcentration.Add(fromNodeId, fromConcentration);
            }

            if (_passedEndNodesWithGasConcentration.ContainsKey(toNodeId))
            {
                toConcentration = Math.Max(toConcentration, _passedEndNodesWithGasConcentration[toNodeId]);
                _passedEndNodesWithGasConcentration[toNodeId] = toConcentration;
            }
            else
            {
                _passedEndNodesWithGasConcentration.Add(toNodeId, toConcentration);
            }

            // Stored rounded to 2 decimals. For example, 0.456 is stored as 0.46.
            RibEndNodeHeatProperties.SetGasConcentration(rib.FromNode, Math.Round((double)fromConcentration, 2));
            RibEndNodeHeatProperties.SetGasConcentration(rib.ToNode, Math.Round((double)toConcentration, 2));
        }

        #region Запоминание изначальных параметров

        /// <summary>
        /// These dictionaries hold the pre-command values for undo. Each key is recorded only once,
        /// so the value stored is always the original one.
        /// </summary>
        private readonly Dictionary<IRibEndNode, double> _oldNodeAirT = new Dictionary<IRibEndNode, double>();
        private readonly Dictionary<IRib, double> _oldRibFrostbiteIndexes = new Dictionary<IRib, double>();
        private readonly Dictionary<IRib, double> _oldRibQ = new Dictionary<IRib, double>();
        private readonly Dictionary<IRibEndNode, double> _oldNodeGasConcentration = new Dictionary<IRibEndNode, double>();
        /// <summary>
        /// These dictionaries are keyed by node Id and accumulate the value chosen for each node
        /// across all ribs in one execution.
        /// </summary>
        private readonly Dictionary<Guid, float> _passedEndNodesWithTemperature = new Dictionary<Guid, float>();
        private readonly Dictionary<Guid, float> _passedEndNodesWithGasConcentration = new Dictionary<Guid, float>();

        /// <summary>
        /// Запомнить исходную температуру воздуха узла
        /// </summary>
        /// <param name="node">Концевой узел выработки</param>
        private void SaveNodeOldTemperature(IRibEndNode node)
        {
            // The first value seen is the original one. Later calls must not replace it with a
            // value this command has already written.
            if (!_oldNodeAirT.ContainsKey(node))
            {
                _oldNodeAirT.Add(node, RibEndNodeProperties.AirT(node));
            }
        }

        /// <summary>
        /// Запомнить исходную концентрацию газа в узле
        /// </summary>
        /// <param name="node">Концевой узел выработки</param>
        private void SaveNodeOldGasConcentration(IRibEndNode node)
        {
            // The stored value is read, as GasConcentration gives the model's value while its view is on.
            if (!_oldNodeGasConcentration.ContainsKey(node))
                _oldNodeGasConcentration.Add(node, double.TryParse(node.CustomFields[RibEndNodeHeatProperties.GasConcentrationField], NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0);
        }

        #endregion

        #region Восстановление исходных параметров

        /// <summary>
        /// Восстановление исходных температур воздуха выработок
        /// </summary>
        private void UndoNodesTemperature()
        {
            foreach (var kvp in _oldNodeAirT)
            {
                var node = kvp.Key;
                var t = kvp.Value;
                // Each restored node is redrawn immediately, because undo does not pass through
                // the rib loop that normally triggers redraws.
                RibEndNodeProperties.SetAirT(node, t);
                node.Render(false);
            }
        }

        /// <summary>
        /// Восстановление исходных индексов обмороженности выработок
        /// </summary>
        private void UndoRibFrostbiteIndex()
        {
            foreach (var kvp in _oldRibFrostbiteIndexes)
            {
                var rib = kvp.Key;
                var index = kvp.Value;
                RibHeatProperties.SetFrostbiteIndex(rib, index);
                rib.Render(false);
            }
        }

        /// <summary>
        /// Восстановление исходного расхода воздуха
        /// </summary>
        private void UndoRibQ()
        {
            foreach (var kvp in _oldRibQ)
            {
                var rib = kvp.Key;
                var q = kvp.Value;
                rib.Q = q;
                rib.Render(false);
            }
        }

        /// <summary>
        /// Восстановление исходной концентрации газов в концевых узлах выработки
        /// </summary>
        private void UndoNodeGasConcentration()
        {
            foreach (var kvp in _oldNodeGasConcentration)
            {
                var node = kvp.Key;
                var value = kvp.Value;
                RibEndNodeHeatProperties.SetGasConcentration(node, value);
                node.Render(false);
            }
        }

        #endregion
    }
}
