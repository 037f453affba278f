namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class DocumentHash : Entity {
        
        private System.Guid documentIdField;
        
        private string documentTypeField;
        
        private System.Guid lgotaCrcField;
        
        private System.Guid prinotoCrcField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Guid DocumentId {
            get {
                return this.documentIdField;
            }
            set {
                this.documentIdField = value;
                this.RaisePropertyChanged("DocumentId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
                this.RaisePropertyChanged("DocumentType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.Guid LgotaCrc {
            get {
                return this.lgotaCrcField;
            }
            set {
                this.lgotaCrcField = value;
                this.RaisePropertyChanged("LgotaCrc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.Guid PrinotoCrc {
            get {
                return this.prinotoCrcField;
            }
            set {
                this.prinotoCrcField = value;
                this.RaisePropertyChanged("PrinotoCrc");
            }
        }
    }
}
