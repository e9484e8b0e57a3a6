/*
 * Sets up and runs a time-stepped calculation of air temperature, humidity and gas concentration
 * over an airway net built from the scene, then stores the results back into a HeatModel. Run
 * builds the net and, unless silent mode is on, asks the user whether to continue when the net is
 * not fully connected. It attaches heat factors and heat and gas sources to each rib from scene
 * items and source schedules, and can replace air quantities with survey values. Inside the
 * delegate passed to DoActionOnCalculationThread it copies model settings into the one
 * HeatCalculationMethod instance, seeds the initial rib state and calls Calculate. The follow-up
 * delegate, dispatched through DoActionOnUiThread, takes the buffered results out of that same
 * instance and writes them into HeatModel. StopAndSaveCalculation and the read-only properties
 * work on that shared instance too.
 */
using System;
using System.Linq;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Each task owns one HeatCalculationMethod for its whole lifetime, so Time, ErrorMessage and
    /// RealModelTimeIncrement reflect the most recent configuration or run.
    /// </summary>
    internal class HeatModelCalculationTask : TaskBase 
    {
        /// <summary>
        /// SetHeatProperties compares these codes with each scene item's ItemCode to pick which
        /// source to build. FireCode and CombustionEngineCode can each produce both a heat source
        /// and a gas source.
        /// </summary>
        public const int HeaterCode = 84;
        public const int CoolerCode = 86;
        public const int CombustionEngineCode = 87;
        public const int FireCode = 83;
        public const int ConveyorBeltCode = 85;
        public const int ConveyorDriveCode = 124;
        public const int GasEmissionCode = 88;

        /// <summary>
        /// Supplies settings and source and fan schedules, and receives the saved results. The
        /// constructor rejects null, so Run can dereference it freely.
        /// </summary>
        public HeatModel HeatModel { get; private set; }

        /// <summary>
        /// Reused across runs: each Run overwrites every setting it uses, and
        /// StopAndSaveCalculation sets a flag on this same instance.
        /// </summary>
        private readonly HeatCalculationMethod _method = new HeatCalculationMethod();

        public HeatModelCalculationTask(HeatModel heatModel)
        {
            if(heatModel == null)
                throw new ArgumentNullException("heatModel");
            HeatModel = heatModel;
        }

        /// <summary>
        /// These pass through to the engine's state, returning 0 or an empty string only if _method
        /// is null.
        /// </summary>
        public double Time
        {
            get { return (_method == null) ? 0 : _method.Time; }
        }
        public string ErrorMessage
        {
            get { return (_method == null) ? "" : _method.ErrorMessage; }
        }
        public double RealModelTimeIncrement
        {
            get { return (_method == null) ? 0 : _method.RealModelTimeIncrement; }
        }

        /// <summary>
        /// When true, Run continues from startTime using this model's own stored data as the
        /// initial state, and saving first trims the old records. When false, modeling restarts at
        /// time 0 and the model's data is cleared.
        /// </summary>
        public bool AppendToPreviousResults { get; set; }

        /// <summary>
        /// afterAction receives false if the user declines the connectivity prompt, and otherwise
        /// receives the Calculate result. When not appending, startTime is ignored: startTime 50
        /// and endTime 200 model 0 to 200. When appending, the same values model a span of 150
        /// starting at 50.
        /// </summary>
        public void Run(double startTime, double endTime, Action beforeSavingResultsAction = null, Action<bool> afterAction = null)
        {
            var net = AirflowCalculationTask.BuildNet<HeatedRib, AiredNode>(HeatModel.UseVisibleRibsOnly);
            // In silent mode the prompt is skipped, so a net that is not fully connected is
            // calculated without asking.
            if (!net.IsFullyConnected() && !SilentModeIsOn)
            {
                var message = IoC.LanguageIsEnglish ?
                    "The airway net is not fully connected, which may result in miscalculation of certain air quantities. Do you want to proceed and use the schema as it is?"
                    : "Построенная сеть выработок получилась несвязной, что может привести к тому, что модельные расходы воздуха определятся правильно не на всех выработках. Продолжить?";
                // Any answer other than Yes stops before any rib setup or calculation.
                if (IoC.MessageBox.ShowAskMessage(message) != MessageBoxResult.Yes)
                {
                    if (afterAction != null)
                        afterAction.Invoke(false);
                    return;
                }
            }

            // Rib setup runs before the calculation delegate is handed off. Survey Qs overwrite
            // rib Q only when the model uses them, and that same setting later forces every air
            // switch off.
            SetHeatProperties(net);
            if (HeatModel.UseVentSurveyQs)
                SetVentSurveyQs(net);

            DoActionOnCalculationThread(() =>
            {
                _method.MinQ = HeatModel.MinQ;
                _method.LimitMaxSavedPartCount = HeatModel.LimitSavedPartCount;
                _method.MaxSavedPartCount = HeatModel.MaxSavedPartCount;
                _method.InputAirTemperature = HeatModel.InputAirT;
                // Relative input humidity becomes absolute humidity at the input air temperature.
                // The same conversion fills the humidity arrays of ribs that have no saved data.
                _method.InputAirAbsoluteHumidity = HeatPhysicsHelper.AbsoluteHumidity(HeatModel.InputAirHumidity, HeatModel.InputAirT);
                // The value is divided by 100 and narrowed to float, so 0.5 becomes 0.005.
                _method.InputGasConcentration = (float)(HeatModel.InputGasConcentration / 100);
                _method.AtmosphereVariation = HeatModel.AtmosphereVariation;
                _method.MaxModelTimeIncrement = HeatModel.MaxTimeIncrement;
                _method.CheckModelTimeIncrement = HeatModel.CheckModelTimeIncrement;
                _method.ResultsSaveTimeDelta = HeatModel.SavePeriod;
                _method.LastResultsSaveTimeDelta = HeatModel.LastResultsSaveTimeDelta;
                _method.UseDataInterpolation = HeatModel.UsePreviousStepDataInterpolation;

                // With computed Qs, recalculation before modeling is always on and the other three
                // switches follow the model. With survey Qs, all four are off, so the survey
                // values are the air input.
                if (!HeatModel.UseVentSurveyQs)
                {
                    _method.RecalculateAir = HeatModel.RecalculateAir;
                    _method.RecalculateAirQsBeforeModeling = true;
                    _method.CalculateAirPersistence = HeatModel.HasAirPersistence;
                    _method.CalculateAirWeights = HeatModel.HasNaturalVentilation;
                }
                else
                {
                    _method.RecalculateAirQsBeforeModeling = false;
                    _method.RecalculateAir = false;
                    _method.CalculateAirPersistence = false;
                    _method.CalculateAirWeights = false;
                }

                _method.CalculateGasConcentration = HeatModel.HasGasSources;
                _method.CalculateHumidity = HeatModel.HasHumidity;
                _method.CalculateTemperature = HeatModel.HasAirTemperature;

                // Air density comes from the global air options, not from the heat model.
                _method.AirDensity = AirOptions.Default.AirDensity;
                _method.AirDensityTemperature = AirOptions.Default.AirDensityTemperature;

                // For a fresh run, state is seeded from PreviousModelId when one is set. This
                // happens before ClearData empties this model's stored data.
                if (!AppendToPreviousResults)
                {
                    _method.StartTime = 0;
                    _method.ModelingDuration = endTime;
                    _method.UseInitialRibData = HeatModel.PreviousModelId != null;
                    if (HeatModel.PreviousModelId != null)
                        SetInitialRibDataFromModel(HeatModel.PreviousModelId.Value, net);
                    HeatModel.ClearData();
                }
                else
                {
                    _method.StartTime = startTime;
                    // A negative span is clamped: startTime 300 with endTime 200 gives a duration
                    // of 0.
                    _method.ModelingDuration = Math.Max(endTime - startTime, 0);
                    _method.UseInitialRibData = true;
                    // The initial state is this model's own stored record at startTime, not at the
                    // end of its saved data.
                    SetInitialRibDataFromModel(HeatModel.Id, net, startTime);
                }
                _method.ModelInputAirT = HeatModel.InputAirT;

                // The air calculation method comes from the global airflow properties. The fan
                // schedules are copied into a list when Calculate is called.
                var calculationMethod = AirflowCalculationProperties.Default.FindCalculationMethod();
                var result = _method.Calculate(net, calculationMethod, HeatModel.FanSchedules.ToList());

                // A failed calculation skips both the before-save callback and saving, but
                // afterAction still receives false.
                DoActionOnUiThread(() =>
                {
                    if (result && beforeSavingResultsAction != null)
                        beforeSavingResultsAction.Invoke();

                    if (result && SaveResultsAfterCalculation)
                        SaveHeatModelResults(startTime, endTime);

                    if (afterAction != null)
                        afterAction.Invoke(result);
                });
            });
        }

        /// <summary>
        /// This only raises the engine's StopAndSave flag and does not wait for the calculation to
        /// finish.
        /// </summary>
        public void StopAndSaveCalculation()
        {
            if(_method != null)
                _method.StopAndSave = true;
        }

        /// <summary>
        /// Overwrites each net rib's Q with the survey Q of the scene rib that has the same Id.
        /// Ribs with no matching scene rib keep the Q set when the net was built.
        /// </summary>
        void SetVentSurveyQs(Net<HeatedRib, AiredNode> net)
        {
            var scene = IoC.Scene;
            var ribs = net.Ribs.ToList();
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var sceneRib = scene.Rib(rib.Id);
                if (sceneRib == null)
                    continue;
                rib.Q = RibProperties.VentSurveyQ(sceneRib);
            }
        }

        /// <summary>
        /// For each net rib that has a scene counterpart, copies four heat-transfer factors and
        /// builds a new HeatSources array. Sources are added in this order, each only when the
        /// matching model flag is on: wall heat, auto-compression, evaporation, then item sources.
        /// Ribs without a scene rib keep whatever HeatSources they had.
        /// </summary>
        void SetHeatProperties(Net<HeatedRib, AiredNode> net)
        {
            var scene = IoC.Scene;
            var ribs = net.Ribs.ToList();
            // If the model has no source schedules at all, every item gets a default schedule
            // targeting itself. If any schedules exist, an item with no matching schedule is
            // skipped and yields neither a heat source nor a gas source.
            var noSchedules = HeatModel.SourceSchedules.Count() == 0;
            for (int i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                var sceneRib = scene.Rib(rib.Id);
                if (sceneRib == null)
                    continue;

                rib.StandardHeatFactor = RibHeatProperties.HeatTransferFactor(sceneRib);
                rib.StandardHeatFactorQ = RibHeatProperties.HeatTransferFactorQ(sceneRib);
                rib.StandardHeatFactorS = RibHeatProperties.HeatTransferFactorS(sceneRib);
                rib.StandardHeatFactorP = RibHeatProperties.HeatTransferFactorP(sceneRib);

                var ribHeatSources = new System.Collections.Generic.List<IHeatSource>();

                //внешние тепловые воздействия ветви
                if (HeatModel.HasWallHeat)
                    AddRibWallHeatSource(sceneRib, ribHeatSources);
                //адиабатическое сжатия на ветви
                if (HeatModel.HasAutoCompression)
                {
                    var autoCompressionHeatSource = new AutoCompressionHeatSource();
                    ribHeatSources.Add(autoCompressionHeatSource);
                }
                //испарение воды на ветви
                if (HeatModel.HasHumiditySources && RibHeatProperties.HumidityExchangeType(sceneRib) == RibHumidityExchangeTypes.Evaporation)
                {
                    // Evaporation uses the rib's surface area scaled by its evaporation area
                    // factor, and is added only for ribs whose humidity exchange type is
                    // Evaporation.
                    ribHeatSources.Add(new WaterEvaporationSource(RibHeatProperties.CalculateEvaporationFactorE(sceneRib), RibProperties.CalculateSurfaceArea(sceneRib) * RibHeatProperties.EvaporationSurfaceAreaFactor(sceneRib), RibHeatProperties.RecalculateAirTAfterEvaporation(sceneRib)));
                }

                //внешние тепловые воздействия на примыкающие элементы
                foreach (var currentRibItem in sceneRib.Items)
                {
                    var sourceSchedules = HeatModel.SourceSchedules.Where(s => s.TargetObjectId == currentRibItem.Id).ToList();
                    if (sourceSchedules.Count == 0)
                    {
                        if (!noSchedules)
                            continue;
                        // The default schedule sets only TargetObjectId.
                        sourceSchedules.Add(new HeatSourceSchedule { TargetObjectId = currentRibItem.Id });
                    }

                    // Every source built from this item receives the item's position along the
                    // rib.
                    var relativeOffset = currentRibItem.RelativeOffset();
                    // Items with a disabled template produce no sources. An item gets at most one
                    // heat source, and items whose codes are not listed get none.
                    if (HeatModel.HasHeatSources && !currentRibItem.Template.IsDisabled)
                    {
                        if (currentRibItem.ItemCode == HeaterCode)
                            ribHeatSources.Add(new GenericHeatSource(RibItemHeatProperties.HeaterPower(currentRibItem), 2, relativeOffset, sourceSchedules));
                        else
                        if (currentRibItem.ItemCode == CoolerCode)
                            ribHeatSources.Add(new GenericHeatSource(RibItemHeatProperties.AirCoolerPower(currentRibItem), 2, relativeOffset, sourceSchedules, true));
                        else
                        if (currentRibItem.ItemCode == CombustionEngineCode)
                            ribHeatSources.Add(new GenericHeatSource(RibItemHeatProperties.CalculateEngineHeatPower(currentRibItem), 2, relativeOffset, sourceSchedules));
                        else
                        if (currentRibItem.ItemCode == FireCode)
                            ribHeatSources.Add(new GenericHeatSource(RibItemHeatProperties.FirePower(currentRibItem), RibItemHeatProperties.FireLength(currentRibItem), relativeOffset, sourceSchedules));
                        else
                        if (currentRibItem.ItemCode == ConveyorBeltCode)
                            ribHeatSources.Add(new GenericHeatSource(RibItemHeatProperties.ConveyorDrivePower(currentRibItem) * RibItemHeatProperties.ConveyorHeatEmissionShare(currentRibItem, true), RibItemHeatProperties.ConveyorBeltLength(currentRibItem), relativeOffset, sourceSchedules));
                        else
                        if (currentRibItem.ItemCode == ConveyorDriveCode)
                            ribHeatSources.Add(new GenericHeatSource(RibItemHeatProperties.ConveyorDrivePower(currentRibItem) * RibItemHeatProperties.ConveyorHeatEmissionShare(currentRibItem, true), 2, relativeOffset, sourceSchedules));
                    }

                    // Fire and gas emission items use the item's emission intensity and length. A
                    // combustion engine adds a gas source only when it consumes oxygen, using its
                    // computed oxygen consumption intensity and a trailing true flag.
                    if (HeatModel.HasGasSources && !currentRibItem.Template.IsDisabled)
                    {
                        if (currentRibItem.ItemCode == GasEmissionCode || currentRibItem.ItemCode == FireCode)
                            ribHeatSources.Add(new GasEmissionSource(sourceSchedules, RibItemHeatProperties.GasParametersType(currentRibItem), RibItemHeatProperties.GasMeasuredConcentration(currentRibItem), RibItemHeatProperties.GasConsumptionRib(currentRibItem), RibItemHeatProperties.GasEmissionIntensity(currentRibItem), RibItemHeatProperties.GasEmissionLength(currentRibItem), relativeOffset));
                        else
                        if (currentRibItem.ItemCode == CombustionEngineCode && RibItemHeatProperties.EngineConsumesOxygen(currentRibItem))
                            ribHeatSources.Add(new GasEmissionSource(sourceSchedules, RibItemHeatProperties.GasParametersType(currentRibItem), RibItemHeatProperties.GasMeasuredConcentration(currentRibItem), RibItemHeatProperties.GasConsumptionRib(currentRibItem), RibItemHeatProperties.CalculateEngineOxygenConsumptionIntensity(currentRibItem), 2, relativeOffset, true));
                    }
                }
                // This is assigned even when the list is empty, so any earlier array on the rib is
                // replaced.
                rib.HeatSources = ribHeatSources.ToArray();
            }
        }

        /// <summary>
        /// Adds at most one wall-related source, chosen by the rib's heat calculation type. Other
        /// types add nothing, and so does a rock-model rib that lacks its model or its
        /// distribution.
        /// </summary>
        static void AddRibWallHeatSource(IRib sceneRib, System.Collections.Generic.List<IHeatSource> ribHeatSources)
        {
            switch (RibHeatProperties.HeatCalculationType(sceneRib))
            {
                case RibHeatCalculationTypes.ByDesign:
                    switch (RibHeatProperties.WallTCalculationType(sceneRib))
                    {
                        // The wall temperature is taken from the rib's start node and end node.
                        case RibWallTCalculationTypes.FromRibNodes:
                            var wallT1 = RibEndNodeHeatProperties.WallT(sceneRib.FromNode);
                            var wallT2 = RibEndNodeHeatProperties.WallT(sceneRib.ToNode);
                            var wallHeatSource = new WallHeatSource(wallT1, wallT2);
                            ribHeatSources.Add(wallHeatSource);
                            break;
                        case RibWallTCalculationTypes.FromRockHeatModel:
                            //теплоотдача по модели пород
                            var wallHeatModel = RibHeatProperties.WallHeatModel(sceneRib);
                            var wallHeatDistribution = RibHeatProperties.WallHeatDistribution(sceneRib);
                            if(wallHeatModel != null && wallHeatDistribution != null)
                            {
                                // The dynamic source also carries the rib's WallHeatIsSaved
                                // setting, while the static source takes only the model and the
                                // distribution.
                                if (RibHeatProperties.WallHeatModelIsDynamic(sceneRib))
                                    ribHeatSources.Add(new DynamicWallHeatSource(wallHeatModel, wallHeatDistribution) { WallHeatIsSaved = RibHeatProperties.WallHeatIsSaved(sceneRib) });
                                else
                                    ribHeatSources.Add(new StaticWallHeatSource(wallHeatModel, wallHeatDistribution));
                            }
                            break;
                    }
                    break;
                case RibHeatCalculationTypes.ByHeatSurvey:
                    //теплоотдача при нестационарном теплообмене
                    var nonStationaryHeatSource = new NonStationaryHeatSource(RibHeatProperties.CalculateNonStationaryFactor(sceneRib), RibHeatProperties.VirginRockT(sceneRib));
                    ribHeatSources.Add(nonStationaryHeatSource);
                    break;
            }
        }

        /// <summary>
        /// Seeds the initial state of every non-atmosphere rib from the given model's data, taken
        /// at startTime or, when startTime is null, at that model's data end time. If the model is
        /// not found, the ribs are left untouched and nothing is unloaded.
        /// </summary>
        void SetInitialRibDataFromModel(Guid previousModelId, Net<HeatedRib, AiredNode> net, double? startTime = null)
        {
            var previousModel = HeatModelService.Default.HeatModels.FirstOrDefault(m => m.Id == previousModelId);
            if (previousModel == null)
                return;

            var time = startTime ?? previousModel.ModelDataEndTime();
            var data = previousModel.Data;
            var ribs = net.Ribs.ToList();
            var count = net.RibCount;
            for(int i = 0; i < count; i++)
            {
                var rib = ribs[i];
                if (rib.IsAtmosphere)
                    continue;

                // A rib with no entry, or with an entry that holds no records, starts fresh. Its
                // gas concentrations are zeros, its humidity is uniform at the input absolute
                // humidity, and its temperatures come from the end-node air temperatures.
                if (!data.ContainsKey(rib.Id) || data[rib.Id].RibDataCount() == 0)
                {
                    //инициализация атмосферных условий в ветви
                    rib.AirTemperatures = new float[100];
                    HeatCalculationMethod.InitializeRibTemperature(rib, rib.FromNode.AirT, rib.ToNode.AirT);
                    rib.GasConcentrations = new float[100];
                    rib.AbsoluteHumidity = new float[100];
                    var absHumidity = (float)HeatPhysicsHelper.AbsoluteHumidity(HeatModel.InputAirHumidity, HeatModel.InputAirT);
                    for(int j = 0; j < 100; j++)
                        rib.AbsoluteHumidity[j] = absHumidity;
                }
                else
                {
                    // ToArray gives the rib its own arrays, separate from the stored record.
                    // PreviousQ is set only on this branch.
                    var ribData = data[rib.Id].ForTime(time);
                    rib.PreviousQ = ribData.Q;
                    rib.AirTemperatures = ribData.Temperature.ToArray();
                    rib.GasConcentrations = ribData.GasConcentration.ToArray();
                    rib.AbsoluteHumidity = ribData.AbsoluteHumidity.ToArray();

                    //восстановление статического давления в узлах
                    rib.FromNode.MeasuredAirP = ribData.FromNodeAirPressure;
                    rib.ToNode.MeasuredAirP = ribData.ToNodeAirPressure;

                    // Rock temperature is replaced only when a stored value exists; otherwise the
                    // rib keeps its current value.
                    var rt = data.ContainsKey(rib.Id) ? data[rib.Id].ForTime(time).RockTemperature : null;
                    if (rt != null)
                        rib.RockTemperature = rt;
                }
            }
            // The source model's data is unloaded once, after all ribs have been seeded.
            previousModel.UnloadData();
        }

        /// <summary>
        /// When appending, stored records are trimmed first. Records at or after startTime are
        /// dropped because the new run rewrites them, and if LastResultsSaveTimeDelta is set,
        /// records older than end minus delta are dropped too. Example: start 100, duration 50 and
        /// delta 80 keep only records in [70, 100). The buffered results are then stored.
        /// </summary>
        void SaveHeatModelResults(double startTime, double endTime)
        {
            var scene = IoC.Scene;
            var lastResultsSaveTimeDelta = HeatModel.LastResultsSaveTimeDelta; 
            if (AppendToPreviousResults)
            {
                // In append mode this equals startTime plus the clamped span set in Run.
                var endModelingTime = _method.StartTime + _method.ModelingDuration;
                var ribDataLists = HeatModel.Data.Values.ToList();
                for (int i = 0; i < ribDataLists.Count; i++)
                {
                    var ribData = ribDataLists[i];
                    // The loop runs over a copied list, so RemoveRibData does not shift its
                    // indices.
                    var ribDatas = ribData.RibData.ToList();
                    for (int j = 0; j < ribDatas.Count; j++)
                    {
                        var ribDatai = ribDatas[j];
                        if (ribDatai.Time >= startTime)
                            ribData.RemoveRibData(ribDatai.Time);
                        else if (lastResultsSaveTimeDelta != null && ribDatai.Time < endModelingTime - lastResultsSaveTimeDelta)
                            ribData.RemoveRibData(ribDatai.Time);
                    }
                }
            }

            HeatModelResult result;
            // Results are taken in the order FirstResult returns them, and each is removed after
            // it is stored, until FirstResult returns null.
            while ((result = _method.FirstResult()) != null)
            {
                var ribResults = result.RibResults.Values.ToList();
                for (int i = 0; i < ribResults.Count; i++)
                {
                    var ribResult = ribResults[i];
                    // Results for ribs that are no longer in the scene are discarded.
                    if (scene.Rib(ribResult.RibId) == null)
                        continue;

                    var ribData = HeatModel.EnsureRibData(ribResult.RibId);
                    var data = new RibModelData
                    {
                        Time = result.Time,
                        Q = ribResult.AirQ,
                        FromNodeAirPressure = ribResult.FromNodeAirPressure,
                        ToNodeAirPressure = ribResult.ToNodeAirPressure
                    };
                    // The record is added first and then filled element by element. A null array
                    // adds no values.
                    ribData.AddRibData(data);

                    if (ribResult.AirTemperatures != null)
                    {
                        var count = ribResult.AirTemperatures.Length;
                        for (int j = 0; j < count; j++)
                            data.AddTemperature(ribResult.AirTemperatures[j]);
                    }
                    if (ribResult.GasConcentrations != null)
                    {
                        var count = ribResult.GasConcentrations.Length;
                        for (int j = 0; j < count; j++)
                            data.AddGasConcentration(ribResult.GasConcentrations[j]);
                    }
                    if (ribResult.AbsoluteHumidity != null)
                    {
                        var count = ribResult.AbsoluteHumidity.Length;
                        for (int j = 0; j < count; j++)
                            data.AddAbsoluteHumidity(ribResult.AbsoluteHumidity[j]);
                    }
                    if (ribResult.RockTemperature != null)
                        data.RockTemperature = ribResult.RockTemperature;
                }
                _method.RemoveFirstResult();
            }
        }
    }
}
