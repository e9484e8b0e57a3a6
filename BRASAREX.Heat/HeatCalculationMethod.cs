/*
 * Runs a time-stepped model of air temperature, gas concentration and absolute humidity along the
 * ribs of a ventilation net, driven by the airflows that an injected air calculation method
 * computes. Each pass of Calculate does these steps in order. It refreshes the rib flows, after
 * applying fan schedules, optional air-weight pressures and optional air-persistence corrections.
 * It picks a time step and resizes every rib's per-part arrays so that air moves about one part
 * per step. It then seeds those arrays or carries the last step over, shifts them downstream,
 * mixes inflows at nodes, applies heat sources and reconciles temperature with humidity. At save
 * intervals a snapshot of the non-atmosphere ribs is appended to the result list. The helpers
 * share the net, fan map, model time and current step through instance fields that Calculate sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
    /// <summary>
    /// Keeps the modelling settings and the result list between runs. The net, fan map, time and
    /// step are instance fields, so two Calculate calls running at once on one instance would
    /// overwrite each other's state.
    /// </summary>
    public class HeatCalculationMethod
    {
        /// <summary>
        /// Net being modelled. Calculate assigns it, and every per-step helper reads its ribs and
        /// nodes.
        /// </summary>
        private Net<HeatedRib, AiredNode> _net;
        /// <summary>
        /// Flow solver. RecalculateRibQs calls it; when it fails, its ErrorMessage is copied to
        /// this class's ErrorMessage.
        /// </summary>
        private IAirCalculationMethod _airCalculationMethod;

        /// <summary>
        /// Cap on parts per rib in CreateRibParts. Example: a 10000 m rib with a velocity of 0.01
        /// m/s and a 1 s step would otherwise get 1,000,000 parts.
        /// </summary>
        public const int MaxRibPartCount = 100000;
        /// <summary>
        /// Multiplier on ResultsSaveTimeDelta in the main loop condition. It lets the loop run up
        /// to one save interval past StartTime + ModelingDuration.
        /// </summary>
        public const int TimeShift = 1;

        // G - 9.81 m/s^2 - g - ускорение свободного падения (9,80665 м/с² - это строго фиксированная величина)
        public const double G = 9.81d;

        /// <summary>
        /// A rib whose cross area is below this counts as having still air in RibAirIsNotMoving.
        /// </summary>
        public const double MinCrossArea = 0.1d;

        // вычисленная температура газовой смеси
        public double ModelInputAirT;

        /// <summary>
        /// Snapshots in time order. Calculate clears the list at its start and removes the first
        /// entry once the loop ends.
        /// </summary>
        private readonly List<HeatModelResult> _results = new List<HeatModelResult>();
        /// <summary>
        /// The setter ignores non-positive values. PushRibData also uses this value as the smallest
        /// inflow that counts when mixing air at a node.
        /// </summary>
        private double _minQ = 0.1; // Минимальная скорость выработки, которая достаточна для перемещения рудничных газов, м3/с
        /// <summary>
        /// Step chosen by CalculateTimeDelta for the current iteration. The persistence corrections
        /// and the heat sources read it, and it keeps the last run's value until the next step is
        /// chosen.
        /// </summary>
        private double _realModelTimeIncrement;
        /// <summary>
        /// Used as the step when CheckModelTimeIncrement is off, and as the upper bound on the step
        /// when it is on.
        /// </summary>
        private double _maxTimeDelta = 10; // Максимальная продолжительность выработки, в течение которой НЕ происходит переключения источников тепла.
        private double _modelingDuration = 60;
        private double _saveTimeDelta = 5;
        private bool _useDataInterpolation;
        private bool _calculateTemperature = true;
        private bool _calculateGasConcentration = true;
        private bool _calculateHumidity = true;
        /// <summary>
        /// When true, the solver receives the persistence correction delegates and each rib's
        /// previous flow is recorded before every later step.
        /// </summary>
        private bool _calculateAirPersistence;
        /// <summary>
        /// When true, SetRibAdditionalPressures adds an elevation and density pressure to each rib
        /// before the flows are solved.
        /// </summary>
        private bool _calculateAirWeights;
        /// <summary>
        /// Cap on stored parts per rib in a snapshot, used only while LimitMaxSavedPartCount is
        /// set.
        /// </summary>
        private int _maxSavedPartCount = DefaultRibPartCount;
        /// <summary>
        /// Fan pressures keyed by FanId. Calculate resets this to null, so the map is rebuilt from
        /// the net on the first ModifyFanPressures call of each run.
        /// </summary>
        private Dictionary<Guid, FanPressure> _fans;

        private bool _limitMaxSavedPartCount;

        /// <summary>
        /// Stored as float, so the double InputAirTemperature property returns a float-rounded
        /// value; for example, 20.1 reads back as about 20.1000003814697.
        /// </summary>
        private float _inputAirTemperature;
        private float _inputAirAbsoluteHumidity;
        private float _inputGasConcentration;
        /// <summary>
        /// Celsius offset: subtracting it from a Celsius value gives kelvin. For example, 20 -
        /// (-273.15) = 293.15.
        /// </summary>
        public const double AbsoluteTemperatureZero = -273.15;

        /// <summary>
        /// Условная нулевая плотность атмосферы в стандартных условиях
        /// </summary>
        public const double DefaultAirDensity = 1.292;

        /// <summary>
        /// Part count for ribs with still air. It is also the default for MaxSavedPartCount.
        /// </summary>
        public const int DefaultRibPartCount = 100;
        /// <summary>
        /// When this is null or its type is NoVariation, the fixed input air temperature and
        /// humidity are used. Otherwise both follow the model time.
        /// </summary>
        private AtmosphereVariation _atmosphereVariation;

        private CalculateRibEndNodeModelPressuresTask<HeatedRib, AiredNode> _calculateModelPressuresTask =
            new CalculateRibEndNodeModelPressuresTask<HeatedRib, AiredNode>()
            {
                UpdateSceneObjects = false,
                UseAirWeights = false
            };

        /// <summary>
        /// The input humidity is computed from 75 and the temperature set on the line before it, so
        /// the order of these two assignments matters. Setting InputAirTemperature later does not
        /// recompute the humidity.
        /// </summary>
        public HeatCalculationMethod()
        {
            CalculateGasConcentration = true;
            RecalculateAir = true;
            AirDensity = DefaultAirDensity;
            InputAirTemperature = 20;
            InputAirAbsoluteHumidity = HeatPhysicsHelper.AbsoluteHumidity(75, InputAirTemperature);
            StartTime = 0;
            RecalculateAirQsBeforeModeling = true;
        }

        /// <summary>
        /// Exposes the live list rather than a copy, so later FirstResult/RemoveFirstResult calls
        /// or a new Calculate run change what a held enumeration sees.
        /// </summary>
        public IEnumerable<HeatModelResult> Results => _results;

        /// <summary>
        /// Returns null when there are no results.
        /// </summary>
        public HeatModelResult FirstResult()
        {
            return _results.Count > 0 ? _results[0] : null;
        }

        /// <summary>
        /// Lets a consumer take results off the front one at a time; does nothing when the list is
        /// empty.
        /// </summary>
        public void RemoveFirstResult()
        {
            if (_results.Count > 0)
            {
                _results[0] = null;
                _results.RemoveAt(0);
            }
        }

        /// <summary>
        /// Current model time. The loop advances it by each step, and it is moved back after the
        /// loop ends.
        /// </summary>
        public double Time { get; private set; }

        /// <summary>
        /// CanContinueModeling checks this before each step, so setting it true ends the loop
        /// before the next step. Calculate resets it to false when it starts.
        /// </summary>
        public bool StopAndSave { get; set; }

        /// <summary>
        /// Non-positive values are ignored and the previous threshold is kept.
        /// </summary>
        public double MinQ { get => _minQ;
            set
            {
                if (value <= 0)
                    return;
                _minQ = value;
            }
        }

        /// <summary>
        /// Values below 1 are ignored.
        /// </summary>
        public int MaxSavedPartCount
        {
            get => _maxSavedPartCount;
            set
            {
                if (value < 1)
                    return;
                _maxSavedPartCount = value;
            }
        }

        public bool LimitMaxSavedPartCount
        {
            get => _limitMaxSavedPartCount;
            set => _limitMaxSavedPartCount = value;
        }

        /// <summary>
        /// Non-positive values are ignored.
        /// </summary>
        public double MaxModelTimeIncrement { get => _maxTimeDelta;
            set
            {
                if (value <= 0)
                    return;
                _maxTimeDelta = value;
            }
        }

        /// <summary>
        /// When true, CalculateTimeDelta shortens the step to the shortest air transit time over
        /// the ribs.
        /// </summary>
        public bool CheckModelTimeIncrement { get; set; }

        public double RealModelTimeIncrement => _realModelTimeIncrement;

        /// <summary>
        /// Non-positive values are ignored. This value is both the spacing of saved snapshots and
        /// the offset subtracted from each snapshot's Time stamp.
        /// </summary>
        public double ResultsSaveTimeDelta { get => _saveTimeDelta;
            set
            {
                if (value <= 0)
                    return;
                _saveTimeDelta = value;
            }
        }

        /// <summary>
        /// When set, snapshots are saved only once Time &gt;= StartTime + ModelingDuration - value.
        /// For example, start 0, duration 60 and value 10 give saves from Time 50 on.
        /// </summary>
        public double? LastResultsSaveTimeDelta { get; set; }

        public double StartTime { get; set; }

        /// <summary>
        /// Negative values are ignored. Zero still runs the start step and the steps in the save
        /// margin.
        /// </summary>
        public double ModelingDuration { get => _modelingDuration;
            set
            {
                if (value < 0)
                    return;
                _modelingDuration = value;
            }
        }

        public double InputAirTemperature { get => _inputAirTemperature;
            set => _inputAirTemperature = (float) value;
        }

        public float InputAirAbsoluteHumidity { get => _inputAirAbsoluteHumidity;
            set => _inputAirAbsoluteHumidity = value;
        }

        /// <summary>
        /// Values outside [0, 1] are ignored, so the concentration stays a fraction.
        /// </summary>
        public float InputGasConcentration
        {
            get => _inputGasConcentration;
            set
            {
                if (value < 0 || value > 1)
                    return;
                _inputGasConcentration = value;
            }
        }

        public AtmosphereVariation AtmosphereVariation
        {
            get => _atmosphereVariation;
            set => _atmosphereVariation = value;
        }

        /// <summary>
        /// When true, the flows are solved again at every step.
        /// </summary>
        public bool RecalculateAir { get; set; }
        /// <summary>
        /// When RecalculateAir is false, this limits the flow solve to the first step of a run.
        /// </summary>
        public bool RecalculateAirQsBeforeModeling { get; set; }

        public bool CalculateTemperature { get => _calculateTemperature;
            set => _calculateTemperature = value;
        }

        public bool CalculateGasConcentration { get => _calculateGasConcentration;
            set => _calculateGasConcentration = value;
        }

        public bool CalculateHumidity { get => _calculateHumidity;
            set => _calculateHumidity = value;
        }

        public bool CalculateAirPersistence { get => _calculateAirPersistence;
            set => _calculateAirPersistence = value;
        }

        public bool CalculateAirWeights { get => _calculateAirWeights;
            set => _calculateAirWeights = value;
        }

        /// <summary>
        /// When true, the first step resamples whatever arrays the ribs already hold instead of
        /// seeding them from node temperatures and the input air.
        /// </summary>
        public bool UseInitialRibData { get; set; }

        public bool UseDataInterpolation { get => _useDataInterpolation;
            set => _useDataInterpolation = value;
        }

        /// <summary>
        /// Reference density. Each use scales it by AirDensityTemperature in kelvin divided by the
        /// air temperature in kelvin; AirDensityTemperature is not set in the constructor, so it
        /// starts at 0 °C.
        /// </summary>
        public double AirDensity { get; set; }
        public double AirDensityTemperature { get; set; }

        /// <summary>
        /// Set only when the air solver reports failure.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// For each schedule whose fan sits on a rib of the net, the fan is made constant and set
        /// for the current Time. Schedules whose fan is not in the map, or whose rib is missing
        /// from the net, are skipped.
        /// </summary>
        private void ModifyFanPressures(IList<FanSchedule> ventSchedules)
        {
            var time = Time;
            // The fan map is built on the first call of each run from the ribs that have a fan and
            // is reused for the rest of that run. ToDictionary throws if two fans share a FanId.
            if (_fans == null)
            {
                _fans = _net.Ribs.Where(r => r.FanPressure != null)
                    .Select(r => r.FanPressure)
                    .ToDictionary(f => f.FanId());
            }
            for (var i = 0; i < ventSchedules.Count; i++)
            {
                var fanSchedule = ventSchedules[i];
                var fanId = fanSchedule.FanId;
                if (!_fans.ContainsKey(fanId))
                    continue;
                var fanPressure = _fans[fanId];
                var rib = _net.Rib(fanPressure.RibId);
                if (rib == null)
                    continue;
                // The swap replaces the fan on the rib object itself with a constant fan starting
                // at 0. That fan stays on the rib after the run ends.
                if (!(fanPressure is ConstantFanPressure))
                {
                    fanPressure = new ConstantFanPressure(fanId, 0.0, fanPressure.RibId);
                    _fans[fanId] = fanPressure;
                    rib.FanPressure = fanPressure;
                }
                fanSchedule.SetFanPressure((ConstantFanPressure) fanPressure, time);
            }
            
        }

        /// <summary>
        /// Returns false only when the air solver fails. In every other case, including when no
        /// recalculation is due, it returns true.
        /// </summary>
        private bool RecalculateRibQs(IList<FanSchedule> ventSchedules)
        {
            // Flows are copied before solving so that the persistence terms compare the new flow
            // with the last step's flow. At the first step PreviousQ is not refreshed, so it holds
            // whatever the rib already had.
            if (_calculateAirPersistence && Time > StartTime)
            {
                SavePreviousRibQs();
            }

            // The && binds tighter than the ||. Flows are solved at every step when RecalculateAir
            // is set, otherwise only while Time <= StartTime and RecalculateAirQsBeforeModeling is
            // set.
            if (RecalculateAir || RecalculateAirQsBeforeModeling && Time <= StartTime)
            {
                ModifyFanPressures(ventSchedules);
                SetRibAdditionalPressures();
                // With air persistence off, these stay null and the solver receives no correction
                // delegates.
                Func<HeatedRib, double> rp = null;
                Func<HeatedRib, double> rpp = null;
                if (_calculateAirPersistence)
                {
                    rp = CorrectPressureInRespectToAirPersistance;
                    rpp = CorrectPressureDerivativeInRespectToAirPersistance;
                }

                if (!_airCalculationMethod.Calculate(_net, null, rp, rpp))
                {
                    ErrorMessage = _airCalculationMethod.ErrorMessage;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Throws on a null net or solver. Returns false as soon as a flow solve fails, leaving
        /// whatever results were saved so far; otherwise returns true with the first snapshot
        /// removed.
        /// </summary>
        public bool Calculate(
            Net<HeatedRib, AiredNode> net, 
            IAirCalculationMethod airCalculationMethod,
            IList<FanSchedule> ventSchedules)
        {
            if (net == null)
                throw new ArgumentNullException(nameof(net));
            if (airCalculationMethod == null)
                throw new ArgumentNullException(nameof(airCalculationMethod));
            _net = net;
            _fans = null;
            _airCalculationMethod = airCalculationMethod;

            // Time, stop flag and results are reset, so each run starts fresh on the same
            // instance.
            Time = StartTime;
            StopAndSave = false;
            var nextSaveTime = StartTime - 0.0001;
            var mayBeUnsavedLastStep = false;
            _results.Clear();
            // With TimeShift 1 the loop runs while Time <= StartTime + ModelingDuration +
            // ResultsSaveTimeDelta. Example: start 0, duration 60, save delta 5, step 10 runs
            // steps 0 to 60 and stops at 70 > 65. Saves happen at steps 0, 10, …, 60. Once the
            // first is dropped, six snapshots remain, stamped 5 through 55.
            while (CanContinueModeling(ResultsSaveTimeDelta, TimeShift))
            {
                if (!RecalculateRibQs(ventSchedules))
                {
                    return false;
                }

                // The step must be chosen before the parts are created, because each rib's part
                // count is derived from it.
                _realModelTimeIncrement = CalculateTimeDelta();
                // Moves the current arrays to the Previous fields and gives each rib new zeroed
                // arrays sized for this step.
                CreateRibParts(_realModelTimeIncrement);

                // Tolerance test for the first iteration, which takes the seeding branch instead
                // of advecting.
                if (Math.Abs(Time - StartTime) < 0.0001)
                {
                    // начальные значения температуры горных пород в точках каждой выработки
                    if (UseInitialRibData)
                    {
                        InitializeFromPreviousStepData();
                    }
                    else
                    {
                        InitializeTemperatureFromNodes(); // начальные значения температуры горных пород в точках каждой выработки
                        InitializeHumidityFromInputAir(); // исходное значение влагосодержания ВВ для всех выработок равно влагосодержанию InputAirAbsoluteHumidity.
                        InitializeGasConcentrationFromInputAir();
                    }
                    
                    // This snapshot holds only the initial state; the trimming after the loop
                    // removes it.
                    SaveResults();
                    nextSaveTime = Time + ResultsSaveTimeDelta; 
                }
                else
                {
                    // The order is: resample the previous data, shift it one part downstream and
                    // fill the inlet part, apply heat sources, then reconcile temperature with
                    // humidity. Sources act on air that has already moved.
                    InitializeFromPreviousStepData(); // начальные значения точек читаются из НАЧАЛА выработки.
                    PushRibData();
                    ModifyDataUsingSources();
                    CoordinateTemperatureAndAbsoluteHumidity();
                    // Marks that this step changed the data and might not be saved if the loop
                    // ends here.
                    mayBeUnsavedLastStep = true;
                    // When the step is longer than the save interval, this test passes on every
                    // step, so each step is saved.
                    if (Time >= nextSaveTime)
                    {
                        SaveResults();
                        nextSaveTime = Time + ResultsSaveTimeDelta;
                        mayBeUnsavedLastStep = false;
                    }
                }

                Time += _realModelTimeIncrement;
            }
            
            // An unsaved final step is saved at its own time. Time was already advanced past it,
            // so it is moved back first.
            if (mayBeUnsavedLastStep)
            {
                Time -= _realModelTimeIncrement;
                SaveResults();
            }

            // Takes the time back by the same save interval and drops the first snapshot, which
            // holds only the initial state, or with LastResultsSaveTimeDelta the one stamped just
            // before that window. The remaining results keep their order.
            Time -= 1 * ResultsSaveTimeDelta;
            var trueResults = new HeatModelResult[_results.Count - 1];
            Array.Copy(_results.ToArray(), 1, trueResults, 0, _results.Count - 1);
            _results.Clear();
            _results.AddRange(trueResults.ToList());
            
            return true;
        }

        /// <summary>
        /// SaveRibData must run first, because SaveRibPartData fills in the snapshot it appends.
        /// Both read the same Time, so their ItIsTimeToSave checks agree.
        /// </summary>
        private void SaveResults()
        {
            SaveRibData();
            SaveRibPartData();
        }

        /// <summary>
        /// With the default arguments this is the plain end-of-duration test that IsLastIteration
        /// uses; Calculate passes the save interval to allow the extra margin.
        /// </summary>
        private bool CanContinueModeling(double timeStep = 0, int shift = 0)
        {
            if (StopAndSave)
                return false;
            return Time <= StartTime + ModelingDuration + timeStep * shift;
        }

        /// <summary>
        /// True when the next step would pass StartTime + ModelingDuration, even though the main
        /// loop may still run steps in the save margin. Example: start 0, duration 60, step 10 is
        /// true at Time 60 (70 &gt; 60) and false at 50.
        /// </summary>
        private bool IsLastIteration()
        {
            if (!CanContinueModeling())
                return true;
            return Time + _realModelTimeIncrement > StartTime + ModelingDuration;
        }

        /// <summary>
        /// Every rib's extra pressure is reset to zero on each call, so values from earlier steps
        /// never pile up. Each parallel iteration writes only its own rib.
        /// </summary>
        private void SetRibAdditionalPressures()
        {
            var ribs = _net.Ribs.ToList();
            var ribCount = ribs.Count;
            Parallel.For(0, ribCount,
                i =>
                {
                    var rib = ribs[i];
                    rib.AdditionalPressureDelta = 0;
                    if (_calculateAirWeights)
                        rib.AdditionalPressureDelta += CalculateAirWeightPressures(rib);
                });
        }

        /// <summary>
        /// Вычисление депрессии между узлами выработки в ситуации, 
        /// когда выработка соединяет какую-то выработку или ствол шахты с атмосферой.
        /// </summary>
        /// <param name="rib">Виток вентиляционной сети, который должен иметь один тупиковый узел.</param>
        public double CalculateAtmosphereRibWeightPressures(HeatedRib rib)
        {
            // A rib with near-zero length contributes no weight pressure.
            if (Math.Abs(rib.Length) < 0.00001) // метры отношения к этой погрешности не имеют.
                return 0;

            var atmosphereAirDensity = AirDensity;
            var atmosphereAirDensityTt = Math.Abs(AirDensityTemperature - AbsoluteTemperatureZero);

            var fromNode = rib.FromNode;
            var toNode = rib.ToNode;

            var zb = fromNode.Elevation;
            var ze = toNode.Elevation;

            // ModelInputAirT is a public field in °C, converted here to kelvin. Its absolute value
            // is taken, as it is for the reference temperature.
            var atmosphereT = Math.Abs(ModelInputAirT - AbsoluteTemperatureZero);
            // Density at the input air temperature is ρ0·T0/T. For example, 1.292 · 273.15 /
            // 293.15 ≈ 1.2039.
            var k3 = atmosphereAirDensity * (atmosphereAirDensityTt / atmosphereT);

            // Elevation drop times density; positive when the from node is higher. A 100 m drop at
            // the density above gives about 120.4.
            return (zb - ze) * k3;
        }

        /// <summary>
        /// Рассчитывается разность давления, которую необходимо добавить к разности воздушного давления
        /// в начале и конце выработки с учетом того, что температура в выработке может быть не равной температуре на поверхности.
        /// </summary>
        private double CalculateAirWeightPressures(HeatedRib rib)
        {
            var atmosphereAirDensity = AirDensity;
            var atmosphereAirDensityTt = Math.Abs(AirDensityTemperature - AbsoluteTemperatureZero);

            // Atmosphere ribs get a weight term only after the run has saved a snapshot, so the
            // first solve of a run leaves them at zero.
            if (rib.IsAtmosphere)
            {
                if (_results.Count <= 0)
                    return 0;
                
                return CalculateAtmosphereRibWeightPressures(rib);
            }
            
            // если это почему-то уже расчитанная выработка (отладка на гибернейте), то работать с ней нельзя.
            if (Math.Abs(rib.Length) < 0.00001 // метры отношения к этой погрешности не имеют.
                || rib.AirTemperatures == null) 
                return 0;

            double rp = 0;
            // These are the arrays from the previous step, because the flows are solved before
            // CreateRibParts resizes them.
            var cellCount = rib.AirTemperatures.Length;
            var zb = rib.FromNode.Elevation;
            var ze = rib.ToNode.Elevation;
            // Uses the larger of the rib length and the vertical drop, so k2 stays within [-1, 1].
            // For a 50 m rib with an 80 m drop, the length becomes 80 and k2 becomes ±1.
            var ribRealLenght = Math.Abs(ze - zb) <= rib.Length ? rib.Length : Math.Abs(ze - zb);
            var cellLenght = ribRealLenght / cellCount;
            var k2 = (zb - ze) / ribRealLenght;
            // Each part adds its share of the vertical drop times the density at that part's
            // temperature. At a uniform temperature the sum is (zb - ze)·ρ0·T0/T, the same form as
            // the atmosphere case.
            for (var i = 0; i < cellCount; i++)
            {
                var t = Math.Abs(rib.AirTemperatures[i] - AbsoluteTemperatureZero);
                var k3 = atmosphereAirDensity * atmosphereAirDensityTt / t;
                rp += cellLenght * k2 * k3;
            }

            return rp;
        }

        /// <summary>
        /// Records the flow of the last solve so that the persistence terms of the next solve can
        /// compare against it.
        /// </summary>
        private void SavePreviousRibQs()
        {
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                rib.PreviousQ = rib.Q;
            });
        }

        /// <summary>
        /// Inertia term −1.25·L·(Q − Qprev)/(G·A·Δt). Example: L 100, A 10, Δt 10, Q rising from 20
        /// to 30 gives −1250/981 ≈ −1.274. It uses MaxModelTimeIncrement while no step has been
        /// chosen yet, and returns 0 when there is no previous flow or the area is zero.
        /// </summary>
        private double CorrectPressureInRespectToAirPersistance(HeatedRib heatedRib)
        {
            var timeDelta = _realModelTimeIncrement > 0 ? _realModelTimeIncrement : MaxModelTimeIncrement;
            var previousQ = heatedRib.PreviousQ;
            if (!previousQ.HasValue)
                return 0.0;
            var length = heatedRib.Length;
            var crossArea = heatedRib.CrossArea;
            if (crossArea < double.Epsilon)
                return 0.0;
            return -1.25 * length * (heatedRib.Q - previousQ.Value) / (G * crossArea * timeDelta);
        }

        /// <summary>
        /// Derivative of the term above with respect to Q. It does not depend on the flow and uses
        /// the same fallbacks.
        /// </summary>
        private double CorrectPressureDerivativeInRespectToAirPersistance(HeatedRib heatedRib)
        {
            var timeDelta = _realModelTimeIncrement > 0 ? _realModelTimeIncrement : MaxModelTimeIncrement;
            if (!heatedRib.PreviousQ.HasValue)
                return 0.0;
            var length = heatedRib.Length;
            var crossArea = heatedRib.CrossArea;
            if (crossArea < double.Epsilon)
                return 0.0;
            return -1.25 * length / (G * crossArea * timeDelta);
        }

        /// <summary>
        /// True when no final window is set, or when Time is inside that window. With a window set,
        /// the start snapshot is not saved, so the trimming in Calculate removes the first windowed
        /// one.
        /// </summary>
        private bool ItIsTimeToSave()
        {
            return !LastResultsSaveTimeDelta.HasValue || Time >= StartTime + ModelingDuration -
                LastResultsSaveTimeDelta.Value;
        }

        /// <summary>
        /// A NaN flow also counts as still air, so it never reaches the velocity arithmetic.
        /// </summary>
        private bool RibAirIsNotMoving(HeatedRib rib)
        {
            return Math.Abs(rib.Q) < _minQ || Math.Abs(rib.CrossArea) < MinCrossArea || double.IsNaN(rib.Q);
        }

        /// <summary>
        /// Part count is the transit time divided by the step, rounded half to even. Example: L
        /// 200, Q 20, A 10 gives 2 m/s and 100 s, so a 10 s step makes 10 parts; a ratio of 2.5
        /// gives 2 parts and 0.4 gives 1. Atmosphere ribs keep their arrays. The method returns
        /// true in every case.
        /// </summary>
        private bool CreateRibParts(double timeDelta)
        {
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count,
                i =>
                {
                    var rib = ribs[i];
                    if (rib.IsAtmosphere)
                        return; // атмосферные выработки не нужно разделять на части
                    int partCount;
                    if (RibAirIsNotMoving(rib))
                    {
                        partCount = DefaultRibPartCount;
                    }
                    else
                    {
                        // воздух перемещается, поэтому рассчитываем температуру по формулам согласно методике.
                        var rVel = Math.Abs(rib.Q)
                                   / rib.CrossArea; // скорость потока воздуха в выработке в м/с. Направление не учитывается
                        partCount = (int) Math.Round(rib.Length / rVel / timeDelta, 0, MidpointRounding.ToEven);
                        if (partCount == 0)
                            partCount = 1;
                        else if (partCount > MaxRibPartCount)
                            partCount = MaxRibPartCount;
                    }

                    if (partCount <= 0)
                        return;
                    if (_calculateTemperature)
                    {
                        // The current arrays become the Previous ones so
                        // InitializeFromPreviousStepData can resample them into the new arrays,
                        // which start at zero.
                        rib.PreviousAirTemperatures = rib.AirTemperatures;
                        rib.AirTemperatures = null;
                        rib.AirTemperatures = new float[partCount];
                    }

                    if (_calculateGasConcentration)
                    {
                        rib.PreviousGasConcentrations = rib.GasConcentrations;
                        rib.GasConcentrations = null;
                        rib.GasConcentrations = new float[partCount];
                    }

                    if (_calculateHumidity)
                    {
                        rib.PreviousAbsoluteHumidity = rib.AbsoluteHumidity;
                        rib.AbsoluteHumidity = null;
                        rib.AbsoluteHumidity = new float[partCount];
                    }
                });
            return true;
        }

        /// <summary>
        /// Располагаем по выработке значения температуры, равномерно увеличивающиеся (уменьшающиеся) от начала до конца выработки.
        /// </summary>
        public static void InitializeRibTemperature(HeatedRib rib, double startT, double endT)
        {
            // Places n values strictly between the end temperatures, as if the ends were extra
            // points at positions 0 and n+1. With n 3, start 10 and end 50 the parts get (30+50)/4
            // = 20, 30 and 40. A rib without an array is left alone.
            if (rib == null)
                throw new ArgumentNullException(nameof(rib));
            if (rib.AirTemperatures == null)
                return;
            var temperatureCount = rib.AirTemperatures.Length;
            Parallel.For(0, temperatureCount,
                (int i) => { rib.AirTemperatures[i] = (float) ((startT * (temperatureCount - i) + endT * (i + 1)) / (temperatureCount + 1.0)); });
        }

        /// <summary>
        /// Seeds each non-atmosphere rib with a straight run of values between its from-node and
        /// to-node air temperatures.
        /// </summary>
        private void InitializeTemperatureFromNodes()
        {
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (rib.IsAtmosphere)
                    return; // атмосферные выработки температуру горных пород рассчитывать не надо
                var tBegin = rib.FromNode.AirT;
                var tEnd = rib.ToNode.AirT;
                InitializeRibTemperature(rib, tBegin, tEnd);
            });
        }

        /// <summary>
        /// Uses the fixed InputAirAbsoluteHumidity, not the value from the atmosphere variation, so
        /// a varying atmosphere does not affect the seed.
        /// </summary>
        private void InitializeHumidityFromInputAir()
        {
            if (!_calculateHumidity)
                return;
            var inputAirHumidity = (float) InputAirAbsoluteHumidity;
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (rib.IsAtmosphere)
                    return; // атмосферные выработки температуру горных пород рассчитывать не надо
                if (rib.AbsoluteHumidity == null)
                    return;
                for (var i = 0; i < rib.AbsoluteHumidity.Length; i++)
                {
                    rib.AbsoluteHumidity[i] = inputAirHumidity;
                }
            });
        }

        /// <summary>
        /// Every part of every non-atmosphere rib starts at the input gas concentration.
        /// </summary>
        private void InitializeGasConcentrationFromInputAir()
        {
            if (!_calculateGasConcentration)
                return;
            var inputGasConcentration = InputGasConcentration;
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (rib.IsAtmosphere)
                    return; // атмосферные выработки температуру горных пород рассчитывать не надо
                if (rib.GasConcentrations == null)
                    return;
                for (var i = 0; i < rib.GasConcentrations.Length; i++)
                {
                    rib.GasConcentrations[i] = inputGasConcentration;
                }
            });
        }

        /// <summary>
        ///     Получить значение температуры из распределенного набора
        /// </summary>
        /// <param name="oldValues">Value array</param>
        /// <param name="newValueIndex">Index of required value in the array</param>
        /// <param name="newPartCount">New array size</param>
        public static float InterpolateValue(float[] oldValues, int newValueIndex, int newPartCount,
            bool usePreviousStepDataInterpolation)
        {
            // Empty input returns 0, one value is returned as is, and equal lengths map index to
            // index; otherwise one of the two modes below is used.
            var arrayLength = oldValues.Length;
            if (arrayLength == 0)
                return 0;
            if (arrayLength == 1)
                return oldValues[0];
            if (arrayLength == newPartCount)
                return oldValues[newValueIndex];

            // Old values sit at points 0, 1/(n−1), …, 1 and new parts at their centres (i+0.5)/m.
            // Because the centre is always below 1, upperBound never passes n−1. The two
            // neighbours are blended by inverse distance, which equals linear interpolation.
            // Example: old [0, 10, 20], m 4, i 1 gives position 0.375 and (0/0.375 +
            // 10/0.125)/(1/0.375 + 1/0.125) = 7.5.
            if (usePreviousStepDataInterpolation)
            {
                // Interpolate value using formula (15) from the article
                var cellLength = 1.0 / (arrayLength - 1);
                // Position of a required value in the new set using segment [0; 1]
                var valuePosition = (newValueIndex + 0.5) / newPartCount;
                // Current segment number
                var lowerBound = (int) (valuePosition / cellLength);
                var lowerLeftPart = valuePosition - lowerBound * cellLength;
                var upperBound = lowerBound + 1;
                var upperLeftPart = upperBound * cellLength - valuePosition;
                float resultValue;
                // A part that lands exactly on an old point takes that value directly, which
                // avoids dividing by zero.
                if (lowerLeftPart < double.Epsilon)
                {
                    resultValue = oldValues[lowerBound];
                }
                else if (upperLeftPart < double.Epsilon)
                {
                    resultValue = oldValues[upperBound];
                }
                else
                {
                    resultValue = (float) ((oldValues[lowerBound] / lowerLeftPart + oldValues[upperBound] / upperLeftPart) /
                                           (1.0 / lowerLeftPart + 1.0 / upperLeftPart));
                }

                return resultValue;
            }

            // Without interpolation the nearest old sample at or below the scaled index is taken.
            // Example: old length 10, new length 4, index 3 gives 2.5·3 = 7.5, which reads old
            // index 7.
            var rate = (double) arrayLength / newPartCount;
            return oldValues[(int) (rate * newValueIndex)];
        }

        /// <summary>
        /// Outdoor temperature at the current model Time, taken from the variation when one is
        /// active.
        /// </summary>
        private float CurrentInputAirTemperature()
        {
            return _atmosphereVariation == null || _atmosphereVariation.VariationType == VariationTypes.NoVariation
                ? _inputAirTemperature
                : (float) _atmosphereVariation.AirTemperature(Time);
        }

        /// <summary>
        /// With a variation active, the humidity is derived from its relative humidity at Time and
        /// the matching temperature, so both stay in step.
        /// </summary>
        private float CurrentInputAirAbsoluteHumidity()
        {
            return _atmosphereVariation == null || _atmosphereVariation.VariationType == VariationTypes.NoVariation
                ? _inputAirAbsoluteHumidity
                : (float) HeatPhysicsHelper.AbsoluteHumidity(_atmosphereVariation.AirRelativeHumidity(Time),
                    CurrentInputAirTemperature());
        }

        /// <summary>
        /// Copies when the lengths match; otherwise it resamples every part in the mode chosen by
        /// UseDataInterpolation. Both arrays must be non-null.
        /// </summary>
        private void InterpolateArray(float[] initialArray, float[] resultArray)
        {
            var newPartCount = resultArray.Length;
            if (newPartCount != initialArray.Length)
            {
                for (var i = 0; i < newPartCount; i++)
                {
                    resultArray[i] = InterpolateValue(initialArray, i, newPartCount, _useDataInterpolation);
                }
            }
            else
            {
                initialArray.CopyTo(resultArray, 0);
            }
        }

        /// <summary>
        /// For each enabled quantity, the previous array of every non-atmosphere rib is resampled
        /// onto its new array. When there is no previous data, parts are filled with the current
        /// input temperature and humidity, and gas is filled with zero rather than the input
        /// concentration.
        /// </summary>
        private void InitializeFromPreviousStepData()
        {
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (rib.IsAtmosphere)
                    return; // Мы не назначаем атмосферным выработкам никаких температурных значений, потому что им не нужны те значения, которые задают они
                
                if (_calculateTemperature)
                {
                    if (rib.AirTemperatures != null)
                    {
                        if (rib.PreviousAirTemperatures != null && rib.PreviousAirTemperatures.Length > 0)
                        {
                            // задаем при первом запуске, когда ВВ двигается. без этого сравнения сразу пытаемся взять первый элемент при первом запуске.
                            InterpolateArray(rib.PreviousAirTemperatures, rib.AirTemperatures);
                        }
                        else
                        {
                            for (var i = 0; i < rib.AirTemperatures.Length; i++)
                            {
                                rib.AirTemperatures[i] = CurrentInputAirTemperature();
                            }
                        }
                    }
                }

                if (_calculateGasConcentration)
                {
                    if (rib.GasConcentrations != null)
                    {
                        if (rib.PreviousGasConcentrations != null && rib.PreviousGasConcentrations.Length > 0)
                        {
                            InterpolateArray(rib.PreviousGasConcentrations, rib.GasConcentrations);
                        }
                        else
                        {
                            for (var i = 0; i < rib.GasConcentrations.Length; i++)
                            {
                                rib.GasConcentrations[i] = 0;
                            }
                        }
                    }
                }

                if (!CalculateHumidity)
                    return;
                if (rib.AbsoluteHumidity == null)
                    return;
                if (rib.PreviousAbsoluteHumidity != null && rib.PreviousAbsoluteHumidity.Length > 0)
                {
                    InterpolateArray(rib.PreviousAbsoluteHumidity, rib.AbsoluteHumidity);
                }
                else
                {
                    for (var i = 0; i < rib.AbsoluteHumidity.Length; i++)
                    {
                        rib.AbsoluteHumidity[i] = CurrentInputAirAbsoluteHumidity();
                    }
                }
            });
        }

        /// <summary>
        /// Heat sources act only on ribs with moving air unless the source sets UseForZeroQ. Each
        /// source is given the time, the step and whether this is the last step inside the
        /// duration.
        /// </summary>
        private void ModifyDataUsingSources()
        {
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (rib.IsAtmosphere)
                    return; // атмосферным выработкам ничего не нужно делать при расчете источников.
                var sources = rib.HeatSources;
                if (sources == null) return;
                for (int i = sources.Length, j = 0; j < i; j++)
                {
                    var src = sources[j];
                    if (src.UseForZeroQ || !RibAirIsNotMoving(rib))
                        src.ModifyRibData(rib, Time, _realModelTimeIncrement, IsLastIteration());
                }
            });
        }

        /// <summary>
        /// With checking off, this returns MaxModelTimeIncrement. Otherwise it returns the smallest
        /// positive transit time L/v over the ribs, capped by that maximum; transit times of 40 s
        /// and 7 s with a 10 s maximum give 7. A zero flow gives an infinite time, which the dt
        /// &lt; timeDelta test passes over.
        /// </summary>
        private double CalculateTimeDelta()
        {
            if (!CheckModelTimeIncrement)
                return MaxModelTimeIncrement;
            var timeDelta = MaxModelTimeIncrement;
            var timeDeltaLock = new object();
            var ribs = _net.Ribs.ToList();
            var ribCount = ribs.Count;
            Parallel.For(0, ribCount,
                i =>
                {
                    var rib = ribs[i];
                    if (rib.IsAtmosphere)
                        return; // Для атмосферных выработок длина делить не надо.
                    if (Math.Abs(rib.CrossArea) < _minQ || Math.Abs(rib.Length) < MinCrossArea)
                        return;
                    var rVel = Math.Abs(rib.Q) /
                               rib.CrossArea; // скорость потока воздуха в выработке в м/с. Направление не учитывается
                    var dt = rib.Length / rVel;
                    // Ribs run in parallel, so the shared minimum is read and updated under a
                    // lock.
                    lock (timeDeltaLock)
                    {
                        if (dt > 0 && dt < timeDelta)
                            timeDelta = dt;
                    }
                });
            return timeDelta;
        }

        /// <summary>
        /// Runs two separate passes. The first shifts every moving rib by one part in its flow
        /// direction and keeps the part that leaves in the Last fields. The second fills each inlet
        /// part from the Last values of neighbouring ribs, so it has to start only after all the
        /// shifts are done.
        /// </summary>
        private void PushRibData()
        {
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (RibAirIsNotMoving(rib))
                    return; // ВД не двигается
                if (rib.IsAtmosphere)
                    return; // Если выработка атмосферная, то ничего проталкивать не нужно - в ней просто все как есть находится.
                if (_calculateTemperature)
                {
                    if (rib.AirTemperatures != null && rib.AirTemperatures.Length > 0)
                    {
                        var tLen = rib.AirTemperatures.Length;
                        // Positive flow runs from FromNode to ToNode, so data moves toward higher
                        // indices. For example, [a, b, c] becomes [a, a, b] with c kept as the
                        // outgoing value; index 0 is refilled in the second pass.
                        if (rib.Q > 0)
                        { // сдвигаем данные по выработке
                            rib.LastAirTemperature = rib.AirTemperatures[tLen - 1];
                            for (var i = tLen - 1; i > 0; i--)
                            {
                                rib.AirTemperatures[i] = rib.AirTemperatures[i - 1];
                            }
                        }
                        else
                        {
                            // For negative flow the outlet is index 0, and data moves toward lower
                            // indices.
                            rib.LastAirTemperature = rib.AirTemperatures[0];
                            for (var i = 0; i < tLen - 1; i++)
                            {
                                rib.AirTemperatures[i] = rib.AirTemperatures[i + 1];
                            }
                        }
                    }
                }

                if (_calculateGasConcentration)
                {
                    if (rib.GasConcentrations != null && rib.GasConcentrations.Length > 0)
                    {
                        var gcLen = rib.GasConcentrations.Length;
                        if (rib.Q > 0)
                        { // сдвигаем данные по выработке
                            rib.LastGasConcentration = rib.GasConcentrations[gcLen - 1];
                            for (var i = gcLen - 1; i > 0; i--)
                            {
                                rib.GasConcentrations[i] = rib.GasConcentrations[i - 1];
                            }
                        }
                        else
                        {
                            rib.LastGasConcentration = rib.GasConcentrations[0];
                            for (var i = 0; i < gcLen - 1; i++)
                            {
                                rib.GasConcentrations[i] = rib.GasConcentrations[i + 1];
                            }
                        }
                    }
                }

                if (!_calculateHumidity)
                    return;
                if (rib.AbsoluteHumidity == null || rib.AbsoluteHumidity.Length <= 0)
                    return;
                var humLen = rib.AbsoluteHumidity.Length;
                if (rib.Q > 0)
                { // сдвигаем данные по выработке
                    rib.LastAbsoluteHumidity = rib.AbsoluteHumidity[humLen - 1];
                    for (var i = humLen - 1; i > 0; i--)
                    {
                        rib.AbsoluteHumidity[i] = rib.AbsoluteHumidity[i - 1];
                    }
                }
                else
                {
                    rib.LastAbsoluteHumidity = rib.AbsoluteHumidity[0];
                    for (var i = 0; i < humLen - 1; i++)
                    {
                        rib.AbsoluteHumidity[i] = rib.AbsoluteHumidity[i + 1];
                    }
                }
            });

            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[(int)ribIndex];
                // Ribs with still air keep their shifted-in values untouched.
                if (RibAirIsNotMoving(rib))
                    return; // ВД не двигается
                var mustCalculateTemperature = _calculateTemperature && rib.AirTemperatures != null &&
                                               rib.AirTemperatures.Length > 0;
                var mustCalculateGasConcentration = _calculateGasConcentration && rib.GasConcentrations != null &&
                                                    rib.GasConcentrations.Length > 0;
                var mustCalculateHumidity = _calculateHumidity && rib.AbsoluteHumidity != null &&
                                            rib.AbsoluteHumidity.Length > 0;

                // Суммарные рассчеты температуры, влагосодержания и концентрации для проникающей по выработке струи воздуха
                double cumT = 0;
                double cumG = 0;
                double cumH = 0;
                double weightRibQ = 0;
                if (rib.Q > 0)
                {
                    // если выработка атмосферная, то температура атмосферы привносится в выработку
                    if (rib.FromNode.HasAtmosphere)
                    {
                        if (mustCalculateTemperature)
                            rib.AirTemperatures[0] = CurrentInputAirTemperature();
                        if (mustCalculateGasConcentration)
                            rib.GasConcentrations[0] = _inputGasConcentration;
                        if (mustCalculateHumidity)
                            rib.AbsoluteHumidity[0] = CurrentInputAirAbsoluteHumidity();
                    }
                    else
                    {
                        // узел, в котором выработка начинается, не в атмосфере.
                        foreach (HeatedRib inputRib in rib.FromNode.InputRibs.Where(r => r.Id != rib.Id)
                            .Where(r => r.Q >= _minQ))
                        {
                            if (mustCalculateTemperature)
                                cumT += inputRib.LastAirTemperature *
                                        Math.Abs(inputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateGasConcentration)
                                cumG += inputRib.LastGasConcentration *
                                        Math.Abs(inputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateHumidity)
                                cumH += inputRib.LastAbsoluteHumidity *
                                        Math.Abs(inputRib.Q); // просто интегрируем данные по расходу выработки
                            weightRibQ += Math.Abs(inputRib.Q);
                        }

                        foreach (HeatedRib outputRib in rib.FromNode.OutputRibs.Where(r => r.Id != rib.Id)
                            .Where(r => r.Q <= -_minQ))
                        {
                            if (mustCalculateTemperature)
                                cumT += outputRib.LastAirTemperature *
                                        Math.Abs(outputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateGasConcentration)
                                cumG += outputRib.LastGasConcentration *
                                        Math.Abs(outputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateHumidity)
                                cumH += outputRib.LastAbsoluteHumidity *
                                        Math.Abs(outputRib.Q); // просто интегрируем данные по расходу выработки
                            weightRibQ += Math.Abs(outputRib.Q);
                        }

                        // When nothing flows into the node the sum is zero, and the inlet part
                        // keeps the value the shift gave it. Written as !(x > 0), the test also
                        // catches NaN.
                        if (!(weightRibQ > 0))
                            return;
                        if (mustCalculateTemperature)
                            rib.AirTemperatures[0] = (float) (cumT / weightRibQ);
                        if (mustCalculateGasConcentration)
                            rib.GasConcentrations[0] = (float) (cumG / weightRibQ);
                        if (mustCalculateHumidity)
                            rib.AbsoluteHumidity[0] = (float) (cumH / weightRibQ);
                    }
                }
                else
                {
                    // Mirror case for negative flow: the inlet is the last part, at ToNode.
                    if (rib.ToNode.HasAtmosphere)
                    {
                        if (mustCalculateTemperature)
                            rib.AirTemperatures[rib.AirTemperatures.Length - 1] = CurrentInputAirTemperature();
                        if (mustCalculateGasConcentration)
                            rib.GasConcentrations[rib.GasConcentrations.Length - 1] = _inputGasConcentration;
                        if (mustCalculateHumidity)
                            rib.AbsoluteHumidity[rib.AbsoluteHumidity.Length - 1] = CurrentInputAirAbsoluteHumidity();
                    }
                    else
                    {
                        foreach (HeatedRib inputRib in rib.ToNode.InputRibs.Where(r => r.Id != rib.Id)
                            .Where(r => r.Q >= _minQ))
                        {
                            if (mustCalculateTemperature)
                                cumT += inputRib.LastAirTemperature *
                                        Math.Abs(inputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateGasConcentration)
                                cumG += inputRib.LastGasConcentration *
                                        Math.Abs(inputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateHumidity)
                                cumH += inputRib.LastAbsoluteHumidity *
                                        Math.Abs(inputRib.Q); // просто интегрируем данные по расходу выработки
                            weightRibQ += Math.Abs(inputRib.Q);
                        }

                        foreach (HeatedRib outputRib in rib.ToNode.OutputRibs.Where(r => r.Id != rib.Id)
                            .Where(r => r.Q <= -_minQ))
                        {
                            if (mustCalculateTemperature)
                                cumT += outputRib.LastAirTemperature *
                                        Math.Abs(outputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateGasConcentration)
                                cumG += outputRib.LastGasConcentration *
                                        Math.Abs(outputRib.Q); // просто интегрируем данные по расходу выработки
                            if (mustCalculateHumidity)
                                cumH += outputRib.LastAbsoluteHumidity *
                                        Math.Abs(outputRib.Q); // просто интегрируем данные по расходу выработки
                            weightRibQ += Math.Abs(outputRib.Q);
                        }

                        if (!(weightRibQ > 0))
                            return;
                        if (mustCalculateTemperature)
                            rib.AirTemperatures[rib.AirTemperatures.Length - 1] = (float) (cumT / weightRibQ);
                        if (mustCalculateGasConcentration)
                            rib.GasConcentrations[rib.GasConcentrations.Length - 1] = (float) (cumG / weightRibQ);
                        if (mustCalculateHumidity)
                            rib.AbsoluteHumidity[rib.AbsoluteHumidity.Length - 1] = (float) (cumH / weightRibQ);
                    }
                }
            });
        }

        /// <summary>
        /// Runs only when both temperature and humidity are modelled. Each part's temperature and
        /// humidity are corrected together. Ribs are skipped when the lengths of the arrays differ,
        /// which includes any rib whose part count changed this step.
        /// </summary>
        private void CoordinateTemperatureAndAbsoluteHumidity()
        {
            if (!_calculateTemperature || !_calculateHumidity)
                return;
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                if (rib.IsAtmosphere)
                    return; // атмосферные выработки температуру горных пород рассчитывать не надо.
                if (rib.AirTemperatures == null)
                    return;
                if (rib.PreviousAirTemperatures == null)
                    return;
                if (rib.AbsoluteHumidity == null)
                    return;
                // The previous and current temperature arrays must have equal lengths. After a
                // resize this is false, so no correction is done on that step.
                if (rib.AirTemperatures.Length != rib.PreviousAirTemperatures.Length)
                    return;
                if (rib.AirTemperatures.Length != rib.AbsoluteHumidity.Length)
                    return;
                    
                var count = rib.AirTemperatures.Length;
                for (var i = 0; i < count; i++)
                {
                    float newT, newH;
                    HeatPhysicsHelper.CorrectAirTemperatureRegardingHumidityExactly(rib.AirTemperatures[i],
                        rib.AbsoluteHumidity[i], out newT, out newH);
                    rib.AirTemperatures[i] = newT;
                    rib.AbsoluteHumidity[i] = newH;
                }
            });
        }

        /// <summary>
        /// Appends a new snapshot stamped one save interval before Time; for example, Time 30 with
        /// interval 5 gives 25. It records the flow and both node pressures of each non-atmosphere
        /// rib. The dictionary is built in a sequential loop, and a repeated rib Id would make Add
        /// throw.
        /// </summary>
        private void SaveRibData()
        {
            if (!ItIsTimeToSave())
                return;

            var result = new HeatModelResult
            {
                Time = Time - 1 * ResultsSaveTimeDelta,
                RibResults = new Dictionary<Guid, HeatModelRibResult>()
            };
            _results.Add(result);
            var ribs = _net.Ribs.ToList();
            for (var i = 0; i < ribs.Count; i++)
            {
                var rib = ribs[i];
                if (!rib.IsAtmosphere)
                {
                    var ribResult = new HeatModelRibResult()
                    {
                        RibId = rib.Id,
                        AirQ = (float) rib.Q,
                        FromNodeAirPressure = (float?) rib.FromNode.MeasuredAirP,
                        ToNodeAirPressure = (float?) rib.ToNode.MeasuredAirP
                    };
                    result.RibResults.Add(rib.Id, ribResult);
                }
            }
        }

        /// <summary>
        /// Fills the per-part data into the snapshot that SaveRibData just appended. The arrays are
        /// copied, so later steps cannot change saved values. With the limit on, longer arrays are
        /// resampled down; for example, 500 parts with a cap of 100 store 100 values.
        /// </summary>
        private void SaveRibPartData()
        {
            if (!ItIsTimeToSave())
                return;
            var lastResult = _results.Last();
            var ribs = _net.Ribs.ToList();
            Parallel.For(0, ribs.Count, ribIndex =>
            {
                var rib = ribs[ribIndex];
                
                if (rib.IsAtmosphere)
                    return; // атмосферные выработки температуру горных пород рассчитывать не надо.
                
                if (!lastResult.RibResults.ContainsKey(rib.Id))
                    return;
                
                var ribResult = lastResult.RibResults[rib.Id];
                if (_calculateTemperature && rib.AirTemperatures != null)
                {
                    var newArrayLength = rib.AirTemperatures.Length;
                    if (_limitMaxSavedPartCount && newArrayLength > _maxSavedPartCount)
                    {
                        ribResult.AirTemperatures = new float[_maxSavedPartCount];
                        InterpolateArray(rib.AirTemperatures, ribResult.AirTemperatures);
                    }
                    else
                    {
                        ribResult.AirTemperatures = new float[newArrayLength];
                        rib.AirTemperatures.CopyTo(ribResult.AirTemperatures, 0);
                    }
                }

                if (_calculateGasConcentration && rib.GasConcentrations != null)
                {
                    var newArrayLength = rib.GasConcentrations.Length;
                    if (_limitMaxSavedPartCount && newArrayLength > _maxSavedPartCount)
                    {
                        ribResult.GasConcentrations = new float[_maxSavedPartCount];
                        InterpolateArray(rib.GasConcentrations, ribResult.GasConcentrations);
                    }
                    else
                    {
                        ribResult.GasConcentrations = new float[newArrayLength];
                        rib.GasConcentrations.CopyTo(ribResult.GasConcentrations, 0);
                    }
                }

                if (_calculateHumidity && rib.AbsoluteHumidity != null)
                {
                    var newArrayLength = rib.AbsoluteHumidity.Length;
                    if (_limitMaxSavedPartCount && newArrayLength > _maxSavedPartCount)
                    {
                        ribResult.AbsoluteHumidity = new float[_maxSavedPartCount];
                        InterpolateArray(rib.AbsoluteHumidity, ribResult.AbsoluteHumidity);
                    }
                    else
                    {
                        ribResult.AbsoluteHumidity = new float[newArrayLength];
                        rib.AbsoluteHumidity.CopyTo(ribResult.AbsoluteHumidity, 0);
                    }
                }

                // Rock temperatures are copied element by element whatever the calculation flags
                // are, so the snapshot does not share the rib's live grid.
                if (rib.RockTemperature != null)
                {
                    var newRowLenght = rib.RockTemperature.GetLength(0);
                    var newColumnLength = rib.RockTemperature.GetLength(1);
                    ribResult.RockTemperature = new float[newRowLenght, newColumnLength];
                    var arr = ribResult.RockTemperature;
                    var initArr = rib.RockTemperature;
                    for (var row = 0; row < newRowLenght; row++)
                    {
                        for (var col = 0; col < newColumnLength; col++)
                        {
                            arr[row, col] = initArr[row, col];
                        }
                    }
                }

                // ribResult is the object already stored under this key, so this keeps the same
                // entry in place.
                lastResult.RibResults[rib.Id] = ribResult;
            });
        }
    }
}
