/*
 * Exposes the "Position." settings of the emergency plan as typed properties over a string
 * key-value store. Each getter asks LoadOption for its key and falls back to a built-in default
 * when nothing comes back. Each setter formats the value as text with the invariant culture and
 * passes it to SetOption. The boolean and enum settings also cache the first value read in a
 * nullable field, so later reads skip the store. LoadOption, SetOption and Save all forward to an
 * IOptions resolved from the container on every call. The private constructor leaves the static
 * Default as the only instance, and the caches live on it.
 */
using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Media;


namespace BRASAREX.EmergencyPlan
{
    public class PositionOptions : IOptions
    {
        /// <summary>
        /// The three algorithm and mixture objects are kept in memory only; unlike the properties
        /// below they are never written to or read from the option store.
        /// </summary>
        public ExplosiveMixtureTypeBase ExplosiveMixtureType { get; set; } = new MethaneExplosiveMixtureType();

        /// <summary>
        /// Both the standard and calculator setup start as separate instances of the same energy
        /// setup type, so replacing one does not affect the other.
        /// </summary>
        public StandartAlgorithmExplosionSetupTypeBase StandartAlgorithmExplosionSetupType { get; set; } =
            new StandartAlgorithmExplosionEnergySetupType();
        public StandartAlgorithmExplosionSetupTypeBase CalculatorAlgorithmExplosionSetupType { get; set; } =
            new StandartAlgorithmExplosionEnergySetupType();
        
        /// <summary>
        /// Private so that all callers share Default and therefore share the cached boolean and
        /// enum values.
        /// </summary>
        private PositionOptions() { }

        /// <summary>
        /// A null name throws before any lookup; otherwise the call is forwarded unchanged to the
        /// resolved store.
        /// </summary>
        public string LoadOption(string optionName)
        {
            if (optionName == null)
                throw new ArgumentNullException(nameof(optionName));
            // The store is resolved on every call rather than held in a field; when the container
            // yields no IOptions the result is null and each getter then returns its default.
            var iOptions = IoC.Default.TryGet<IOptions>();
            return iOptions?.LoadOption(optionName);
        }

        /// <summary>
        /// With no IOptions resolved, the write is silently dropped, while cached properties will
        /// still have updated their fields.
        /// </summary>
        public void SetOption(string optionName, string optionValue)
        {
            if (optionName == null)
                throw new ArgumentNullException(nameof(optionName));
            var iOptions = IoC.Default.TryGet<IOptions>();
            iOptions?.SetOption(optionName, optionValue);
        }
        /// <summary>
        /// The setters only call SetOption; writing the store out is left to this method, so
        /// changes made without calling Save may not persist.
        /// </summary>
        public void Save()
        {
            var iOptions = IoC.Default.TryGet<IOptions>();
            iOptions?.Save();
        }

