/*
 * Keeps the import form's last width and height as per-user settings, 600 by 450 until they are
 * changed.
 */
namespace BRASAREX.CadIntegration.Properties {
    
    
    /// <summary>
    /// User settings of the import form (its last size).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// All callers share this one instance, which is wrapped by
        /// ApplicationSettingsBase.Synchronized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped, so each user keeps a separate value that starts from the default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double ImportOptionsFormWidth {
            get {
                // Values are stored under the property's own name as the key and unboxed to double
                // on read.
                return ((double)(this["ImportOptionsFormWidth"]));
            }
            set {
                this["ImportOptionsFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public double ImportOptionsFormHeight {
            get {
                return ((double)(this["ImportOptionsFormHeight"]));
            }
            set {
                this["ImportOptionsFormHeight"] = value;
            }
        }
    }
}
