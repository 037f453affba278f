namespace ralraRex.DownloadManager.Common.LgotaDrugstoreServiceReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RemainOutput : Entity {
        
        private string idField;
        
        private string drugstoreIdField;
        
        private string drugstoreNameField;
        
        private string storeIdField;
        
        private string storeNameField;
        
        private string productUnifyIdField;
        
        private string producerNameField;
        
        private string countryNameField;
        
        private string productNameField;
        
        private string productCodeField;
        
        private string productExternalCodeField;
        
        private string mnnField;
        
        private string mnnCodeField;
        
        private string mnnExternalCodeField;
        
        private string trnField;
        
        private string trnCodeField;
        
        private string trnExternalCodeField;
        
        private string cureformField;
        
        private string cureformCodeField;
        
        private string cureformExternalCodeField;
        
        private string dosageField;
        
        private int packageField;
        
        private int denominatorField;
        
        private decimal priceField;
        
        private decimal quantityField;
        
        private string programNameField;
        
        private string contractIdField;
        
        private string contractItemIdField;
        
        private string orderLpuIdField;
        
        private string orderLpuItemIdField;
        
        private string structIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DrugstoreId {
            get {
                return this.drugstoreIdField;
            }
            set {
                this.drugstoreIdField = value;
                this.RaisePropertyChanged("DrugstoreId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DrugstoreName {
            get {
                return this.drugstoreNameField;
            }
            set {
                this.drugstoreNameField = value;
                this.RaisePropertyChanged("DrugstoreName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string StoreId {
            get {
                return this.storeIdField;
            }
            set {
                this.storeIdField = value;
                this.RaisePropertyChanged("StoreId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string StoreName {
            get {
                return this.storeNameField;
            }
            set {
                this.storeNameField = value;
                this.RaisePropertyChanged("StoreName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ProductUnifyId {
            get {
                return this.productUnifyIdField;
            }
            set {
                this.productUnifyIdField = value;
                this.RaisePropertyChanged("ProductUnifyId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ProducerName {
            get {
                return this.producerNameField;
            }
            set {
                this.producerNameField = value;
                this.RaisePropertyChanged("ProducerName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CountryName {
            get {
                return this.countryNameField;
            }
            set {
                this.countryNameField = value;
                this.RaisePropertyChanged("CountryName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
                this.RaisePropertyChanged("ProductName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ProductCode {
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
                this.RaisePropertyChanged("ProductCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string ProductExternalCode {
            get {
                return this.productExternalCodeField;
            }
            set {
                this.productExternalCodeField = value;
                this.RaisePropertyChanged("ProductExternalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string Mnn {
            get {
                return this.mnnField;
            }
            set {
                this.mnnField = value;
                this.RaisePropertyChanged("Mnn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string MnnCode {
            get {
                return this.mnnCodeField;
            }
            set {
                this.mnnCodeField = value;
                this.RaisePropertyChanged("MnnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string MnnExternalCode {
            get {
                return this.mnnExternalCodeField;
            }
            set {
                this.mnnExternalCodeField = value;
                this.RaisePropertyChanged("MnnExternalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Trn {
            get {
                return this.trnField;
            }
            set {
                this.trnField = value;
                this.RaisePropertyChanged("Trn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string TrnCode {
            get {
                return this.trnCodeField;
            }
            set {
                this.trnCodeField = value;
                this.RaisePropertyChanged("TrnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string TrnExternalCode {
            get {
                return this.trnExternalCodeField;
            }
            set {
                this.trnExternalCodeField = value;
                this.RaisePropertyChanged("TrnExternalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string Cureform {
            get {
                return this.cureformField;
            }
            set {
                this.cureformField = value;
                this.RaisePropertyChanged("Cureform");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string CureformCode {
            get {
                return this.cureformCodeField;
            }
            set {
                this.cureformCodeField = value;
                this.RaisePropertyChanged("CureformCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string CureformExternalCode {
            get {
                return this.cureformExternalCodeField;
            }
            set {
                this.cureformExternalCodeField = value;
                this.RaisePropertyChanged("CureformExternalCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
                this.RaisePropertyChanged("Dosage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public int Package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
                this.RaisePropertyChanged("Package");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public int Denominator {
            get {
                return this.denominatorField;
            }
            set {
                this.denominatorField = value;
                this.RaisePropertyChanged("Denominator");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
                this.RaisePropertyChanged("Price");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                this.RaisePropertyChanged("Quantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string ProgramName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
                this.RaisePropertyChanged("ProgramName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ContractId {
            get {
                return this.contractIdField;
            }
            set {
                this.contractIdField = value;
                this.RaisePropertyChanged("ContractId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string ContractItemId {
            get {
                return this.contractItemIdField;
            }
            set {
                this.contractItemIdField = value;
                this.RaisePropertyChanged("ContractItemId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string OrderLpuId {
            get {
                return this.orderLpuIdField;
            }
            set {
                this.orderLpuIdField = value;
                this.RaisePropertyChanged("OrderLpuId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string OrderLpuItemId {
            get {
                return this.orderLpuItemIdField;
            }
            set {
                this.orderLpuItemIdField = value;
                this.RaisePropertyChanged("OrderLpuItemId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string StructId {
            get {
                return this.structIdField;
            }
            set {
                this.structIdField = value;
                this.RaisePropertyChanged("StructId");
            }
        }
    }
}
