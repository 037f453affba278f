namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RecipeClient2 : Entity {
        
        private string seriaField;
        
        private string numberField;
        
        private int documentStateIdField;
        
        private System.Nullable<System.DateTime> documentDateField;
        
        private bool documentDateFieldSpecified;
        
        private System.Nullable<int> causeOfAnnulmentCodeField;
        
        private bool causeOfAnnulmentCodeFieldSpecified;
        
        private string noteField;
        
        private RecipeClient2Issue issueInfoField;
        
        private RecipeClient2Sale saleInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Seria {
            get {
                return this.seriaField;
            }
            set {
                this.seriaField = value;
                this.RaisePropertyChanged("Seria");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
                this.RaisePropertyChanged("Number");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int DocumentStateId {
            get {
                return this.documentStateIdField;
            }
            set {
                this.documentStateIdField = value;
                this.RaisePropertyChanged("DocumentStateId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<System.DateTime> DocumentDate {
            get {
                return this.documentDateField;
            }
            set {
                this.documentDateField = value;
                this.RaisePropertyChanged("DocumentDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentDateSpecified {
            get {
                return this.documentDateFieldSpecified;
            }
            set {
                this.documentDateFieldSpecified = value;
                this.RaisePropertyChanged("DocumentDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<int> CauseOfAnnulmentCode {
            get {
                return this.causeOfAnnulmentCodeField;
            }
            set {
                this.causeOfAnnulmentCodeField = value;
                this.RaisePropertyChanged("CauseOfAnnulmentCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CauseOfAnnulmentCodeSpecified {
            get {
                return this.causeOfAnnulmentCodeFieldSpecified;
            }
            set {
                this.causeOfAnnulmentCodeFieldSpecified = value;
                this.RaisePropertyChanged("CauseOfAnnulmentCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
                this.RaisePropertyChanged("Note");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RecipeClient2Issue IssueInfo {
            get {
                return this.issueInfoField;
            }
            set {
                this.issueInfoField = value;
                this.RaisePropertyChanged("IssueInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public RecipeClient2Sale SaleInfo {
            get {
                return this.saleInfoField;
            }
            set {
                this.saleInfoField = value;
                this.RaisePropertyChanged("SaleInfo");
            }
        }
    }
}
