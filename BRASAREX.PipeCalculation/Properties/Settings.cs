/*
 * Keeps the pipe editor's width and height as user-scoped settings, with defaults of 600 and 400,
 * behind one shared synchronized instance.
 */
namespace BRASAREX.PipeCalculation.Properties {
    
    /// <summary>
    /// User settings of the pipe calculation windows (their last sizes).
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so that property access from several threads is
        /// serialized; Default always returns this one wrapper.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double PipeEditorWidth {
            get {
                // When no user value is stored, the default text is converted to double, so the
                // cast unboxes 600.
                return ((double)(this["PipeEditorWidth"]));
            }
            set {
                this["PipeEditorWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        public double PipeEditorHeight {
            get {
                return ((double)(this["PipeEditorHeight"]));
            }
            set {
                this["PipeEditorHeight"] = value;
            }
        }
    }
}
