namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RecipeClient2Sale : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Nullable<System.DateTime> incomeDateField;
        
        private bool incomeDateFieldSpecified;
        
        private System.Nullable<System.DateTime> saleDateField;
        
        private bool saleDateFieldSpecified;
        
        private Item[] detailsField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public System.Nullable<System.DateTime> IncomeDate {
            get {
                return this.incomeDateField;
            }
            set {
                this.incomeDateField = value;
                this.RaisePropertyChanged("IncomeDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IncomeDateSpecified {
            get {
                return this.incomeDateFieldSpecified;
            }
            set {
                this.incomeDateFieldSpecified = value;
                this.RaisePropertyChanged("IncomeDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<System.DateTime> SaleDate {
            get {
                return this.saleDateField;
            }
            set {
                this.saleDateField = value;
                this.RaisePropertyChanged("SaleDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaleDateSpecified {
            get {
                return this.saleDateFieldSpecified;
            }
            set {
                this.saleDateFieldSpecified = value;
                this.RaisePropertyChanged("SaleDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public Item[] Details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
                this.RaisePropertyChanged("Details");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