        //радиус обозначения опасного места и других событий
        public double DefaultRadius
        {
            get
            {
                // Null or empty text both fall back to 6.5 mm converted to pixels; any other text
                // must parse as an invariant-culture double, such as "8.5".
                var radius = LoadOption("Position.DefaultRadius");
                return string.IsNullOrEmpty(radius) ? Conversions.FromMmToPixel(6.5) : double.Parse(radius, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.DefaultRadius", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        //цвет обозначения опасного и других событий
        public Color DefaultBorderColor
        {
            get
            {
                var value = LoadOption("Position.DefaultBorderColor");
                // Only null falls back to red; the colour is stored as its packed ARGB integer
                // written as decimal text and rebuilt from that integer.
                if (value == null)
                    value = Colors.Red.ToArgb().ToString(CultureInfo.InvariantCulture);
                return ColorExtensions.FromArgb(int.Parse(value));
            }
            set
            {
                SetOption("Position.DefaultBorderColor", value.ToArgb().ToString(CultureInfo.InvariantCulture));
            }
        }

        //шрифт по умолчанию
        public string DefaultFontFamily
        {
            get
            {
                var value = LoadOption("Position.DefaultFontFamily");
                // Only null selects the built-in font name; an empty stored string is returned as
                // it is.
                return value ?? "GOST type A";
            }
            set
            {
                SetOption("Position.DefaultFontFamily", value);
            }
        }

        //количество взорванных ВУ
        public double ExplosivesMass
        {
            get
            {
                // Only a null lookup gives the default of 100; a stored value such as "250.5" is
                // parsed with the invariant culture, matching how the setter writes it.
                var value = LoadOption("Position.ExplosivesMass");
                return value == null ? 100 : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.ExplosivesMass", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        //теплота взрыва на единицу массы
        public double HeatOfCombustion
        {
            get
            {
                // Falls back to 4.2 when nothing is stored; the value round-trips because the
                // setter writes with the same invariant culture the getter parses with.
                var value = LoadOption("Position.HeatOfCombustion");
                return value == null ? 4.2 : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.HeatOfCombustion", value.ToString(CultureInfo.InvariantCulture));
            }
        }


        //расстояние  до возможного нахождения горюче-взрывчатой смеси
        public int CombustibleMixtureAirDistance
        {
            get
            {
                // Integer setting defaulting to 100; a stored value with a fractional part cannot
                // be read back through int.Parse.
                var value = LoadOption("Position.CombustibleMixtureAirDistance");
                return value == null ? 100 : int.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.CombustibleMixtureAirDistance", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        //интенсивный замусоренности в зоне взрыва
        private bool? _severeClutterInTheExplosionZone;
        /// <summary>
        /// Unlike most cached flags below, a missing or empty value here reads as false, because
        /// only the exact text "True" sets it.
        /// </summary>
        public bool SevereClutterInTheExplosionZone
        {
            get
            {
                // Once set, the cached field is returned without consulting the store again, so
                // changes made to the store by other code are not seen by this instance.
                if (_severeClutterInTheExplosionZone != null)
                    return _severeClutterInTheExplosionZone.Value;

                var value = LoadOption("Position.SevereClutterInTheExplosionZone");
                // The comparison is exact and case-sensitive: bool.ToString writes "True" or
                // "False", and any other text, including "true", reads as false.
                _severeClutterInTheExplosionZone = value == "True";
                return _severeClutterInTheExplosionZone.Value;
            }
            set
            {
                // The cache is updated before the store so the new value is visible at once even
                // if no IOptions is available.
                _severeClutterInTheExplosionZone = value;
                SetOption("Position.SevereClutterInTheExplosionZone", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public int SmokeDistributionMaxDuration
        {
            get
            {
                // The stored key carries a "Dynamic" prefix that the property name lacks; renaming
                // either one changes which stored value is read.
                var value = LoadOption("Position.DynamicSmokeDistributionMaxDuration");
                return value == null ? 60 : int.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.DynamicSmokeDistributionMaxDuration", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public double AirFlowStabilityMaxError
        {
            get
            {
                var value = LoadOption("Position.AirFlowStabilityMaxError");
                // Defaults to 0.001 when unset; the string is parsed with the invariant culture,
                // so "1E-4" or "0.0001" are both accepted.
                return value == null ? 0.001 : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.AirFlowStabilityMaxError", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public int AirFlowStabilityMaxIterationCount
        {
            get
            {
                var value = LoadOption("Position.AirFlowStabilityMaxIterationCount");
                // Defaults to 40 iterations; with AirFlowStabilityMaxError this forms the pair of
                // limits for the airflow stability setting.
                return value == null ? 40 : int.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.AirFlowStabilityMaxIterationCount", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public bool? _drawEscapewaysInsideRibs;
        /// <summary>
        /// Like SevereClutterInTheExplosionZone, a missing value reads as false; assigning the
        /// public backing field directly changes the cached value without touching the store.
        /// </summary>
        public bool DrawEscapewaysInsideRibs
        {
            get
            {
                if (_drawEscapewaysInsideRibs != null)
                    return _drawEscapewaysInsideRibs.Value;

                var value = LoadOption("Position.DrawEscapewaysInsideRibs");
                _drawEscapewaysInsideRibs = value == "True";
                return _drawEscapewaysInsideRibs.Value;
            }
            set
            {
                _drawEscapewaysInsideRibs = value;
                SetOption("Position.DrawEscapewaysInsideRibs", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private bool? _distributeSmokeViaUnusedRibs;
        public bool DistributeSmokeViaUnusedRibs
        {
            get
            {
                if (_distributeSmokeViaUnusedRibs != null)
                    return _distributeSmokeViaUnusedRibs.Value;

                var value = LoadOption("Position.DistributeSmokeViaUnusedRibs");
                // Here null or empty means true, so a fresh store enables this option; only a
                // stored "False" or other non-"True" text turns it off.
                if (!string.IsNullOrEmpty(value))
                    _distributeSmokeViaUnusedRibs = value == "True";
                else
                    _distributeSmokeViaUnusedRibs = true;
                return _distributeSmokeViaUnusedRibs.Value;
            }
            set
            {
                _distributeSmokeViaUnusedRibs = value;
                SetOption("Position.DistributeSmokeViaUnusedRibs", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private bool? _drawSmokeTransparent;

        public bool DrawTransparentSmoke
        {
            get
            {
                if (_drawSmokeTransparent != null)
                {
                    return _drawSmokeTransparent.Value;
                }

                var value = LoadOption("Position.DrawTransparentSmoke");

                // Same pattern as the other default-true flags: an empty store gives true, and the
                // exact text "True" is the only stored value that stays true.
                if (!string.IsNullOrEmpty(value))
                    _drawSmokeTransparent = value == "True";
                else
                    _drawSmokeTransparent = true;

                return _drawSmokeTransparent.Value;
            }
            set
            {
                _drawSmokeTransparent = value;

                // Writes the literals "True"/"False", which are the same strings bool.ToString
                // produces, so both setter styles are read back by the same getter check.
                SetOption("Position.DrawTransparentSmoke", value ? "True" : "False");
            }
        }

        private bool? _automaticBrasarexExport;

        /// <summary>
        /// The key string is kept in one constant so the getter and setter cannot drift apart.
        /// </summary>
        private const string PositionAutomaticBrasarexExportField = "Position.AutomaticBrasarexExport";
        public bool AutomaticBrasarexExport
        {
            get
            {
                if (_automaticBrasarexExport != null)
                {
                    return _automaticBrasarexExport.Value;
                }

                var value = LoadOption(PositionAutomaticBrasarexExportField);
                // An unset export flag reads as true, so automatic export is on until a "False"
                // value is stored.
                if (!string.IsNullOrEmpty(value))
                    _automaticBrasarexExport = value == "True";
                else
                    _automaticBrasarexExport = true;
                return _automaticBrasarexExport.Value;
            }
            set
            {
                _automaticBrasarexExport = value;
                SetOption(PositionAutomaticBrasarexExportField, value ? "True" : "False");
            }
        }

        /// <summary>
        /// Kept as text and parsed at read time, so the default goes through the same
        /// invariant-culture parsing as a stored value and yields 1.6.
        /// </summary>
        public const string DefaultExplosionInitialPressure = "1.6";

        // первоначальное "P<М" для расчета параметров взрыва на момент окончания выброса продуктов детонации в выработки шахты, 
        // которое равно 1.6 

        public double ExplosionInitialPressure
        {
            get
            {
                // Only null triggers the default; both branches parse with the invariant culture,
                // so "1.6" and a stored "2.05" are read the same way.
                var value = LoadOption("Position.ExplosionInitialPressure");
                return value == null ? double.Parse(DefaultExplosionInitialPressure, CultureInfo.InvariantCulture) : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.ExplosionInitialPressure", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Nullable cache for the enum setting; null means the store has not been read yet on this
        /// instance.
        /// </summary>
        private AirflowStabilityAlgorithmTypes? _airflowStabilityAlgorithmType;

        private const string PositionAirflowStabilityAlgorithmTypeField = "Position.AirflowStabilityAlgorithmType";
        public AirflowStabilityAlgorithmTypes AirflowStabilityAlgorithmType
        {
            get
            {
                if (_airflowStabilityAlgorithmType != null)
                {
                    return _airflowStabilityAlgorithmType.Value;
                }

                // Temperature is the result whenever the stored value is null or empty.
                var result = AirflowStabilityAlgorithmTypes.Temperature;

                var value = LoadOption(PositionAirflowStabilityAlgorithmTypeField);
                if (!string.IsNullOrEmpty(value))
                    result = (AirflowStabilityAlgorithmTypes)int.Parse(value, CultureInfo.InvariantCulture);
                _airflowStabilityAlgorithmType = result;
                return result;
            }
            set
            {
                _airflowStabilityAlgorithmType = value;
                // Persisted as the integer, not the enum name, so reordering or renumbering the
                // enum members changes how existing stored values are interpreted.
                string valueString = ((int)value).ToString(CultureInfo.InvariantCulture);
                SetOption(PositionAirflowStabilityAlgorithmTypeField, valueString);
            }
        }

        /// <summary>
        /// The key lives in a constant shared by getter and setter.
        /// </summary>
        private const string PositionFireResistanceAnalysisMinRibAngleField = "Position.FireResistanceAnalysisMinRibAngle";
        // минимальное значение угла между двумя выработками, при котором не учитывается разрушение стенки кровли под воздействием очага пожара
        public double FireResistanceAnalysisMinRibAngle
        {
            get
            {
                var value = LoadOption(PositionFireResistanceAnalysisMinRibAngleField);
                // Returns 5 when the key is absent; only null triggers the default.
                return value == null ? 5 : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionFireResistanceAnalysisMinRibAngleField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        // минимальное критическое "Qmin" для расчета механического воздействия пожара и разрушения выработок 
        // принимается равным 5000 кВт
        public double FindCriticalFirePowerRelease
        {
            get
            {
                var value = LoadOption("Position.FindCriticalFirePowerRelease");
                // When nothing is stored the getter returns 5; a stored value is parsed as an
                // invariant-culture double and returned unchanged.
                return value == null ? 5 : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption("Position.FindCriticalFirePowerRelease", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private bool? _distributeExplosionWaveViaUnusedRibs;
        public bool DistributeExplosionWaveViaUnusedRibs
        {
            get
            {
                // Cached default-true flag: an empty store gives true and the first read is
                // remembered until the setter replaces it.
                if (_distributeExplosionWaveViaUnusedRibs != null)
                    return _distributeExplosionWaveViaUnusedRibs.Value;

                var value = LoadOption("Position.DistributeExplosionWaveViaUnusedRibs");
                if (!string.IsNullOrEmpty(value))
                    _distributeExplosionWaveViaUnusedRibs = value == "True";
                else
                    _distributeExplosionWaveViaUnusedRibs = true;
                return _distributeExplosionWaveViaUnusedRibs.Value;
            }
            set
            {
                _distributeExplosionWaveViaUnusedRibs = value;
                SetOption("Position.DistributeExplosionWaveViaUnusedRibs", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private bool? _critialFirePowerDistributeFireViaUnusedRibs;
        public bool CritialFirePowerDistributeFireViaUnusedRibs
        {
            get
            {
                if (_critialFirePowerDistributeFireViaUnusedRibs != null)
                    return _critialFirePowerDistributeFireViaUnusedRibs.Value;

                // The key spelling matches the property name exactly, so both must be kept in step
                // if either is renamed.
                var value = LoadOption("Position.CritialFirePowerDistributeFireViaUnusedRibs");
                if (!string.IsNullOrEmpty(value))
                    _critialFirePowerDistributeFireViaUnusedRibs = value == "True";
                else
                    _critialFirePowerDistributeFireViaUnusedRibs = true;
                return _critialFirePowerDistributeFireViaUnusedRibs.Value;
            }
            set
            {
                _critialFirePowerDistributeFireViaUnusedRibs = value;
                SetOption("Position.CritialFirePowerDistributeFireViaUnusedRibs", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private bool? _distributeFireViaUnusedRibs;
        public bool DistributeFireViaUnusedRibs
        {
            get
            {
                if (_distributeFireViaUnusedRibs != null)
                    return _distributeFireViaUnusedRibs.Value;

                // Follows the same default-true rule as the smoke and explosion-wave distribution
                // flags.
                var value = LoadOption("Position.DistributeFireViaUnusedRibs");
                if (!string.IsNullOrEmpty(value))
                    _distributeFireViaUnusedRibs = value == "True";
                else
                    _distributeFireViaUnusedRibs = true;
                return _distributeFireViaUnusedRibs.Value;
            }
            set
            {
                _distributeFireViaUnusedRibs = value;
                SetOption("Position.DistributeFireViaUnusedRibs", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private bool? _drawExplosionWaveTransparent;
        public bool DrawTransparentExplosionWave
        {
            get
            {
                if (_drawExplosionWaveTransparent != null)
                {
                    return _drawExplosionWaveTransparent.Value;
                }

                var value = LoadOption("Position.DrawTransparentExplosionWave");

                // Default-true: the explosion wave is drawn transparent unless the store holds
                // text other than "True".
                if (!string.IsNullOrEmpty(value))
                    _drawExplosionWaveTransparent = value == "True";
                else
                    _drawExplosionWaveTransparent = true;

                return _drawExplosionWaveTransparent.Value;
            }
            set
            {
                _drawExplosionWaveTransparent = value;

                SetOption("Position.DrawTransparentExplosionWave", value ? "True" : "False");
            }
        }

        private bool? _showOnlyVisiblePositions;

        /// <summary>
        /// The stored key is shorter than the property name; the constant is what the store sees.
        /// </summary>
        private const string PositionShowOnlyVisibleField = "Position.ShowOnlyVisible";

        public bool ShowOnlyVisiblePositions
        {
            get
            {
                if (_showOnlyVisiblePositions != null)
                {
                    return _showOnlyVisiblePositions.Value;
                }

                var value = LoadOption(PositionShowOnlyVisibleField);

                // Unset means true, so only visible positions are shown until the option is turned
                // off.
                if (!string.IsNullOrEmpty(value))
                    _showOnlyVisiblePositions = value == "True";
                else
                    _showOnlyVisiblePositions = true;

                return _showOnlyVisiblePositions.Value;
            }
            set
            {
                _showOnlyVisiblePositions = value;

                SetOption(PositionShowOnlyVisibleField, value.ToString(CultureInfo.InvariantCulture));
            }
        }


        /// <summary>
        /// Each of the five column widths has its own key, even though the two route columns share
        /// one default value.
        /// </summary>
        private const string PositionBrasarexEventsWidthField = "Position.BrasarexEventsWidth";
        private const string PositionBrasarexExecutorsWidthField = "Position.BrasarexExecutorsWidth";
        private const string PositionBrasarexPathsWidthField = "Position.BrasarexPathsWidth";
        private const string PositionBrasarexFirstRoutesWidthField = "Position.BrasarexFirstRoutesWidth";
        private const string PositionBrasarexSecondRoutesWidthField = "Position.BrasarexSecondRoutesWidth";
        
        private const string PositionBrasarexFontFamilyField = "Position.BrasarexFontFamily";
        private const string PositionBrasarexFontSizeField = "Position.BrasarexFontSize";

        /// <summary>
        /// Built-in widths used when a key is missing or empty; the units are whatever the table
        /// layout consuming these properties expects.
        /// </summary>
        private const double DefaultBrasarexEventsWidth = 21.3;
        private const double DefaultBrasarexExecutorsWidth = 15.4;
        private const double DefaultBrasarexPathsWidth = 26.3;
        private const double DefaultBrasarexRoutesWidth = 18.4;
        private const string DefaultBrasarexFontFamily = "Times New Roman";
        private const string DefaultBrasarexFontSize = "10";


        // размер ячеек в таблицах ПЛС
        // Мероприятия
        public double BrasarexEventsWidth
        {
            get
            {
                var value = LoadOption(PositionBrasarexEventsWidthField);
                // Null and empty both give the default, so an empty stored string does not reach
                // double.Parse here.
                if (string.IsNullOrEmpty(value))
                    return DefaultBrasarexEventsWidth;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionBrasarexEventsWidthField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        // Задействовали
        public double BrasarexExecutorsWidth
        {
            get
            {
                var value = LoadOption(PositionBrasarexExecutorsWidthField);
                if (string.IsNullOrEmpty(value))
                    return DefaultBrasarexExecutorsWidth;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionBrasarexExecutorsWidthField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        // Где находиться
        public double BrasarexPathsWidth
        {
            get
            {
                var value = LoadOption(PositionBrasarexPathsWidthField);
                if (string.IsNullOrEmpty(value))
                    return DefaultBrasarexPathsWidth;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionBrasarexPathsWidthField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        // Спасательные работы
        public double BrasarexFirstRoutesWidth
        {
            get
            {
                var value = LoadOption(PositionBrasarexFirstRoutesWidthField);
                // The first and second route widths both fall back to DefaultBrasarexRoutesWidth,
                // 18.4, but are stored and changed independently.
                if (string.IsNullOrEmpty(value))
                    return DefaultBrasarexRoutesWidth;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionBrasarexFirstRoutesWidthField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        // Если после Р-Д будут находиться люди
        public double BrasarexSecondRoutesWidth
        {
            get
            {
                var value = LoadOption(PositionBrasarexSecondRoutesWidthField);
                // Same fallback as the first routes column: null or empty returns 18.4.
                if (string.IsNullOrEmpty(value))
                    return DefaultBrasarexRoutesWidth;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionBrasarexSecondRoutesWidthField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public string BrasarexFontFamily
        {
            get
            {
                // The null-coalescing operator means only null selects "Times New Roman"; an empty
                // stored string is returned as is.
                return LoadOption(PositionBrasarexFontFamilyField) ?? DefaultBrasarexFontFamily;
            }
            set
            {
                SetOption(PositionBrasarexFontFamilyField, value);
            }
        }

        public int BrasarexFontSize
        {
            get
            {
                var value = LoadOption(PositionBrasarexFontSizeField);
                // Only null is replaced by the default text "10", which then parses to 10; the
                // default is kept as text so it passes through the same parse as a stored value.
                if (value == null)
                    value = DefaultBrasarexFontSize;
                return int.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionBrasarexFontSizeField, value.ToString(CultureInfo.InvariantCulture));
            }
        }


        private bool? _displayTocInExport;
        private const string PositionDisplayTocInExportField = "Position.DisplayTocInExport";

        /// <summary>
        /// The string equality below is intentionally ordinal and case-sensitive, which is why the
        /// analyzer hint is suppressed.
        /// </summary>
        [SuppressMessage("ReSharper", "SpecifyStringComparison")]
        public bool DisplayTocInExport
        {
            get
            {
                if (_displayTocInExport != null)
                {
                    return _displayTocInExport.Value;
                }

                var value = LoadOption(PositionDisplayTocInExportField);

                // Unset gives true, so the table of contents is included in exports by default.
                if (!string.IsNullOrEmpty(value))
                    _displayTocInExport = value == "True";
                else
                    _displayTocInExport = true;
                return _displayTocInExport.Value;
            }
            set
            {
                _displayTocInExport = value;
                SetOption(PositionDisplayTocInExportField, value.ToString(CultureInfo.InvariantCulture));
            }
        }


        private bool? _showEmptyLinesInBrasarex;

        private const string PositionShowEmptyLinesInBrasarexField = "Position.ShowEmptyLinesInBrasarex";

        /// <summary>
        /// Same suppression as above: the exact "True" comparison is the rule for reading every
        /// cached flag.
        /// </summary>
        [SuppressMessage("ReSharper", "SpecifyStringComparison")]
        public bool ShowEmptyLinesInBrasarex
        {
            get
            {
                if (_showEmptyLinesInBrasarex != null)
                {
                    return _showEmptyLinesInBrasarex.Value;
                }

                var value = LoadOption(PositionShowEmptyLinesInBrasarexField);

                if (!string.IsNullOrEmpty(value))
                    _showEmptyLinesInBrasarex = value == "True";
                else
                    _showEmptyLinesInBrasarex = true;
                return _showEmptyLinesInBrasarex.Value;
            }
            set
            {
                _showEmptyLinesInBrasarex = value;
                SetOption(PositionShowEmptyLinesInBrasarexField, value.ToString(CultureInfo.InvariantCulture));
            }
        }



        private bool? _showRouteInOwnBrasarexPage;

        /// <summary>
        /// The key names a rescue party page rather than a route page; existing stored values are
        /// found by this key, not by the property name.
        /// </summary>
        private const string PositionShowRouteInOwnBrasarexPageField = "Position.ShowRescuePartyInOwnBrasarexPage";

        [SuppressMessage("ReSharper", "SpecifyStringComparison")]
        // Выводить участие ВГСЧ каждого отделения по отдельности
        public bool ShowRouteInOwnBrasarexPage
        {
            get
            {
                if (_showRouteInOwnBrasarexPage != null)
                {
                    return _showRouteInOwnBrasarexPage.Value;
                }

                // Default-true: each unit's participation gets its own page unless "False" has
                // been stored.
                var value = LoadOption(PositionShowRouteInOwnBrasarexPageField);

                if (!string.IsNullOrEmpty(value))
                    _showRouteInOwnBrasarexPage = value == "True";
                else
                    _showRouteInOwnBrasarexPage = true;
                return _showRouteInOwnBrasarexPage.Value;
            }
            set
            {
                _showRouteInOwnBrasarexPage = value;
                SetOption(PositionShowRouteInOwnBrasarexPageField, value.ToString(CultureInfo.InvariantCulture));
            }
        }


        /// <summary>
        /// Key and default for the explosion simulation coefficient are kept in constants next to
        /// the property.
        /// </summary>
        private const string PositionExplosionSimulationKValueField = "Position.ExplosionSimulationKValue";

        private const double DefaultExplosionSimulationKValue = 0.3;
        public double ExplosionSimulationKValue
        {
            get
            {
                var value = LoadOption(PositionExplosionSimulationKValueField);
                // Null or empty falls back to 0.3; otherwise the invariant-culture text, such as
                // "0.45", is parsed.
                if (string.IsNullOrEmpty(value))
                    return DefaultExplosionSimulationKValue;
                return double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                SetOption(PositionExplosionSimulationKValueField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// The single shared instance; because the boolean and enum caches are instance fields, all
        /// readers through Default see the same cached values.
        /// </summary>
        public static readonly PositionOptions Default = new PositionOptions();
    }
}
