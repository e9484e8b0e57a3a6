/*
 * Keeps emergency-plan travel-time settings (an operation type, a smoke coefficient, on/off flags,
 * durations, a flow volume and a movement speed) as named text options, reading and writing them
 * through whatever IOptions the Ninject container resolves. Each getter loads the text for its key
 * and converts it, falling back to a constant when the store returns null or empty text. Each
 * setter converts the value back with invariant culture and hands it to SetOption. The cached
 * fields are filled on the first get or on a set and nothing in the class clears them, so later
 * changes made directly in the store are not seen by those properties on the same instance. Save
 * only forwards to the resolved store.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;
using Ninject.Activation;

namespace BRASAREX.EmergencyPlan
{
    using System.Globalization;
    using static IoC;

    /// <summary>
    /// Travel-time options stored as strings in the application IOptions service, keyed by
    /// "TimeMovement." names. Boolean and operation-type values are cached after the first read;
    /// double values are read from the store on every access.
    /// </summary>
    internal class TimeMovementOptions : IOptions
    {
        #region Constants

        /// <summary>
        /// Fallbacks returned by the double getters when LoadOption gives null or empty text. They
        /// are never written to the store, so an option that was never set keeps following these
        /// constants.
        /// </summary>
        private const double DefaultRespiratorDurationTime = 400d;

        private const double DefaultAssistanceToVictimsTime = 10d;

        private const double DefaultOxygenFlowVolume = 400d;

        private const double DefaultSelfRescuerDurationTime = 60d;

        private const double DefaultMovementSpeed = 1d;

        /// <summary>
        /// Public, unlike the other defaults, so it can be read outside the class. SmokeCoefficient
        /// returns 1.43 when no value is stored.
        /// </summary>
        public const double DefaultSmokeCoefficient = 1.43;

        /// <summary>
        /// Every key shares the "TimeMovement." prefix. Renaming a key leaves any value saved under
        /// the old name unread, and the getter falls back to its default.
        /// </summary>
        private const string TimeMovementOperationTypeField = "TimeMovement.OperationType";

        private const string TimeMovementSmokeCoefficientField = "TimeMovement.SmokeCoefficient";

        private const string TimeMovementConsiderAirTemperatureField= "TimeMovement.ConsiderAirTemperature";

        private const string TimeMovementConsiderRespiratorDurationField = "TimeMovement.ConsiderRespiratorDuration";

        private const string TimeMovementRespiratorDurationTimeField = "TimeMovement.RespiratorDurationTime";

        private const string TimeMovementAssistanceToVictimsField = "TimeMovement.AssistanceToVictims";

        private const string TimeMovementAssistanceToVictimsTimeField = "TimeMovement.AssistanceToVictimsTime";

        private const string TimeMovementConsiderOxygenFlowField = "TimeMovement.ConsiderOxygenFlow";

        private const string TimeMovementOxygenFlowVolumeField = "TimeMovement.OxygenFlowVolume";

        private const string TimeMovementUseInterpolationForRescueGroupsField = "TimeMovement.UseInterpolationForRescueGroups";

        private const string TimeMovementIsManualWorkerSpeedField = "TimeMovement.IsManualWorkerSpeed";

        private const string TimeMovementConsiderSelfRescuerDurationField = "TimeMovement.ConsiderSelfRescuerDuration";

        private const string TimeMovementSelfRescuerDurationTimeField = "TimeMovement.SelfRescuerDurationTime";

        private const string TimeMovementUseInterpolationForWorkersField = "TimeMovement.UseInterpolationForWorkers";

        private const string TimeMovementMovementSpeedField = "TimeMovement.MovementSpeed";
        #endregion
        #region Fields
        /// <summary>
        /// Null means not read yet. The first get fills the field from the store or from a default,
        /// and a set fills it directly. The double settings have no field and so are never cached.
        /// </summary>
        private RescuersOperationType? _operationType;
        private bool? _considerAirTemperature;
        private bool? _considerRespiratorDuration;
        private bool? _assistanceToVictims;
        private bool? _considerOxygenFlow;
        private bool? _useInterpolationForRescueGroups;
        private bool? _isManualWorkerSpeed;
        private bool? _considerSelfRescuerDuration;
        private bool? _useInterpolationForWorkers;

        #endregion

        #region Singleton

        /// <summary>
        /// Created on first access to Default. The implicit constructor is still public, and any
        /// separately built instance keeps its own caches.
        /// </summary>
        private static TimeMovementOptions _default;

        public static TimeMovementOptions Default
        {
            get { return _default ?? (_default = new TimeMovementOptions()); }
        }

        #endregion

        #region IOption

        /// <summary>
        /// Forwards to the IOptions registered in the container; if none is registered, loading
        /// returns null and the getters use their defaults.
        /// </summary>
        public string LoadOption(string optionName)
        {
            if (optionName == null) throw new ArgumentNullException(nameof(optionName));

            // Ninject's TryGet yields null instead of throwing when IOptions cannot be resolved,
            // and the null-conditional call then returns null. The store is looked up again on
            // every call rather than kept.
            var options = IoC.Default.TryGet<IOptions>();
            return options?.LoadOption(optionName);
        }

        public void SetOption(string optionName, string optionValue)
        {
            // A null name throws here. A null value is passed on unchanged to the resolved store.
            if (optionName == null) throw new ArgumentNullException(nameof(optionName));

            var options = IoC.Default.TryGet<IOptions>();
            // With no registered IOptions the value is dropped, but cached boolean settings still
            // keep it for this session.
            options?.SetOption(optionName, optionValue);
        }

        public void Save()
        {
            // With no IOptions registered nothing happens. The cached fields are untouched either
            // way.
            var options = IoC.Default.TryGet<IOptions>();
            options?.Save();
        }

        #endregion

        #region Operation type

        public RescuersOperationType OperationType
        {
            get
            {
                // Once cached, the store is not consulted again, so a different operation type
                // written to the store by other code is not picked up.
                if (_operationType != null)
                {
                    return _operationType.Value;
                }

                // Exploring is used when nothing is stored.
                var value = RescuersOperationType.Exploring;
                var option = LoadOption(TimeMovementOperationTypeField);

                if (!string.IsNullOrEmpty(option))
                {
                    // Enum.Parse accepts the integer text written by the setter as well as a
                    // member name; text that is neither throws.
                    value =
                        (RescuersOperationType)
                            Enum.Parse(typeof(RescuersOperationType), option);
                }

                // The fallback is cached too. For example, an empty store caches Exploring, and no
                // later get re-reads the key.
                _operationType = value;
                return value;
            }
            set
            {
                _operationType = value;
                // Stored as the integer value, so renumbering the enum changes the meaning of
                // saved settings.
                SetOption(TimeMovementOperationTypeField, ((int)value).ToString());

            }
        }

        #endregion

        #region SmokeCoefficient

        public double SmokeCoefficient
        {
            get
            {
                // Missing or empty text gives 1.43. Text that is present but does not parse throws
                // FormatException on every read, because nothing is cached.
                var value = LoadOption(TimeMovementSmokeCoefficientField);
                // Unlike the booleans this is not cached; each read reparses the stored text,
                // which must use a decimal point.
                return string.IsNullOrEmpty(value) ? DefaultSmokeCoefficient : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                // Unlike the duration setters, there is no range check, so zero or a negative
                // coefficient is stored as given.
                SetOption(TimeMovementSmokeCoefficientField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region ConsiderAirTemperature

        public bool ConsiderAirTemperature
        {
            get
            {
                if (_considerAirTemperature != null)
                {
                    return _considerAirTemperature.Value;
                }

                // This runs only on the first get. Null or empty text caches false, fixing that
                // default for the life of the instance.
                var option = LoadOption(TimeMovementConsiderAirTemperatureField);

                if (!string.IsNullOrEmpty(option))
                {
                    // Only the exact text "True" counts as true, matching bool.ToString in the
                    // setter; "true" reads as false.
                    _considerAirTemperature = option == "True";
                }
                else { _considerAirTemperature = false; }

                return _considerAirTemperature.Value;
            }
            set
            {
                _considerAirTemperature = value;
                // bool.ToString gives "True" or "False" whatever the culture, which is exactly the
                // text the getter tests for.
                SetOption(TimeMovementConsiderAirTemperatureField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region ConsiderRespiratorDuration

        /// <summary>
        /// Same read-once pattern as ConsiderAirTemperature: only the exact text "True" is true,
        /// and anything else, including a missing value, caches false.
        /// </summary>
        public bool ConsiderRespiratorDuration
        {
            get
            {
                if (_considerRespiratorDuration != null)
                {
                    return _considerRespiratorDuration.Value;
                }

                var option = LoadOption(TimeMovementConsiderRespiratorDurationField);

                if (!string.IsNullOrEmpty(option))
                {
                    _considerRespiratorDuration = option == "True";
                }
                else { _considerRespiratorDuration = false; }

                return _considerRespiratorDuration.Value;
            }
            set
            {
                _considerRespiratorDuration = value;
                SetOption(TimeMovementConsiderRespiratorDurationField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region RespiratorDurationTime

        public double RespiratorDurationTime
        {
            get
            {
                // With nothing stored this returns 400. A stored "250" returns 250 and is reparsed
                // on each access.
                var value = LoadOption(TimeMovementRespiratorDurationTimeField);
                return string.IsNullOrEmpty(value) ? DefaultRespiratorDurationTime : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                // Negative durations are ignored and the stored value stays; zero is accepted.
                if (value < 0) return;
                // Zero passes the guard above, so setting 0 stores "0" and the getter then returns
                // 0, not 400.
                SetOption(TimeMovementRespiratorDurationTimeField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region AssistanceToVictims

        /// <summary>
        /// Same read-once pattern. A missing value caches false.
        /// </summary>
        public bool AssistanceToVictims
        {
            get
            {
                if (_assistanceToVictims != null)
                {
                    return _assistanceToVictims.Value;
                }

                var option = LoadOption(TimeMovementAssistanceToVictimsField);

                if (!string.IsNullOrEmpty(option))
                {
                    _assistanceToVictims = option == "True";
                }
                else { _assistanceToVictims = false; }

                return _assistanceToVictims.Value;
            }
            set
            {
                _assistanceToVictims = value;
                SetOption(TimeMovementAssistanceToVictimsField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region AssistanceToVictimsTime

        public double AssistanceToVictimsTime
        {
            get
            {
                var value = LoadOption(TimeMovementAssistanceToVictimsTimeField);
                // Falls back to 10 when nothing is stored. Unparsable text throws on each read.
                return string.IsNullOrEmpty(value) ? DefaultAssistanceToVictimsTime : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                // As with RespiratorDurationTime, negatives are dropped and the previously stored
                // value remains.
                if (value < 0) return;
                SetOption(TimeMovementAssistanceToVictimsTimeField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region ConsiderOxygenFlow

        /// <summary>
        /// Same read-once pattern. Only "True" counts, and a missing value caches false.
        /// </summary>
        public bool ConsiderOxygenFlow
        {
            get
            {
                if (_considerOxygenFlow != null)
                {
                    return _considerOxygenFlow.Value;
                }

                var option = LoadOption(TimeMovementConsiderOxygenFlowField);

                if (!string.IsNullOrEmpty(option))
                {
                    _considerOxygenFlow = option == "True";
                }
                else { _considerOxygenFlow = false; }

                return _considerOxygenFlow.Value;
            }
            set
            {
                _considerOxygenFlow = value;
                SetOption(TimeMovementConsiderOxygenFlowField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Not cached. It returns 400 when the key is empty and otherwise parses the stored text
        /// each time.
        /// </summary>
        public double OxygenFlowVolume
        {
            get
            {
                var value = LoadOption(TimeMovementOxygenFlowVolumeField);
                return string.IsNullOrEmpty(value) ? DefaultOxygenFlowVolume : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                // Negative volumes are ignored, and zero is accepted and stored.
                if (value < 0) return;
                SetOption(TimeMovementOxygenFlowVolumeField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region UseInterpolationForRescueGroups

        /// <summary>
        /// This flag and UseInterpolationForWorkers default to true when nothing is stored, while
        /// the other flags default to false. An empty store gives true, a stored "False" gives
        /// false, and a stored "false" also gives false, since only "True" matches.
        /// </summary>
        public bool UseInterpolationForRescueGroups
        {
            get
            {
                if (_useInterpolationForRescueGroups != null)
                {
                    return _useInterpolationForRescueGroups.Value;
                }

                var option = LoadOption(TimeMovementUseInterpolationForRescueGroupsField);

                if (!string.IsNullOrEmpty(option))
                {
                    _useInterpolationForRescueGroups = option == "True";
                }
                else { _useInterpolationForRescueGroups = true; }

                return _useInterpolationForRescueGroups.Value;
            }
            set
            {
                // The cache is set before SetOption, so the new value is returned for the rest of
                // the session even if no IOptions is registered.
                _useInterpolationForRescueGroups = value;
                SetOption(TimeMovementUseInterpolationForRescueGroupsField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region IsManualWorkerSpeed

        /// <summary>
        /// Same read-once pattern. A missing value caches false.
        /// </summary>
        public bool IsManualWorkerSpeed
        {
            get
            {
                if (_isManualWorkerSpeed != null)
                {
                    return _isManualWorkerSpeed.Value;
                }

                var option = LoadOption(TimeMovementIsManualWorkerSpeedField);

                if (!string.IsNullOrEmpty(option))
                {
                    _isManualWorkerSpeed = option == "True";
                }
                else { _isManualWorkerSpeed = false; }

                return _isManualWorkerSpeed.Value;
            }
            set
            {
                _isManualWorkerSpeed = value;
                SetOption(TimeMovementIsManualWorkerSpeedField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region ConsiderSelfRescuerDuration

        /// <summary>
        /// Same read-once pattern. A missing value caches false.
        /// </summary>
        public bool ConsiderSelfRescuerDuration
        {
            get
            {
                if (_considerSelfRescuerDuration != null)
                {
                    return _considerSelfRescuerDuration.Value;
                }

                var option = LoadOption(TimeMovementConsiderSelfRescuerDurationField);

                if (!string.IsNullOrEmpty(option))
                {
                    _considerSelfRescuerDuration = option == "True";
                }
                else { _considerSelfRescuerDuration = false; }

                return _considerSelfRescuerDuration.Value;
            }
            set
            {
                _considerSelfRescuerDuration = value;
                SetOption(TimeMovementConsiderSelfRescuerDurationField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Falls back to 60 when nothing is stored. Each access reparses the stored text.
        /// </summary>
        public double SelfRescuerDurationTime
        {
            get
            {
                var value = LoadOption(TimeMovementSelfRescuerDurationTimeField);
                return string.IsNullOrEmpty(value) ? DefaultSelfRescuerDurationTime : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                // Negative durations are ignored. Zero is stored and later read back as 0 rather
                // than 60.
                if (value < 0) return;
                SetOption(TimeMovementSelfRescuerDurationTimeField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion 

        #region MovementSpeed

        /// <summary>
        /// Скорость движения людей, м/с (по умолчанию 1 м/с, как по горизонтальной выработке в нормативах).
        /// </summary>
        public double MovementSpeed
        {
            get
            {
                // Returns 1 when the key is missing or empty. Otherwise it parses the stored text
                // with a decimal point each time.
                var value = LoadOption(TimeMovementMovementSpeedField);
                return string.IsNullOrEmpty(value) ? DefaultMovementSpeed : double.Parse(value, CultureInfo.InvariantCulture);
            }
            set
            {
                // Zero passes this guard. Setting 0 stores "0", and MovementSpeed then returns 0
                // instead of the default 1.
                if (value < 0) return;
                SetOption(TimeMovementMovementSpeedField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion

        #region UseInterpolationForWorkers

        /// <summary>
        /// Same read-once pattern as UseInterpolationForRescueGroups, with true as the default when
        /// nothing is stored.
        /// </summary>
        public bool UseInterpolationForWorkers
        {
            get
            {
                if (_useInterpolationForWorkers != null)
                {
                    return _useInterpolationForWorkers.Value;
                }

                var option = LoadOption(TimeMovementUseInterpolationForWorkersField);

                if (!string.IsNullOrEmpty(option))
                {
                    _useInterpolationForWorkers = option == "True";
                }
                else { _useInterpolationForWorkers = true; }

                return _useInterpolationForWorkers.Value;
            }
            set
            {
                // Updating the cache first keeps the getter consistent with the last set even when
                // the store drops the value.
                _useInterpolationForWorkers = value;
                SetOption(TimeMovementUseInterpolationForWorkersField, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        #endregion 

    }
}
