namespace BRASAREX.AirflowCalculation.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double BulkheadPermeabilityFormWidth {
            get {
                return ((double)(this["BulkheadPermeabilityFormWidth"]));
            }
            set {
                this["BulkheadPermeabilityFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double BulkheadPermeabilityFormHeight {
            get {
                return ((double)(this["BulkheadPermeabilityFormHeight"]));
            }
            set {
                this["BulkheadPermeabilityFormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double CrossSectionTypesFormWidth {
            get {
                return ((double)(this["CrossSectionTypesFormWidth"]));
            }
            set {
                this["CrossSectionTypesFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double CrossSectionTypesFormHeight {
            get {
                return ((double)(this["CrossSectionTypesFormHeight"]));
            }
            set {
                this["CrossSectionTypesFormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double GasConcentrationChartFormWidth {
            get {
                return ((double)(this["GasConcentrationChartFormWidth"]));
            }
            set {
                this["GasConcentrationChartFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double GasConcentrationChartFormHeight {
            get {
                return ((double)(this["GasConcentrationChartFormHeight"]));
            }
            set {
                this["GasConcentrationChartFormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double PressureChartFormWidth {
            get {
                return ((double)(this["PressureChartFormWidth"]));
            }
            set {
                this["PressureChartFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double PressureChartFormHeight {
            get {
                return ((double)(this["PressureChartFormHeight"]));
            }
            set {
                this["PressureChartFormHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("700")]
        public double RibTypeFormWidth {
            get {
                return ((double)(this["RibTypeFormWidth"]));
            }
            set {
                this["RibTypeFormWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public double RibTypesFormHeight {
            get {
                return ((double)(this["RibTypesFormHeight"]));
            }
            set {
                this["RibTypesFormHeight"] = value;
            }
        }
    }
}
