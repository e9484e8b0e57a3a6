/*
 * Keeps the last sizes of the rock heat distribution form and the rock heat editor form as
 * user-scoped settings. Each property reads or writes its value by name in the settings store,
 * falling back to its attribute default: 800 by 600 for the distribution form and 600 by 450 for
 * the editor.
 */
namespace BRASAREX.Heat.Properties {
    
    
    /// <summary>
    /// User settings of the heat forms (their last sizes).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// One shared instance, wrapped by ApplicationSettingsBase.Synchronized so that access from
        /// several threads is serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped, so each Windows user keeps a separate value. Changes persist only once Save
        /// is called on the instance.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double RockHeatDistributionFormWidth {
            get {
                // The string key must match the property name, and the cast assumes the stored
                // value is a double.
                return ((double)(this["RockHeatDistributionFormWidth"]));
            }
            set {
                this["RockHeatDistributionFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double RockHeatDistributionFormHeight {
            get {
                return ((double)(this["RockHeatDistributionFormHeight"]));
            }
            set {
                this["RockHeatDistributionFormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double RockHeatEditorFormWidth {
            get {
                return ((double)(this["RockHeatEditorFormWidth"]));
            }
            set {
                this["RockHeatEditorFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public double RockHeatEditorFormHeight {
            get {
                return ((double)(this["RockHeatEditorFormHeight"]));
            }
            set {
                this["RockHeatEditorFormHeight"] = value;
            }
        }
    }
}
