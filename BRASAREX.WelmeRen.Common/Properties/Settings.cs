/*
 * Keeps per-user sizes of two common dialogs, the element dictionary form and the document
 * selection form, through ApplicationSettingsBase. Each value is stored under the string key used
 * in its property. All callers share the one Default instance.
 */
namespace BRASAREX.WelmeRen.Common.Properties {
    
    
    /// <summary>
    /// User settings of the common dialogs (their last sizes).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so that access from several threads is
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// User-scoped, so every user keeps their own width. Until a user value is saved, the width
        /// is 600 and the matching height is 450.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double ElementDictionaryFormWidth {
            get {
                // The key string must equal the property name, because ApplicationSettingsBase
                // looks values up by property name.
                return ((double)(this["ElementDictionaryFormWidth"]));
            }
            set {
                this["ElementDictionaryFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public double ElementDictionaryFormHeight {
            get {
                return ((double)(this["ElementDictionaryFormHeight"]));
            }
            set {
                this["ElementDictionaryFormHeight"] = value;
            }
        }
        
        /// <summary>
        /// The document selection form defaults to 500 by 400 until a user value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double DocumentSelectionFormWidth {
            get {
                return ((double)(this["DocumentSelectionFormWidth"]));
            }
            set {
                this["DocumentSelectionFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double DocumentSelectionFormHeight {
            get {
                return ((double)(this["DocumentSelectionFormHeight"]));
            }
            set {
                this["DocumentSelectionFormHeight"] = value;
            }
        }
    }
}
