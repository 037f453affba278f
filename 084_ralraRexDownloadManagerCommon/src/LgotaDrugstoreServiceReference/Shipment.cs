namespace ralraRex.DownloadManager.Common.LgotaDrugstoreServiceReference {
    using System;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Shipment : Entity {
        
        private long _timestamp;
        
        private string gUIDField;
        
        private long cLIENT_IDField;
        
        private string cONTRACTOR_GUIDField;
        
        private string uNIFY_GUIDField;
        
        private string oPERATIONAL_OFFER_LPU_ITEM_GUIDField;
        
        private string oRDER_LPU_ITEM_GUIDField;
        
        private string iD_GOS_CONTRACT_GOODSField;
        
        private string iD_INVOICE_OUT_GLOBALField;
        
        private string iD_INVOICE_OUT_ITEM_GLOBALField;
        
        private string dOCUMENT_NUMBERField;
        
        private string dOCUMENT_STATEField;
        
        private System.DateTime dOCUMENT_DATEField;
        
        private string cONTRACTORField;
        
        private string sTOREField;
        
        private string pRODUCTField;
        
        private string uNITField;
        
        private string sERIAField;
        
        private int nUMERATORField;
        
        private int dENOMINATORField;
        
        private decimal qUANTITYField;
        
        private decimal qUANTITY_ADDField;
        
        private decimal qUANTITY_SUBField;
        
        private decimal qUANTITY_RESField;
        
        private decimal qUANTITY_REMField;
        
        private string pRICEField;
        
        private string rETAIL_VATField;
        
        private string rETAIL_PRICEField;
        
        private string rETAIL_PRICE_VATField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public long TIMESTAMP {
            get {
                return this._timestamp;
            }
            set {
                this._timestamp = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
                this.RaisePropertyChanged("GUID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long CLIENT_ID {
            get {
                return this.cLIENT_IDField;
            }
            set {
                this.cLIENT_IDField = value;
                this.RaisePropertyChanged("CLIENT_ID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string CONTRACTOR_GUID {
            get {
                return this.cONTRACTOR_GUIDField;
            }
            set {
                this.cONTRACTOR_GUIDField = value;
                this.RaisePropertyChanged("CONTRACTOR_GUID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UNIFY_GUID {
            get {
                return this.uNIFY_GUIDField;
            }
            set {
                this.uNIFY_GUIDField = value;
                this.RaisePropertyChanged("UNIFY_GUID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string OPERATIONAL_OFFER_LPU_ITEM_GUID {
            get {
                return this.oPERATIONAL_OFFER_LPU_ITEM_GUIDField;
            }
            set {
                this.oPERATIONAL_OFFER_LPU_ITEM_GUIDField = value;
                this.RaisePropertyChanged("OPERATIONAL_OFFER_LPU_ITEM_GUID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ORDER_LPU_ITEM_GUID {
            get {
                return this.oRDER_LPU_ITEM_GUIDField;
            }
            set {
                this.oRDER_LPU_ITEM_GUIDField = value;
                this.RaisePropertyChanged("ORDER_LPU_ITEM_GUID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ID_GOS_CONTRACT_GOODS {
            get {
                return this.iD_GOS_CONTRACT_GOODSField;
            }
            set {
                this.iD_GOS_CONTRACT_GOODSField = value;
                this.RaisePropertyChanged("ID_GOS_CONTRACT_GOODS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string ID_INVOICE_OUT_GLOBAL {
            get {
                return this.iD_INVOICE_OUT_GLOBALField;
            }
            set {
                this.iD_INVOICE_OUT_GLOBALField = value;
                this.RaisePropertyChanged("ID_INVOICE_OUT_GLOBAL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string ID_INVOICE_OUT_ITEM_GLOBAL {
            get {
                return this.iD_INVOICE_OUT_ITEM_GLOBALField;
            }
            set {
                this.iD_INVOICE_OUT_ITEM_GLOBALField = value;
                this.RaisePropertyChanged("ID_INVOICE_OUT_ITEM_GLOBAL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string DOCUMENT_NUMBER {
            get {
                return this.dOCUMENT_NUMBERField;
            }
            set {
                this.dOCUMENT_NUMBERField = value;
                this.RaisePropertyChanged("DOCUMENT_NUMBER");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string DOCUMENT_STATE {
            get {
                return this.dOCUMENT_STATEField;
            }
            set {
                this.dOCUMENT_STATEField = value;
                this.RaisePropertyChanged("DOCUMENT_STATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public System.DateTime DOCUMENT_DATE {
            get {
                return this.dOCUMENT_DATEField;
            }
            set {
                this.dOCUMENT_DATEField = value;
                this.RaisePropertyChanged("DOCUMENT_DATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string CONTRACTOR {
            get {
                return this.cONTRACTORField;
            }
            set {
                this.cONTRACTORField = value;
                this.RaisePropertyChanged("CONTRACTOR");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string STORE {
            get {
                return this.sTOREField;
            }
            set {
                this.sTOREField = value;
                this.RaisePropertyChanged("STORE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string PRODUCT {
            get {
                return this.pRODUCTField;
            }
            set {
                this.pRODUCTField = value;
                this.RaisePropertyChanged("PRODUCT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string UNIT {
            get {
                return this.uNITField;
            }
            set {
                this.uNITField = value;
                this.RaisePropertyChanged("UNIT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string SERIA {
            get {
                return this.sERIAField;
            }
            set {
                this.sERIAField = value;
                this.RaisePropertyChanged("SERIA");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public int NUMERATOR {
            get {
                return this.nUMERATORField;
            }
            set {
                this.nUMERATORField = value;
                this.RaisePropertyChanged("NUMERATOR");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public int DENOMINATOR {
            get {
                return this.dENOMINATORField;
            }
            set {
                this.dENOMINATORField = value;
                this.RaisePropertyChanged("DENOMINATOR");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal QUANTITY {
            get {
                return this.qUANTITYField;
            }
            set {
                this.qUANTITYField = value;
                this.RaisePropertyChanged("QUANTITY");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public decimal QUANTITY_ADD {
            get {
                return this.qUANTITY_ADDField;
            }
            set {
                this.qUANTITY_ADDField = value;
                this.RaisePropertyChanged("QUANTITY_ADD");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public decimal QUANTITY_SUB {
            get {
                return this.qUANTITY_SUBField;
            }
            set {
                this.qUANTITY_SUBField = value;
                this.RaisePropertyChanged("QUANTITY_SUB");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public decimal QUANTITY_RES {
            get {
                return this.qUANTITY_RESField;
            }
            set {
                this.qUANTITY_RESField = value;
                this.RaisePropertyChanged("QUANTITY_RES");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public decimal QUANTITY_REM {
            get {
                return this.qUANTITY_REMField;
            }
            set {
                this.qUANTITY_REMField = value;
                this.RaisePropertyChanged("QUANTITY_REM");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string PRICE {
            get {
                return this.pRICEField;
            }
            set {
                this.pRICEField = value;
                this.RaisePropertyChanged("PRICE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string RETAIL_VAT {
            get {
                return this.rETAIL_VATField;
            }
            set {
                this.rETAIL_VATField = value;
                this.RaisePropertyChanged("RETAIL_VAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string RETAIL_PRICE {
            get {
                return this.rETAIL_PRICEField;
            }
            set {
                this.rETAIL_PRICEField = value;
                this.RaisePropertyChanged("RETAIL_PRICE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string RETAIL_PRICE_VAT {
            get {
                return this.rETAIL_PRICE_VATField;
            }
            set {
                this.rETAIL_PRICE_VATField = value;
                this.RaisePropertyChanged("RETAIL_PRICE_VAT");
            }
        }
    }
}
