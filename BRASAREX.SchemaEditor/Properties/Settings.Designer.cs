namespace BRASAREX.SchemaEditor.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double SelectionFilteringFormWidth {
            get {
                return ((double)(this["SelectionFilteringFormWidth"]));
            }
            set {
                this["SelectionFilteringFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("350")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double SelectionFilteringFormHeight {
            get {
                return ((double)(this["SelectionFilteringFormHeight"]));
            }
            set {
                this["SelectionFilteringFormHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("810")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double SettingUnitsFormWidth {
            get {
                return ((double)(this["SettingUnitsFormWidth"]));
            }
            set {
                this["SettingUnitsFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double SettingUnitsFormHeight {
            get {
                return ((double)(this["SettingUnitsFormHeight"]));
            }
            set {
                this["SettingUnitsFormHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("440")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double ExportRibDataFormWidth {
            get {
                return ((double)(this["ExportRibDataFormWidth"]));
            }
            set {
                this["ExportRibDataFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("580")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double ExportRibDataFormHeight {
            get {
                return ((double)(this["ExportRibDataFormHeight"]));
            }
            set {
                this["ExportRibDataFormHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double EconomicCostsFormWidth {
            get {
                return ((double)(this["EconomicCostsFormWidth"]));
            }
            set {
                this["EconomicCostsFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("400")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double EconomicCostsFormHeight {
            get {
                return ((double)(this["EconomicCostsFormHeight"]));
            }
            set {
                this["EconomicCostsFormHeight"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double EconomicCostsRibItemTemplatesFormWidth {
            get {
                return ((double)(this["EconomicCostsRibItemTemplatesFormWidth"]));
            }
            set {
                this["EconomicCostsRibItemTemplatesFormWidth"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("450")]
        [global::System.Configuration.UserScopedSettingAttribute()]
        public double EconomicCostsRibItemTemplatesFormHeight {
            get {
                return ((double)(this["EconomicCostsRibItemTemplatesFormHeight"]));
            }
            set {
                this["EconomicCostsRibItemTemplatesFormHeight"] = value;
            }
        }
    }
}
