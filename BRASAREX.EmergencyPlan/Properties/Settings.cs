/*
 * Keeps per-user values for several emergency-plan forms: width and height pairs for the
 * rescue-ways management, impact-wave chart, phone book, sensors template and position redactor
 * windows, plus the smoke, not-passable-ribs and ventilation-mode choices of the escape-ways form.
 * Every property reads and writes a string-keyed entry of ApplicationSettingsBase through the
 * indexer and casts it to its declared type, so each key text must match its property name
 * exactly. Values come from the attribute defaults until a stored user value exists. Changes stay
 * in memory until Save is called on Default.
 */
namespace BRASAREX.EmergencyPlan.Properties {
    
    // Сохраняемые размеры окон и выбор пользователя в формах плана ликвидации аварий.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once, on first use of the class, and wrapped by Synchronized for thread-safe
        /// access, so every caller shares this one instance and its in-memory values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns the single instance created above, so a value changed through it is seen by
        /// every other user of Default.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// When no user value is stored, the attribute text is converted to double, so the first
        /// read returns 400. UserScoped makes changes belong to the current user rather than the
        /// application configuration.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double RescueWaysManagementFormWidth {
            get {
                // The cast unboxes the object held by the base class; a key that does not match a
                // defined setting fails only at run time, not at compile time.
                return ((double)(this["RescueWaysManagementFormWidth"]));
            }
            set {
                // Assigning through the indexer changes only the in-memory value and raises the
                // base class's change notification; nothing is written to disk here.
                this["RescueWaysManagementFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double RescueWaysManagementFormHeight {
            get {
                return ((double)(this["RescueWaysManagementFormHeight"]));
            }
            set {
                this["RescueWaysManagementFormHeight"] = value;
            }
        }
        
        /// <summary>
        /// The impact-wave chart defaults to 800 by 600, and the two values are stored and read
        /// independently of each other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double ImpactWaveChartFormWidth {
            get {
                return ((double)(this["ImpactWaveChartFormWidth"]));
            }
            set {
                this["ImpactWaveChartFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double ImpactWaveChartFormHeight {
            get {
                return ((double)(this["ImpactWaveChartFormHeight"]));
            }
            set {
                this["ImpactWaveChartFormHeight"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to False, so the smoke option reads as off until a user value is stored.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool EscapeWaysFormUseSmoke {
            get {
                return ((bool)(this["EscapeWaysFormUseSmoke"]));
            }
            set {
                this["EscapeWaysFormUseSmoke"] = value;
            }
        }
        
        /// <summary>
        /// Also defaults to False and is stored separately from the smoke option.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public bool EscapeWaysFormUseNotPassableRibs {
            get {
                return ((bool)(this["EscapeWaysFormUseNotPassableRibs"]));
            }
            set {
                this["EscapeWaysFormUseNotPassableRibs"] = value;
            }
        }
        
        /// <summary>
        /// The default text is parsed into a Guid on first read, and the getter unboxes that parsed
        /// value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000-0000-0000-0000-000000000000")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Guid EscapeWaysFormVentModeId {
            get {
                return ((global::System.Guid)(this["EscapeWaysFormVentModeId"]));
            }
            set {
                this["EscapeWaysFormVentModeId"] = value;
            }
        }
        
        /// <summary>
        /// The phone book window defaults to 800 by 500, the same as the sensors template window
        /// below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double PhoneBookFormWidth {
            get {
                return ((double)(this["PhoneBookFormWidth"]));
            }
            set {
                this["PhoneBookFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double PhoneBookFormHeight {
            get {
                return ((double)(this["PhoneBookFormHeight"]));
            }
            set {
                this["PhoneBookFormHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double SensorsTemplateFormWidth {
            get {
                return ((double)(this["SensorsTemplateFormWidth"]));
            }
            set {
                this["SensorsTemplateFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double SensorsTemplateFormHeight {
            get {
                return ((double)(this["SensorsTemplateFormHeight"]));
            }
            set {
                this["SensorsTemplateFormHeight"] = value;
            }
        }
        
        /// <summary>
        /// The position redactor has the widest default, 900 by 600.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("900")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double PositionRedactorFormWidth {
            get {
                return ((double)(this["PositionRedactorFormWidth"]));
            }
            set {
                this["PositionRedactorFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double PositionRedactorFormHeight {
            get {
                return ((double)(this["PositionRedactorFormHeight"]));
            }
            set {
                this["PositionRedactorFormHeight"] = value;
            }
        }
    }
}
