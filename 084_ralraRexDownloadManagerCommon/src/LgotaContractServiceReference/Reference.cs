namespace ralraRex.DownloadManager.Common.LgotaContractServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GosContract : Entity {
        
        private string idGosContractField;
        
        private string nameField;
        
        private Contractor contractorField;
        
        private System.DateTime dateField;
        
        private bool dateFieldSpecified;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime endDateField;
        
        private bool endDateFieldSpecified;
        
        private decimal summField;
        
        private string commentField;
        
        private System.DateTime dateDeletedField;
        
        private bool dateDeletedFieldSpecified;
        
        private System.DateTime dateModifiedField;
        
        private bool dateModifiedFieldSpecified;
        
        private string codeField;
        
        private TaskProgram taskProgramField;
        
        private string fundingSourceField;
        
        private string lotNumField;
        
        private string protokolField;
        
        private System.DateTime protokolDateField;
        
        private bool protokolDateFieldSpecified;
        
        private Contractor contractorLotWinnerField;
        
        private bool balanceField;
        
        private bool isReferentPriceField;
        
        private FundingSource gosContractFundingSourceField;
        
        private GosContractGoods[] gosContractGoodsField;
        
        private string serviceContractGuidField;
        
        private GosContractType gosContractTypeField;
        
        private bool isFakeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdGosContract {
            get {
                return this.idGosContractField;
            }
            set {
                this.idGosContractField = value;
                this.RaisePropertyChanged("IdGosContract");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Contractor Contractor {
            get {
                return this.contractorField;
            }
            set {
                this.contractorField = value;
                this.RaisePropertyChanged("Contractor");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
                this.RaisePropertyChanged("Date");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified {
            get {
                return this.dateFieldSpecified;
            }
            set {
                this.dateFieldSpecified = value;
                this.RaisePropertyChanged("DateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
                this.RaisePropertyChanged("StartDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
                this.RaisePropertyChanged("StartDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
                this.RaisePropertyChanged("EndDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
                this.RaisePropertyChanged("EndDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public decimal Summ {
            get {
                return this.summField;
            }
            set {
                this.summField = value;
                this.RaisePropertyChanged("Summ");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
                this.RaisePropertyChanged("Comment");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public System.DateTime DateDeleted {
            get {
                return this.dateDeletedField;
            }
            set {
                this.dateDeletedField = value;
                this.RaisePropertyChanged("DateDeleted");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateDeletedSpecified {
            get {
                return this.dateDeletedFieldSpecified;
            }
            set {
                this.dateDeletedFieldSpecified = value;
                this.RaisePropertyChanged("DateDeletedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime DateModified {
            get {
                return this.dateModifiedField;
            }
            set {
                this.dateModifiedField = value;
                this.RaisePropertyChanged("DateModified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateModifiedSpecified {
            get {
                return this.dateModifiedFieldSpecified;
            }
            set {
                this.dateModifiedFieldSpecified = value;
                this.RaisePropertyChanged("DateModifiedSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public TaskProgram TaskProgram {
            get {
                return this.taskProgramField;
            }
            set {
                this.taskProgramField = value;
                this.RaisePropertyChanged("TaskProgram");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string FundingSource {
            get {
                return this.fundingSourceField;
            }
            set {
                this.fundingSourceField = value;
                this.RaisePropertyChanged("FundingSource");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string LotNum {
            get {
                return this.lotNumField;
            }
            set {
                this.lotNumField = value;
                this.RaisePropertyChanged("LotNum");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Protokol {
            get {
                return this.protokolField;
            }
            set {
                this.protokolField = value;
                this.RaisePropertyChanged("Protokol");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public System.DateTime ProtokolDate {
            get {
                return this.protokolDateField;
            }
            set {
                this.protokolDateField = value;
                this.RaisePropertyChanged("ProtokolDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtokolDateSpecified {
            get {
                return this.protokolDateFieldSpecified;
            }
            set {
                this.protokolDateFieldSpecified = value;
                this.RaisePropertyChanged("ProtokolDateSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public Contractor ContractorLotWinner {
            get {
                return this.contractorLotWinnerField;
            }
            set {
                this.contractorLotWinnerField = value;
                this.RaisePropertyChanged("ContractorLotWinner");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool Balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
                this.RaisePropertyChanged("Balance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool IsReferentPrice {
            get {
                return this.isReferentPriceField;
            }
            set {
                this.isReferentPriceField = value;
                this.RaisePropertyChanged("IsReferentPrice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public FundingSource GosContractFundingSource {
            get {
                return this.gosContractFundingSourceField;
            }
            set {
                this.gosContractFundingSourceField = value;
                this.RaisePropertyChanged("GosContractFundingSource");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=20)]
        public GosContractGoods[] GosContractGoods {
            get {
                return this.gosContractGoodsField;
            }
            set {
                this.gosContractGoodsField = value;
                this.RaisePropertyChanged("GosContractGoods");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string ServiceContractGuid {
            get {
                return this.serviceContractGuidField;
            }
            set {
                this.serviceContractGuidField = value;
                this.RaisePropertyChanged("ServiceContractGuid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public GosContractType GosContractType {
            get {
                return this.gosContractTypeField;
            }
            set {
                this.gosContractTypeField = value;
                this.RaisePropertyChanged("GosContractType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public bool IsFake {
            get {
                return this.isFakeField;
            }
            set {
                this.isFakeField = value;
                this.RaisePropertyChanged("IsFake");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractorLotWinner))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Contractor : Entity {
        
        private string iD_CONTRACTOR_GLOBALField;
        
        private string nAMEField;
        
        private string fULL_NAMEField;
        
        private string iNNField;
        
        private string aDDRESSField;
        
        private string pHONEField;
        
        private string oKPOField;
        
        private string oKONHField;
        
        private string kPPField;
        
        private string eMAILField;
        
        private string bANKField;
        
        private string cORR_BANKField;
        
        private string aCCOUNTField;
        
        private string bANK_ADDRESSField;
        
        private string cORR_ACCOUNTField;
        
        private string bIKField;
        
        private string mNEMOCODEField;
        
        private long cOD_IDField;
        
        private string cOD_OUT_IDField;
        
        private string cOD_SourceField;
        
        private long deptsField;
        
        private string fO_OGRNField;
        
        private long a_CODField;
        
        private System.DateTime dATE_MODIFIEDField;
        
        private bool dATE_MODIFIEDFieldSpecified;
        
        private System.DateTime iNSERTDATEField;
        
        private bool iNSERTDATEFieldSpecified;
        
        private System.DateTime dATE_DELETEDField;
        
        private bool dATE_DELETEDFieldSpecified;
        
        private long iD_FOLDERField;
        
        private string iMPORT_PROVIDERField;
        
        private string eSFI_EXPORT_PATHField;
        
        private string eSFI_CODEField;
        
        private string xML_DETAILField;
        
        private long iD_PRICING_PRICING_MODELField;
        
        private string iNVOICE_LOADER_SETTINGS_FILE_NAMEField;
        
        private string cODEField;
        
        private bool mAKE_SCHET_FACTURAField;
        
        private string dIRECTOR_FIOField;
        
        private string bUH_FIOField;
        
        private string iNVOICE_ACCESS_POINTField;
        
        private string iD_MOLField;
        
        private bool cHECK_CONTRACTSField;
        
        private bool uSE_VATField;
        
        private string nAME_PREFIXField;
        
        private string nAME_SUFFIXField;
        
        private string tAX_REG_CERTField;
        
        private string uR_ADDRESSField;
        
        private string cONTRACT_NAMEField;
        
        private string lEGAL_PERS_SHORTField;
        
        private string lEGAL_PERSField;
        
        private string eXPORT_ACCESS_POINTField;
        
        private string dIRECTOR_DOCField;
        
        private string bUH_DOCField;
        
        private string mED_LICField;
        
        private string fARM_LICField;
        
        private string lIC_2Field;
        
        private string lIC_3Field;
        
        private System.DateTime mED_DATEField;
        
        private bool mED_DATEFieldSpecified;
        
        private System.DateTime fARM_DATEField;
        
        private bool fARM_DATEFieldSpecified;
        
        private System.DateTime lIC2_DATEField;
        
        private bool lIC2_DATEFieldSpecified;
        
        private System.DateTime lIC3_DATEField;
        
        private bool lIC3_DATEFieldSpecified;
        
        private bool iS_FILIALField;
        
        private long oWNER_IDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ID_CONTRACTOR_GLOBAL {
            get {
                return this.iD_CONTRACTOR_GLOBALField;
            }
            set {
                this.iD_CONTRACTOR_GLOBALField = value;
                this.RaisePropertyChanged("ID_CONTRACTOR_GLOBAL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string NAME {
            get {
                return this.nAMEField;
            }
            set {
                this.nAMEField = value;
                this.RaisePropertyChanged("NAME");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string FULL_NAME {
            get {
                return this.fULL_NAMEField;
            }
            set {
                this.fULL_NAMEField = value;
                this.RaisePropertyChanged("FULL_NAME");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string INN {
            get {
                return this.iNNField;
            }
            set {
                this.iNNField = value;
                this.RaisePropertyChanged("INN");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ADDRESS {
            get {
                return this.aDDRESSField;
            }
            set {
                this.aDDRESSField = value;
                this.RaisePropertyChanged("ADDRESS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string PHONE {
            get {
                return this.pHONEField;
            }
            set {
                this.pHONEField = value;
                this.RaisePropertyChanged("PHONE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string OKPO {
            get {
                return this.oKPOField;
            }
            set {
                this.oKPOField = value;
                this.RaisePropertyChanged("OKPO");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string OKONH {
            get {
                return this.oKONHField;
            }
            set {
                this.oKONHField = value;
                this.RaisePropertyChanged("OKONH");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string KPP {
            get {
                return this.kPPField;
            }
            set {
                this.kPPField = value;
                this.RaisePropertyChanged("KPP");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string EMAIL {
            get {
                return this.eMAILField;
            }
            set {
                this.eMAILField = value;
                this.RaisePropertyChanged("EMAIL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string BANK {
            get {
                return this.bANKField;
            }
            set {
                this.bANKField = value;
                this.RaisePropertyChanged("BANK");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string CORR_BANK {
            get {
                return this.cORR_BANKField;
            }
            set {
                this.cORR_BANKField = value;
                this.RaisePropertyChanged("CORR_BANK");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string ACCOUNT {
            get {
                return this.aCCOUNTField;
            }
            set {
                this.aCCOUNTField = value;
                this.RaisePropertyChanged("ACCOUNT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string BANK_ADDRESS {
            get {
                return this.bANK_ADDRESSField;
            }
            set {
                this.bANK_ADDRESSField = value;
                this.RaisePropertyChanged("BANK_ADDRESS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string CORR_ACCOUNT {
            get {
                return this.cORR_ACCOUNTField;
            }
            set {
                this.cORR_ACCOUNTField = value;
                this.RaisePropertyChanged("CORR_ACCOUNT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string BIK {
            get {
                return this.bIKField;
            }
            set {
                this.bIKField = value;
                this.RaisePropertyChanged("BIK");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string MNEMOCODE {
            get {
                return this.mNEMOCODEField;
            }
            set {
                this.mNEMOCODEField = value;
                this.RaisePropertyChanged("MNEMOCODE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public long COD_ID {
            get {
                return this.cOD_IDField;
            }
            set {
                this.cOD_IDField = value;
                this.RaisePropertyChanged("COD_ID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string COD_OUT_ID {
            get {
                return this.cOD_OUT_IDField;
            }
            set {
                this.cOD_OUT_IDField = value;
                this.RaisePropertyChanged("COD_OUT_ID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string COD_Source {
            get {
                return this.cOD_SourceField;
            }
            set {
                this.cOD_SourceField = value;
                this.RaisePropertyChanged("COD_Source");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public long Depts {
            get {
                return this.deptsField;
            }
            set {
                this.deptsField = value;
                this.RaisePropertyChanged("Depts");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string FO_OGRN {
            get {
                return this.fO_OGRNField;
            }
            set {
                this.fO_OGRNField = value;
                this.RaisePropertyChanged("FO_OGRN");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public long A_COD {
            get {
                return this.a_CODField;
            }
            set {
                this.a_CODField = value;
                this.RaisePropertyChanged("A_COD");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public System.DateTime DATE_MODIFIED {
            get {
                return this.dATE_MODIFIEDField;
            }
            set {
                this.dATE_MODIFIEDField = value;
                this.RaisePropertyChanged("DATE_MODIFIED");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DATE_MODIFIEDSpecified {
            get {
                return this.dATE_MODIFIEDFieldSpecified;
            }
            set {
                this.dATE_MODIFIEDFieldSpecified = value;
                this.RaisePropertyChanged("DATE_MODIFIEDSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public System.DateTime INSERTDATE {
            get {
                return this.iNSERTDATEField;
            }
            set {
                this.iNSERTDATEField = value;
                this.RaisePropertyChanged("INSERTDATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool INSERTDATESpecified {
            get {
                return this.iNSERTDATEFieldSpecified;
            }
            set {
                this.iNSERTDATEFieldSpecified = value;
                this.RaisePropertyChanged("INSERTDATESpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public System.DateTime DATE_DELETED {
            get {
                return this.dATE_DELETEDField;
            }
            set {
                this.dATE_DELETEDField = value;
                this.RaisePropertyChanged("DATE_DELETED");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DATE_DELETEDSpecified {
            get {
                return this.dATE_DELETEDFieldSpecified;
            }
            set {
                this.dATE_DELETEDFieldSpecified = value;
                this.RaisePropertyChanged("DATE_DELETEDSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public long ID_FOLDER {
            get {
                return this.iD_FOLDERField;
            }
            set {
                this.iD_FOLDERField = value;
                this.RaisePropertyChanged("ID_FOLDER");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string IMPORT_PROVIDER {
            get {
                return this.iMPORT_PROVIDERField;
            }
            set {
                this.iMPORT_PROVIDERField = value;
                this.RaisePropertyChanged("IMPORT_PROVIDER");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string ESFI_EXPORT_PATH {
            get {
                return this.eSFI_EXPORT_PATHField;
            }
            set {
                this.eSFI_EXPORT_PATHField = value;
                this.RaisePropertyChanged("ESFI_EXPORT_PATH");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string ESFI_CODE {
            get {
                return this.eSFI_CODEField;
            }
            set {
                this.eSFI_CODEField = value;
                this.RaisePropertyChanged("ESFI_CODE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string XML_DETAIL {
            get {
                return this.xML_DETAILField;
            }
            set {
                this.xML_DETAILField = value;
                this.RaisePropertyChanged("XML_DETAIL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public long ID_PRICING_PRICING_MODEL {
            get {
                return this.iD_PRICING_PRICING_MODELField;
            }
            set {
                this.iD_PRICING_PRICING_MODELField = value;
                this.RaisePropertyChanged("ID_PRICING_PRICING_MODEL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string INVOICE_LOADER_SETTINGS_FILE_NAME {
            get {
                return this.iNVOICE_LOADER_SETTINGS_FILE_NAMEField;
            }
            set {
                this.iNVOICE_LOADER_SETTINGS_FILE_NAMEField = value;
                this.RaisePropertyChanged("INVOICE_LOADER_SETTINGS_FILE_NAME");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string CODE {
            get {
                return this.cODEField;
            }
            set {
                this.cODEField = value;
                this.RaisePropertyChanged("CODE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public bool MAKE_SCHET_FACTURA {
            get {
                return this.mAKE_SCHET_FACTURAField;
            }
            set {
                this.mAKE_SCHET_FACTURAField = value;
                this.RaisePropertyChanged("MAKE_SCHET_FACTURA");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string DIRECTOR_FIO {
            get {
                return this.dIRECTOR_FIOField;
            }
            set {
                this.dIRECTOR_FIOField = value;
                this.RaisePropertyChanged("DIRECTOR_FIO");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string BUH_FIO {
            get {
                return this.bUH_FIOField;
            }
            set {
                this.bUH_FIOField = value;
                this.RaisePropertyChanged("BUH_FIO");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string INVOICE_ACCESS_POINT {
            get {
                return this.iNVOICE_ACCESS_POINTField;
            }
            set {
                this.iNVOICE_ACCESS_POINTField = value;
                this.RaisePropertyChanged("INVOICE_ACCESS_POINT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string ID_MOL {
            get {
                return this.iD_MOLField;
            }
            set {
                this.iD_MOLField = value;
                this.RaisePropertyChanged("ID_MOL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public bool CHECK_CONTRACTS {
            get {
                return this.cHECK_CONTRACTSField;
            }
            set {
                this.cHECK_CONTRACTSField = value;
                this.RaisePropertyChanged("CHECK_CONTRACTS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public bool USE_VAT {
            get {
                return this.uSE_VATField;
            }
            set {
                this.uSE_VATField = value;
                this.RaisePropertyChanged("USE_VAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string NAME_PREFIX {
            get {
                return this.nAME_PREFIXField;
            }
            set {
                this.nAME_PREFIXField = value;
                this.RaisePropertyChanged("NAME_PREFIX");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string NAME_SUFFIX {
            get {
                return this.nAME_SUFFIXField;
            }
            set {
                this.nAME_SUFFIXField = value;
                this.RaisePropertyChanged("NAME_SUFFIX");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string TAX_REG_CERT {
            get {
                return this.tAX_REG_CERTField;
            }
            set {
                this.tAX_REG_CERTField = value;
                this.RaisePropertyChanged("TAX_REG_CERT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string UR_ADDRESS {
            get {
                return this.uR_ADDRESSField;
            }
            set {
                this.uR_ADDRESSField = value;
                this.RaisePropertyChanged("UR_ADDRESS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string CONTRACT_NAME {
            get {
                return this.cONTRACT_NAMEField;
            }
            set {
                this.cONTRACT_NAMEField = value;
                this.RaisePropertyChanged("CONTRACT_NAME");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string LEGAL_PERS_SHORT {
            get {
                return this.lEGAL_PERS_SHORTField;
            }
            set {
                this.lEGAL_PERS_SHORTField = value;
                this.RaisePropertyChanged("LEGAL_PERS_SHORT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string LEGAL_PERS {
            get {
                return this.lEGAL_PERSField;
            }
            set {
                this.lEGAL_PERSField = value;
                this.RaisePropertyChanged("LEGAL_PERS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public string EXPORT_ACCESS_POINT {
            get {
                return this.eXPORT_ACCESS_POINTField;
            }
            set {
                this.eXPORT_ACCESS_POINTField = value;
                this.RaisePropertyChanged("EXPORT_ACCESS_POINT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public string DIRECTOR_DOC {
            get {
                return this.dIRECTOR_DOCField;
            }
            set {
                this.dIRECTOR_DOCField = value;
                this.RaisePropertyChanged("DIRECTOR_DOC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public string BUH_DOC {
            get {
                return this.bUH_DOCField;
            }
            set {
                this.bUH_DOCField = value;
                this.RaisePropertyChanged("BUH_DOC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public string MED_LIC {
            get {
                return this.mED_LICField;
            }
            set {
                this.mED_LICField = value;
                this.RaisePropertyChanged("MED_LIC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public string FARM_LIC {
            get {
                return this.fARM_LICField;
            }
            set {
                this.fARM_LICField = value;
                this.RaisePropertyChanged("FARM_LIC");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public string LIC_2 {
            get {
                return this.lIC_2Field;
            }
            set {
                this.lIC_2Field = value;
                this.RaisePropertyChanged("LIC_2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
        public string LIC_3 {
            get {
                return this.lIC_3Field;
            }
            set {
                this.lIC_3Field = value;
                this.RaisePropertyChanged("LIC_3");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=55)]
        public System.DateTime MED_DATE {
            get {
                return this.mED_DATEField;
            }
            set {
                this.mED_DATEField = value;
                this.RaisePropertyChanged("MED_DATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MED_DATESpecified {
            get {
                return this.mED_DATEFieldSpecified;
            }
            set {
                this.mED_DATEFieldSpecified = value;
                this.RaisePropertyChanged("MED_DATESpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=56)]
        public System.DateTime FARM_DATE {
            get {
                return this.fARM_DATEField;
            }
            set {
                this.fARM_DATEField = value;
                this.RaisePropertyChanged("FARM_DATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FARM_DATESpecified {
            get {
                return this.fARM_DATEFieldSpecified;
            }
            set {
                this.fARM_DATEFieldSpecified = value;
                this.RaisePropertyChanged("FARM_DATESpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=57)]
        public System.DateTime LIC2_DATE {
            get {
                return this.lIC2_DATEField;
            }
            set {
                this.lIC2_DATEField = value;
                this.RaisePropertyChanged("LIC2_DATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LIC2_DATESpecified {
            get {
                return this.lIC2_DATEFieldSpecified;
            }
            set {
                this.lIC2_DATEFieldSpecified = value;
                this.RaisePropertyChanged("LIC2_DATESpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=58)]
        public System.DateTime LIC3_DATE {
            get {
                return this.lIC3_DATEField;
            }
            set {
                this.lIC3_DATEField = value;
                this.RaisePropertyChanged("LIC3_DATE");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LIC3_DATESpecified {
            get {
                return this.lIC3_DATEFieldSpecified;
            }
            set {
                this.lIC3_DATEFieldSpecified = value;
                this.RaisePropertyChanged("LIC3_DATESpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=59)]
        public bool IS_FILIAL {
            get {
                return this.iS_FILIALField;
            }
            set {
                this.iS_FILIALField = value;
                this.RaisePropertyChanged("IS_FILIAL");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=60)]
        public long OWNER_ID {
            get {
                return this.oWNER_IDField;
            }
            set {
                this.oWNER_IDField = value;
                this.RaisePropertyChanged("OWNER_ID");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class GosContractData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private GosContract[] gosContractsField;
        
        private byte[] dataField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public GosContract[] GosContracts {
            get {
                return this.gosContractsField;
            }
            set {
                this.gosContractsField = value;
                this.RaisePropertyChanged("GosContracts");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Order=1)]
        public byte[] Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
                this.RaisePropertyChanged("Data");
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
