namespace BRASAREX.EmergencyPlan {
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("Positions", Namespace="http://tempuri.org/Positions11.xsd", IsNullable=false)]
    public partial class Positions11 {
        
        private Positions11Position[] positionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Position")]
        public Positions11Position[] Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Positions11.xsd")]
    public partial class Positions11Position {
        
        private string typeField;
        
        private string nameField;
        
        private string descriptionField;
        
        private string precautionField;
        
        private string common_departureField;
        
        private string common_accidentField;
        
        private string common_startDangerField;
        
        private string common_evacField;
        
        private string common_safeDirectionField;
        
        private Positions11PositionRouteSetting[] routesField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string precaution {
            get {
                return this.precautionField;
            }
            set {
                this.precautionField = value;
            }
        }
        
        /// <remarks/>
        public string common_departure {
            get {
                return this.common_departureField;
            }
            set {
                this.common_departureField = value;
            }
        }
        
        /// <remarks/>
        public string common_accident {
            get {
                return this.common_accidentField;
            }
            set {
                this.common_accidentField = value;
            }
        }
        
        /// <remarks/>
        public string common_startDanger {
            get {
                return this.common_startDangerField;
            }
            set {
                this.common_startDangerField = value;
            }
        }
        
        /// <remarks/>
        public string common_evac {
            get {
                return this.common_evacField;
            }
            set {
                this.common_evacField = value;
            }
        }
        
        /// <remarks/>
        public string common_safeDirection {
            get {
                return this.common_safeDirectionField;
            }
            set {
                this.common_safeDirectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Positions11PositionRouteSetting", IsNullable=false)]
        public Positions11PositionRouteSetting[] Routes {
            get {
                return this.routesField;
            }
            set {
                this.routesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://tempuri.org/Positions11.xsd")]
    public partial class Positions11PositionRouteSetting {
        
        private int indexField;
        
        private bool hidePathDataField;
        
        /// <remarks/>
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        public bool HidePathData {
            get {
                return this.hidePathDataField;
            }
            set {
                this.hidePathDataField = value;
            }
        }
    }
}
