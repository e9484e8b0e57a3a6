/*
 * Provides airflow settings as typed properties over a string key-value store. Each property turns
 * its value into or out of an invariant-culture string. The read or write goes through LoadOption
 * and SetOption, which hand the call to the IOptions implementation resolved from IoC.Default at
 * the moment of the call. When none is resolved, reads see null and most getters fall back to the
 * default text written in them, while writes and Save do nothing. Five properties also keep the
 * parsed value in a nullable field after the first read, and their setters refresh that field
 * along with the store.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.AirflowProperties
{
	public class AirOptions : BRASAREX.WelmeRen.Common.IOptions
	{
        /// <summary>
        /// Sole instance, because the constructor is private, so every caller shares the cached
        /// fields below.
        /// </summary>
        public static readonly AirOptions Default = new AirOptions();

        /// <summary>
        /// These keys are used by DefaultMaxAirVelocity and
        /// RunAirflowCalculationByChangingVentMode; the other properties spell their keys inline in
        /// both getter and setter.
        /// </summary>
        const string AirDefaultMaxAirVelocityField = "Air.DefaultMaxAirVelocity";
        const string RunAirflowCalculationByChangingVentModeField = "Air.RunAirflowCalculationByChangingVentMode";

        /// <summary>
        /// Read caches, null until the matching getter first runs or its setter is called. Once
        /// filled, reads never go back to the store, so a value written to the same key through
        /// SetOption directly is not seen by the cached property.
        /// </summary>
        double? _airDensity;
        double? _airDirectionArrowSize;
        bool? _airFlowTypeConsideration;
        double? _airFlowTypeConsiderationValue;

        bool? _runAirflowCalculationByChangingVentMode;

        private AirOptions() { }

        /// <summary>
        /// Gives null when no IOptions implementation is resolved, and getters treat that like a
        /// missing value.
        /// </summary>
        public string LoadOption(string optionName)
        {
            if (optionName == null) throw new ArgumentNullException("optionName");

            return IoC.Default.TryGet<BRASAREX.WelmeRen.Common.IOptions>()?.LoadOption(optionName);
        }

        /// <summary>
        /// The null check runs before the resolve, so a null name throws even when no store is
        /// registered; otherwise, with no store, the value is dropped.
        /// </summary>
        public void SetOption(string optionName, string optionValue)
        {
            if (optionName == null) throw new ArgumentNullException("optionName");

            IoC.Default.TryGet<BRASAREX.WelmeRen.Common.IOptions>()?.SetOption(optionName, optionValue);
        }

        public void Save()
        {
            // Forwards to the resolved store and does nothing when none is resolved.
            IoC.Default.TryGet<BRASAREX.WelmeRen.Common.IOptions>()?.Save();
        }

        public double DefaultReducedPressure
        {
            // Only null falls back to the default text. Stored text that is not an
            // invariant-culture number, an empty string included, makes Double.Parse throw
            // FormatException.
            get =>
                Double.Parse(LoadOption("Air.DefaultReducedPressure") ?? "0",
                    CultureInfo.InvariantCulture);
            set =>
                SetOption("Air.DefaultReducedPressure",
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public double AirDensity
        {
            get =>
                _airDensity ?? (double)(_airDensity = Double.Parse(LoadOption("Air.AirDensity") ?? "1.225",
                    CultureInfo.InvariantCulture));
            set
            {
                // The cache is set before the store is written, so the new value is returned
                // afterwards even when no store is resolved and SetOption drops it.
                _airDensity = value;
                SetOption("Air.AirDensity", value.ToString(CultureInfo.InvariantCulture));
            } 
        }

        public double AirDensityTemperature
        {
            get =>
                Double.Parse(LoadOption("Air.AirDensityTemperature") ?? "15",
                    CultureInfo.InvariantCulture);
            set =>
                SetOption("Air.AirDensityTemperature",
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public double DefaultCrossSectionArea
        {
            get =>
                Double.Parse(LoadOption("Air.DefaultCrossSectionArea") ?? "10",
                    CultureInfo.InvariantCulture);
            set =>
                SetOption("Air.DefaultCrossSectionArea",
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public double DefaultMaxAirVelocity
        {
            get =>
                Double.Parse(LoadOption(AirDefaultMaxAirVelocityField) ?? "15",
                    CultureInfo.InvariantCulture);
            set =>
                SetOption(AirDefaultMaxAirVelocityField,
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public double DefaultAlpha
        {
            get =>
                Double.Parse(LoadOption("Air.DefaultAlpha") ?? "0.004426",
                    CultureInfo.InvariantCulture);
            set =>
                SetOption("Air.DefaultAlpha",
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public double DefaultFanDiameter
        {
            get =>
                Double.Parse(LoadOption("Air.DefaultVentilatorDiameter") ?? "1.7",
                    CultureInfo.InvariantCulture);
            set =>
                SetOption("Air.DefaultVentilatorDiameter",
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public int DefaultFanMaxSpeed
        {
            // Integer parse: a stored value such as "600.5" throws instead of rounding.
            get => Int32.Parse(LoadOption("Air.DefaultMaxVentilatorSpeed") ?? "600",
                CultureInfo.InvariantCulture);
            set => SetOption("Air.DefaultMaxVentilatorSpeed",
                value.ToString(CultureInfo.InvariantCulture));
        }

        public double DefaultConfusorLength
        {
            get => Double.Parse(LoadOption("Air.DefaultConfusorLength") ?? "1",
                CultureInfo.InvariantCulture);
            set =>
                SetOption("Air.DefaultConfusorLength",
                    value.ToString(CultureInfo.InvariantCulture));
        }

        public string DefaultFansStr
        {
            get => LoadOption("Air.DefaultVentilatorsStr");
            set => SetOption("Air.DefaultVentilatorsStr", value);
        }

        public double KilowattHourPrice
        {
            get =>
                Double.Parse(LoadOption("Air.KilowattHourPrice") ?? "3",
                    CultureInfo.InvariantCulture);
            // Negative input is stored as 0; for example, setting -5 writes "0", and NaN also
            // fails value > 0 and becomes 0. The getter does not clamp, so a negative written
            // straight to the key is read back as is.
            set =>
                SetOption("Air.KilowattHourPrice",
                    (value > 0 ? value : 0).ToString(CultureInfo.InvariantCulture));
        }

        public string CurrencyName
        {
            // A stored non-empty name wins. Otherwise, with no language object, the fallback is
            // "р"; with one, English gives "$" and any other language gives "р".
            get =>
                LoadOption("Air.CurrencyName") is { } name && name.Length > 0
                    ? name
                    : (BRASAREX.WelmeRen.Common.IoC.Language == null
                        ? "р"
                        : BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "$" : "р");

            // Null is stored as an empty string, which the getter treats as unset and replaces
            // with the language fallback.
            set => SetOption("Air.CurrencyName", value ?? "");
        }

        public double AirDirectionArrowSize
        {
            get =>
                _airDirectionArrowSize ?? (double)(_airDirectionArrowSize = Double.Parse(LoadOption("Air.AirDirectionArrowSize") ?? "1",
                    CultureInfo.InvariantCulture));
            set
            {
                _airDirectionArrowSize = value;
                SetOption("Air.AirDirectionArrowSize", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public double DefaultAirTemperature
        {
            // Its key carries the Heat. prefix, unlike the Air. keys used by the rest of this
            // class.
            get => Double.Parse(LoadOption("Heat.DefaultAirTemperature") ?? "20",
                CultureInfo.InvariantCulture);
            set => SetOption("Heat.DefaultAirTemperature",
                value.ToString(CultureInfo.InvariantCulture));
        }

        public bool DisplaySecondsInDates
        {
            // This is an exact, case-sensitive match with "True", which is what bool.ToString
            // writes in the setter. A missing key or any other text reads as false.
            get => (LoadOption("Air.DisplaySecondsInDates") == "True");
            set => SetOption("Air.DisplaySecondsInDates", value.ToString());
        }

        public bool AirFlowTypeConsideration
        {
            // Boolean.Parse ignores case, unlike the string check in DisplaySecondsInDates, and
            // throws on text that is neither true nor false; a missing key means false.
            get =>
                _airFlowTypeConsideration ?? (bool)(_airFlowTypeConsideration = Boolean.Parse(LoadOption("Air.AirFlowTypeConsideration") ?? "false"));
            set
            {
                _airFlowTypeConsideration = value;
                SetOption("Air.AirFlowTypeConsideration", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public double AirFlowTypeConsiderationValue
        {
            get =>
                _airFlowTypeConsiderationValue ?? (double)(_airFlowTypeConsiderationValue = Double.Parse(LoadOption("Air.AirFlowTypeConsiderationValue") ?? "0",
                    CultureInfo.InvariantCulture));
            set
            {
                _airFlowTypeConsiderationValue = value;
                SetOption("Air.AirFlowTypeConsiderationValue",
                    value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public bool RunAirflowCalculationByChangingVentMode
        {
            // Null or empty stored text means true, so the option is on until set otherwise. Any
            // other text except exactly "True" reads false. For example, stored "true" gives false
            // here, while Boolean.Parse in AirFlowTypeConsideration would give true.
            get =>
                _runAirflowCalculationByChangingVentMode ?? (bool)(
                    (_runAirflowCalculationByChangingVentMode =
                        LoadOption(RunAirflowCalculationByChangingVentModeField) is { } str && str.Length > 0
                            ? str == "True"
                            : true));
            set
            {
                _runAirflowCalculationByChangingVentMode = value;
                SetOption(RunAirflowCalculationByChangingVentModeField, value.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
