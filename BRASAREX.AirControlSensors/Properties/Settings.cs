/*
 * Keeps the sensor selector window's width and height as user-scoped settings, with defaults of
 * 400 and 500. Both are read and written through one shared synchronized instance, reached through
 * Default.
 */
namespace BRASAREX.AirControlSensors {
    
    /// <summary>
    /// User settings of the sensor selector window (its last size).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// ApplicationSettingsBase.Synchronized wraps the single instance so that reads and writes
        /// from different threads go through a lock.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double AirControlSensorSelectorFormWidth {
            get {
                // The indexer key must equal the property name, and the stored object is unboxed
                // straight to double.
                return ((double)(this["AirControlSensorSelectorFormWidth"]));
            }
            set {
                // Assigning changes only the in-memory value; as with any ApplicationSettingsBase,
                // it is persisted only when Save is called.
                this["AirControlSensorSelectorFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double AirControlSensorSelectorFormHeight {
            get {
                return ((double)(this["AirControlSensorSelectorFormHeight"]));
            }
            set {
                this["AirControlSensorSelectorFormHeight"] = value;
            }
        }
    }
}
