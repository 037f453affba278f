namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RecipeReestr : Entity {
        
        private System.Guid reestrGuidField;
        
        private bool reestrGuidFieldSpecified;
        
        private System.Guid reestrItemGuidField;
        
        private bool reestrItemGuidFieldSpecified;
        
        private System.Guid reestrItemDetailGuidField;
        
        private bool reestrItemDetailGuidFieldSpecified;
        
        private System.Guid idChequeItemGlobalField;
        
        private bool idChequeItemGlobalFieldSpecified;
        
        private System.DateTime reestrDateField;
        
        private bool reestrDateFieldSpecified;
        
        private string reestrNumberField;
        
        private string reestrStateField;
        
        private string reestrItemDetailStateField;
        
        private System.DateTime deletedField;
        
        private bool deletedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Guid ReestrGuid {
            get {
                return this.reestrGuidField;
            }
            set {
                this.reestrGuidField = value;
                this.RaisePropertyChanged("ReestrGuid");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReestrGuidSpecified {
            get {
                return this.reestrGuidFieldSpecified;
            }
            set {
                this.reestrGuidFieldSpecified = value;
                this.RaisePropertyChanged("ReestrGuidSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.Guid ReestrItemGuid {
            get {
                return this.reestrItemGuidField;
            }
            set {
                this.reestrItemGuidField = value;
                this.RaisePropertyChanged("ReestrItemGuid");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReestrItemGuidSpecified {
            get {
                return this.reestrItemGuidFieldSpecified;
            }
            set {
                this.reestrItemGuidFieldSpecified = value;
                this.RaisePropertyChanged("ReestrItemGuidSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.Guid ReestrItemDetailGuid {
            get {
                return this.reestrItemDetailGuidField;
            }
            set {
                this.reestrItemDetailGuidField = value;
                this.RaisePropertyChanged("ReestrItemDetailGuid");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReestrItemDetailGuidSpecified {
            get {
                return this.reestrItemDetailGuidFieldSpecified;
            }
            set {
                this.reestrItemDetailGuidFieldSpecified = value;
                this.RaisePropertyChanged("ReestrItemDetailGuidSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.Guid IdChequeItemGlobal {
            get {
                return this.idChequeItemGlobalField;
            }
            set {
                this.idChequeItemGlobalField = value;
                this.RaisePropertyChanged("IdChequeItemGlobal");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdChequeItemGlobalSpecified {
            get {
                return this.idChequeItemGlobalFieldSpecified;
            }
            set {
                this.idChequeItemGlobalFieldSpecified = value;
                this.RaisePropertyChanged("IdChequeItemGlobalSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime ReestrDate {
            get {
                return this.reestrDateField;
            }
            set {
                this.reestrDateField = value;
                this.RaisePropertyChanged("ReestrDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReestrDateSpecified {
            get {
                return this.reestrDateFieldSpecified;
            }
            set {
                this.reestrDateFieldSpecified = value;
                this.RaisePropertyChanged("ReestrDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ReestrNumber {
            get {
                return this.reestrNumberField;
            }
            set {
                this.reestrNumberField = value;
                this.RaisePropertyChanged("ReestrNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ReestrState {
            get {
                return this.reestrStateField;
            }
            set {
                this.reestrStateField = value;
                this.RaisePropertyChanged("ReestrState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string ReestrItemDetailState {
            get {
                return this.reestrItemDetailStateField;
            }
            set {
                this.reestrItemDetailStateField = value;
                this.RaisePropertyChanged("ReestrItemDetailState");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public System.DateTime Deleted {
            get {
                return this.deletedField;
            }
            set {
                this.deletedField = value;
                this.RaisePropertyChanged("Deleted");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeletedSpecified {
            get {
                return this.deletedFieldSpecified;
            }
            set {
                this.deletedFieldSpecified = value;
                this.RaisePropertyChanged("DeletedSpecified");
            }
        }
    }
}
