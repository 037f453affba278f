namespace ralraRex.DownloadManager.Common.LgotaDrugstoreServiceReference
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Remain : Entity
    {
        private long _timestamp;

        private long _id_store;

        private string gUIDField;

        private long cONTRACTOR_IDField;

        private string dRUGSTORE_LOT_GUIDField;

        private string uNIFY_GUIDField;

        private string cONTRACT_ITEM_GUIDField;

        private string sUPPLIER_OFFER_ITEM_GUIDField;

        private string aGREEMENT_ITEM_GUIDField;

        private string sTOREField;

        private string sUPPLIERField;

        private string pRODUCTField;

        private string uNITField;

        private string sERIAField;

        private string dOCUMENT_TYPEField;

        private string dOCUMENT_IDField;

        private string dOCUMENT_NUMBERField;

        private string dOCUMENT_ITEM_IDField;

        private System.DateTime dOCUMENT_DATEField;

        private System.DateTime iNVOICE_DATEField;

        private string iNVOICE_NUMBERField;

        private string bARCODEField;

        private int nUMERATORField;

        private int dENOMINATORField;

        private decimal qUANTITY_ADDField;

        private decimal qUANTITY_SUBField;

        private decimal qUANTITY_RESField;

        private decimal qUANTITY_REMField;

        private decimal qUANTITY_INVOICEField;

        private decimal qUANTITY_RETURN_SUPPLIERField;

        private decimal pRODUCER_VATField;

        private decimal pRODUCER_PRICEField;

        private decimal pRODUCER_PRICE_VATField;

        private decimal sUPPLIER_VATField;

        private decimal sUPPLIER_PRICEField;

        private decimal sUPPLIER_PRICE_VATField;

        private decimal rETAIL_VATField;

        private decimal rETAIL_PRICEField;

        private decimal rETAIL_PRICE_VATField;

        private System.DateTime iNTERNAL_INVOICE_DATEField;

        private string iNTERNAL_INVOICE_NUMBERField;

        private long sTORE_IDField;

        private decimal qUANTITY_MOVEMENT_ADDField;

        private decimal qUANTITY_MOVEMENT_SUBField;

        private decimal rEESTR_LOT_PRICEField;

        private decimal mARKUP_SUPPLIERField;

        private decimal mARKUP_DRUGSTOREField;

        private decimal qUANTITY_INVOICE_OUTField;

        private string sTORE_GUIDField;

        private long iD_STORE_FROMField;

        private string sTORE_FROM_GUIDField;

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public long TIMESTAMP
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public long ID_STORE
        {
            get { return _id_store; }
            set { _id_store = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string GUID
        {
            get
            {
                return this.gUIDField;
            }
            set
            {
                this.gUIDField = value;
                this.RaisePropertyChanged("GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public long CONTRACTOR_ID
        {
            get
            {
                return this.cONTRACTOR_IDField;
            }
            set
            {
                this.cONTRACTOR_IDField = value;
                this.RaisePropertyChanged("CONTRACTOR_ID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DRUGSTORE_LOT_GUID
        {
            get
            {
                return this.dRUGSTORE_LOT_GUIDField;
            }
            set
            {
                this.dRUGSTORE_LOT_GUIDField = value;
                this.RaisePropertyChanged("DRUGSTORE_LOT_GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UNIFY_GUID
        {
            get
            {
                return this.uNIFY_GUIDField;
            }
            set
            {
                this.uNIFY_GUIDField = value;
                this.RaisePropertyChanged("UNIFY_GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string CONTRACT_ITEM_GUID
        {
            get
            {
                return this.cONTRACT_ITEM_GUIDField;
            }
            set
            {
                this.cONTRACT_ITEM_GUIDField = value;
                this.RaisePropertyChanged("CONTRACT_ITEM_GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string SUPPLIER_OFFER_ITEM_GUID
        {
            get
            {
                return this.sUPPLIER_OFFER_ITEM_GUIDField;
            }
            set
            {
                this.sUPPLIER_OFFER_ITEM_GUIDField = value;
                this.RaisePropertyChanged("SUPPLIER_OFFER_ITEM_GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string AGREEMENT_ITEM_GUID
        {
            get
            {
                return this.aGREEMENT_ITEM_GUIDField;
            }
            set
            {
                this.aGREEMENT_ITEM_GUIDField = value;
                this.RaisePropertyChanged("AGREEMENT_ITEM_GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string STORE
        {
            get
            {
                return this.sTOREField;
            }
            set
            {
                this.sTOREField = value;
                this.RaisePropertyChanged("STORE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string SUPPLIER
        {
            get
            {
                return this.sUPPLIERField;
            }
            set
            {
                this.sUPPLIERField = value;
                this.RaisePropertyChanged("SUPPLIER");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string PRODUCT
        {
            get
            {
                return this.pRODUCTField;
            }
            set
            {
                this.pRODUCTField = value;
                this.RaisePropertyChanged("PRODUCT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string UNIT
        {
            get
            {
                return this.uNITField;
            }
            set
            {
                this.uNITField = value;
                this.RaisePropertyChanged("UNIT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string SERIA
        {
            get
            {
                return this.sERIAField;
            }
            set
            {
                this.sERIAField = value;
                this.RaisePropertyChanged("SERIA");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string DOCUMENT_TYPE
        {
            get
            {
                return this.dOCUMENT_TYPEField;
            }
            set
            {
                this.dOCUMENT_TYPEField = value;
                this.RaisePropertyChanged("DOCUMENT_TYPE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string DOCUMENT_ID
        {
            get
            {
                return this.dOCUMENT_IDField;
            }
            set
            {
                this.dOCUMENT_IDField = value;
                this.RaisePropertyChanged("DOCUMENT_ID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string DOCUMENT_NUMBER
        {
            get
            {
                return this.dOCUMENT_NUMBERField;
            }
            set
            {
                this.dOCUMENT_NUMBERField = value;
                this.RaisePropertyChanged("DOCUMENT_NUMBER");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string DOCUMENT_ITEM_ID
        {
            get
            {
                return this.dOCUMENT_ITEM_IDField;
            }
            set
            {
                this.dOCUMENT_ITEM_IDField = value;
                this.RaisePropertyChanged("DOCUMENT_ITEM_ID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public System.DateTime DOCUMENT_DATE
        {
            get
            {
                return this.dOCUMENT_DATEField;
            }
            set
            {
                this.dOCUMENT_DATEField = value;
                this.RaisePropertyChanged("DOCUMENT_DATE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public System.DateTime INVOICE_DATE
        {
            get
            {
                return this.iNVOICE_DATEField;
            }
            set
            {
                this.iNVOICE_DATEField = value;
                this.RaisePropertyChanged("INVOICE_DATE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string INVOICE_NUMBER
        {
            get
            {
                return this.iNVOICE_NUMBERField;
            }
            set
            {
                this.iNVOICE_NUMBERField = value;
                this.RaisePropertyChanged("INVOICE_NUMBER");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string BARCODE
        {
            get
            {
                return this.bARCODEField;
            }
            set
            {
                this.bARCODEField = value;
                this.RaisePropertyChanged("BARCODE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public int NUMERATOR
        {
            get
            {
                return this.nUMERATORField;
            }
            set
            {
                this.nUMERATORField = value;
                this.RaisePropertyChanged("NUMERATOR");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public int DENOMINATOR
        {
            get
            {
                return this.dENOMINATORField;
            }
            set
            {
                this.dENOMINATORField = value;
                this.RaisePropertyChanged("DENOMINATOR");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public decimal QUANTITY_ADD
        {
            get
            {
                return this.qUANTITY_ADDField;
            }
            set
            {
                this.qUANTITY_ADDField = value;
                this.RaisePropertyChanged("QUANTITY_ADD");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public decimal QUANTITY_SUB
        {
            get
            {
                return this.qUANTITY_SUBField;
            }
            set
            {
                this.qUANTITY_SUBField = value;
                this.RaisePropertyChanged("QUANTITY_SUB");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public decimal QUANTITY_RES
        {
            get
            {
                return this.qUANTITY_RESField;
            }
            set
            {
                this.qUANTITY_RESField = value;
                this.RaisePropertyChanged("QUANTITY_RES");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public decimal QUANTITY_REM
        {
            get
            {
                return this.qUANTITY_REMField;
            }
            set
            {
                this.qUANTITY_REMField = value;
                this.RaisePropertyChanged("QUANTITY_REM");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public decimal QUANTITY_INVOICE
        {
            get
            {
                return this.qUANTITY_INVOICEField;
            }
            set
            {
                this.qUANTITY_INVOICEField = value;
                this.RaisePropertyChanged("QUANTITY_INVOICE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public decimal QUANTITY_RETURN_SUPPLIER
        {
            get
            {
                return this.qUANTITY_RETURN_SUPPLIERField;
            }
            set
            {
                this.qUANTITY_RETURN_SUPPLIERField = value;
                this.RaisePropertyChanged("QUANTITY_RETURN_SUPPLIER");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public decimal PRODUCER_VAT
        {
            get
            {
                return this.pRODUCER_VATField;
            }
            set
            {
                this.pRODUCER_VATField = value;
                this.RaisePropertyChanged("PRODUCER_VAT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public decimal PRODUCER_PRICE
        {
            get
            {
                return this.pRODUCER_PRICEField;
            }
            set
            {
                this.pRODUCER_PRICEField = value;
                this.RaisePropertyChanged("PRODUCER_PRICE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public decimal PRODUCER_PRICE_VAT
        {
            get
            {
                return this.pRODUCER_PRICE_VATField;
            }
            set
            {
                this.pRODUCER_PRICE_VATField = value;
                this.RaisePropertyChanged("PRODUCER_PRICE_VAT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public decimal SUPPLIER_VAT
        {
            get
            {
                return this.sUPPLIER_VATField;
            }
            set
            {
                this.sUPPLIER_VATField = value;
                this.RaisePropertyChanged("SUPPLIER_VAT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public decimal SUPPLIER_PRICE
        {
            get
            {
                return this.sUPPLIER_PRICEField;
            }
            set
            {
                this.sUPPLIER_PRICEField = value;
                this.RaisePropertyChanged("SUPPLIER_PRICE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public decimal SUPPLIER_PRICE_VAT
        {
            get
            {
                return this.sUPPLIER_PRICE_VATField;
            }
            set
            {
                this.sUPPLIER_PRICE_VATField = value;
                this.RaisePropertyChanged("SUPPLIER_PRICE_VAT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public decimal RETAIL_VAT
        {
            get
            {
                return this.rETAIL_VATField;
            }
            set
            {
                this.rETAIL_VATField = value;
                this.RaisePropertyChanged("RETAIL_VAT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public decimal RETAIL_PRICE
        {
            get
            {
                return this.rETAIL_PRICEField;
            }
            set
            {
                this.rETAIL_PRICEField = value;
                this.RaisePropertyChanged("RETAIL_PRICE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public decimal RETAIL_PRICE_VAT
        {
            get
            {
                return this.rETAIL_PRICE_VATField;
            }
            set
            {
                this.rETAIL_PRICE_VATField = value;
                this.RaisePropertyChanged("RETAIL_PRICE_VAT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public System.DateTime INTERNAL_INVOICE_DATE
        {
            get
            {
                return this.iNTERNAL_INVOICE_DATEField;
            }
            set
            {
                this.iNTERNAL_INVOICE_DATEField = value;
                this.RaisePropertyChanged("INTERNAL_INVOICE_DATE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string INTERNAL_INVOICE_NUMBER
        {
            get
            {
                return this.iNTERNAL_INVOICE_NUMBERField;
            }
            set
            {
                this.iNTERNAL_INVOICE_NUMBERField = value;
                this.RaisePropertyChanged("INTERNAL_INVOICE_NUMBER");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public long STORE_ID
        {
            get
            {
                return this.sTORE_IDField;
            }
            set
            {
                this.sTORE_IDField = value;
                this.RaisePropertyChanged("STORE_ID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public decimal QUANTITY_MOVEMENT_ADD
        {
            get
            {
                return this.qUANTITY_MOVEMENT_ADDField;
            }
            set
            {
                this.qUANTITY_MOVEMENT_ADDField = value;
                this.RaisePropertyChanged("QUANTITY_MOVEMENT_ADD");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public decimal QUANTITY_MOVEMENT_SUB
        {
            get
            {
                return this.qUANTITY_MOVEMENT_SUBField;
            }
            set
            {
                this.qUANTITY_MOVEMENT_SUBField = value;
                this.RaisePropertyChanged("QUANTITY_MOVEMENT_SUB");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public decimal REESTR_LOT_PRICE
        {
            get
            {
                return this.rEESTR_LOT_PRICEField;
            }
            set
            {
                this.rEESTR_LOT_PRICEField = value;
                this.RaisePropertyChanged("REESTR_LOT_PRICE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public decimal MARKUP_SUPPLIER
        {
            get
            {
                return this.mARKUP_SUPPLIERField;
            }
            set
            {
                this.mARKUP_SUPPLIERField = value;
                this.RaisePropertyChanged("MARKUP_SUPPLIER");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public decimal MARKUP_DRUGSTORE
        {
            get
            {
                return this.mARKUP_DRUGSTOREField;
            }
            set
            {
                this.mARKUP_DRUGSTOREField = value;
                this.RaisePropertyChanged("MARKUP_DRUGSTORE");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public decimal QUANTITY_INVOICE_OUT
        {
            get
            {
                return this.qUANTITY_INVOICE_OUTField;
            }
            set
            {
                this.qUANTITY_INVOICE_OUTField = value;
                this.RaisePropertyChanged("QUANTITY_INVOICE_OUT");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string STORE_GUID
        {
            get
            {
                return this.sTORE_GUIDField;
            }
            set
            {
                this.sTORE_GUIDField = value;
                this.RaisePropertyChanged("STORE_GUID");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public long ID_STORE_FROM
        {
            get
            {
                return this.iD_STORE_FROMField;
            }
            set
            {
                this.iD_STORE_FROMField = value;
                this.RaisePropertyChanged("ID_STORE_FROM");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public string STORE_FROM_GUID
        {
            get
            {
                return this.sTORE_FROM_GUIDField;
            }
            set
            {
                this.sTORE_FROM_GUIDField = value;
                this.RaisePropertyChanged("STORE_FROM_GUID");
            }
        }
    }
}
