/*
 * Typed wrapper over ApplicationSettingsBase. Every property reads or writes the entry of the same
 * name through the base indexer and casts it to its own type. Each property is user scoped and has
 * a default written as text in its attribute, which is converted to the property type. Values
 * changed through the setters stay in memory until Save is called on the instance, as Options.Save
 * does after writing the Options entry.
 */
namespace BRASAREX.Properties {
    
    
    /// <summary>
    /// User settings of the main window and the shell's forms, recent files, disabled modules, last installed update.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a synchronized wrapper around the one instance, and Default always
        /// hands out that same instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Main window top edge, 100 by default; together with Left, Width, Height and State it
        /// records the main window's placement.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double MainWindowTop {
            get {
                // The indexer key has to match the entry name exactly; any other key would read a
                // different or absent entry.
                return ((double)(this["MainWindowTop"]));
            }
            set {
                this["MainWindowTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double MainWindowLeft {
            get {
                return ((double)(this["MainWindowLeft"]));
            }
            set {
                this["MainWindowLeft"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1200")]
        public double MainWindowWidth {
            get {
                return ((double)(this["MainWindowWidth"]));
            }
            set {
                this["MainWindowWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double MainWindowHeight {
            get {
                return ((double)(this["MainWindowHeight"]));
            }
            set {
                this["MainWindowHeight"] = value;
            }
        }
        
        /// <summary>
        /// The default text is read as the WindowState member name, so Maximized is returned until
        /// another state is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Maximized")]
        public global::System.Windows.WindowState MainWindowState {
            get {
                return ((global::System.Windows.WindowState)(this["MainWindowState"]));
            }
            set {
                this["MainWindowState"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to True, so the panel container counts as open until another value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool PanelContainerIsOpen {
            get {
                return ((bool)(this["PanelContainerIsOpen"]));
            }
            set {
                this["PanelContainerIsOpen"] = value;
            }
        }
        
        /// <summary>
        /// Width of the panel container, 300 until another value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public double PanelContainerWidth {
            get {
                return ((double)(this["PanelContainerWidth"]));
            }
            set {
                this["PanelContainerWidth"] = value;
            }
        }
        
        /// <summary>
        /// Size of the module activation form, 600 by 450 until other values are saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double ModuleActivationFormWidth {
            get {
                return ((double)(this["ModuleActivationFormWidth"]));
            }
            set {
                this["ModuleActivationFormWidth"] = value;
            }
        }
        
        /// <summary>
        /// Height of the module activation form, paired with ModuleActivationFormWidth.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        public double ModuleActivationFormHeight {
            get {
                return ((double)(this["ModuleActivationFormHeight"]));
            }
            set {
                this["ModuleActivationFormHeight"] = value;
            }
        }
        
        /// <summary>
        /// Size of the shortcut editor form, 700 by 500 by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double ShortcutEditorFormWidth {
            get {
                return ((double)(this["ShortcutEditorFormWidth"]));
            }
            set {
                this["ShortcutEditorFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double ShortcutEditorFormHeight {
            get {
                return ((double)(this["ShortcutEditorFormHeight"]));
            }
            set {
                this["ShortcutEditorFormHeight"] = value;
            }
        }
        
        /// <summary>
        /// The list of recent files is kept as one string, empty by default; splitting it into
        /// entries is up to the code that reads it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RecentFiles {
            get {
                return ((string)(this["RecentFiles"]));
            }
            set {
                this["RecentFiles"] = value;
            }
        }
        
        /// <summary>
        /// Disabled modules share one string in the same way, empty by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DisabledModules {
            get {
                return ((string)(this["DisabledModules"]));
            }
            set {
                this["DisabledModules"] = value;
            }
        }
        
        /// <summary>
        /// The default text is converted to a DateTime, which gives a fixed starting value before
        /// any package date is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime LastInstallPackageDate {
            get {
                return ((global::System.DateTime)(this["LastInstallPackageDate"]));
            }
            set {
                this["LastInstallPackageDate"] = value;
            }
        }
        
        /// <summary>
        /// Type of the last installed package, stored as an int, 0 by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int LastInstallPackageType {
            get {
                return ((int)(this["LastInstallPackageType"]));
            }
            set {
                this["LastInstallPackageType"] = value;
            }
        }
        
        /// <summary>
        /// XML text that Options parses when it is created and rewrites on Save; the empty default
        /// means no stored options.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Options {
            get {
                return ((string)(this["Options"]));
            }
            set {
                this["Options"] = value;
            }
        }
    }
}
