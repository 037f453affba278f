namespace ralraRex.DownloadManager.Common.LgotaContractServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class Contract3 : Entity {
        
        private string codeField;
        
        private string nameField;
        
        private string lotNumField;
        
        private string protokolField;
        
        private string commentField;
        
        private bool balanceField;
        
        private bool isReferentPriceField;
        
        private decimal summField;
        
        private System.DateTime dateField;
        
        private bool dateFieldSpecified;
        
        private System.DateTime protokolDateField;
        
        private bool protokolDateFieldSpecified;
        
        private System.DateTime startDateField;
        
        private bool startDateFieldSpecified;
        
        private System.DateTime endDateField;
        
        private bool endDateFieldSpecified;
        
        private System.DateTime dateModifiedField;
        
        private bool dateModifiedFieldSpecified;
        
        private System.DateTime dateDeletedField;
        
        private bool dateDeletedFieldSpecified;
        
        private string idContractField;
        
        private string idTotalContractField;
        
        private string idContractorField;
        
        private string idContractorLotWinnerField;
        
        private string idProgramField;
        
        private string idProgramTypeField;
        
        private string idServiceField;
        
        private string idTypeField;
        
        private bool isFakeField;
        
        private System.Nullable<bool> isPersonalizedField;
        
        private bool isPersonalizedFieldSpecified;
        
        private ContractItem3[] contractItemsField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LotNum {
            get {
                return this.lotNumField;
            }
            set {
                this.lotNumField = value;
                this.RaisePropertyChanged("LotNum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Protokol {
            get {
                return this.protokolField;
            }
            set {
                this.protokolField = value;
                this.RaisePropertyChanged("Protokol");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
                this.RaisePropertyChanged("Comment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool Balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
                this.RaisePropertyChanged("Balance");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool IsReferentPrice {
            get {
                return this.isReferentPriceField;
            }
            set {
                this.isReferentPriceField = value;
                this.RaisePropertyChanged("IsReferentPrice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal Summ {
            get {
                return this.summField;
            }
            set {
                this.summField = value;
                this.RaisePropertyChanged("Summ");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
                this.RaisePropertyChanged("Date");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime ProtokolDate {
            get {
                return this.protokolDateField;
            }
            set {
                this.protokolDateField = value;
                this.RaisePropertyChanged("ProtokolDate");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
                this.RaisePropertyChanged("StartDate");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
                this.RaisePropertyChanged("EndDate");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public System.DateTime DateModified {
            get {
                return this.dateModifiedField;
            }
            set {
                this.dateModifiedField = value;
                this.RaisePropertyChanged("DateModified");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public System.DateTime DateDeleted {
            get {
                return this.dateDeletedField;
            }
            set {
                this.dateDeletedField = value;
                this.RaisePropertyChanged("DateDeleted");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string IdContract {
            get {
                return this.idContractField;
            }
            set {
                this.idContractField = value;
                this.RaisePropertyChanged("IdContract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string IdTotalContract {
            get {
                return this.idTotalContractField;
            }
            set {
                this.idTotalContractField = value;
                this.RaisePropertyChanged("IdTotalContract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string IdContractor {
            get {
                return this.idContractorField;
            }
            set {
                this.idContractorField = value;
                this.RaisePropertyChanged("IdContractor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string IdContractorLotWinner {
            get {
                return this.idContractorLotWinnerField;
            }
            set {
                this.idContractorLotWinnerField = value;
                this.RaisePropertyChanged("IdContractorLotWinner");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string IdProgram {
            get {
                return this.idProgramField;
            }
            set {
                this.idProgramField = value;
                this.RaisePropertyChanged("IdProgram");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string IdProgramType {
            get {
                return this.idProgramTypeField;
            }
            set {
                this.idProgramTypeField = value;
                this.RaisePropertyChanged("IdProgramType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string IdService {
            get {
                return this.idServiceField;
            }
            set {
                this.idServiceField = value;
                this.RaisePropertyChanged("IdService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string IdType {
            get {
                return this.idTypeField;
            }
            set {
                this.idTypeField = value;
                this.RaisePropertyChanged("IdType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool IsFake {
            get {
                return this.isFakeField;
            }
            set {
                this.isFakeField = value;
                this.RaisePropertyChanged("IsFake");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public System.Nullable<bool> IsPersonalized {
            get {
                return this.isPersonalizedField;
            }
            set {
                this.isPersonalizedField = value;
                this.RaisePropertyChanged("IsPersonalized");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPersonalizedSpecified {
            get {
                return this.isPersonalizedFieldSpecified;
            }
            set {
                this.isPersonalizedFieldSpecified = value;
                this.RaisePropertyChanged("IsPersonalizedSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=24)]
        public ContractItem3[] ContractItems {
            get {
                return this.contractItemsField;
            }
            set {
                this.contractItemsField = value;
                this.RaisePropertyChanged("ContractItems");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class ContractBody3 : Entity {
        
        private Contract3[] contractsField;
        
        private Contractor3[] contractorsField;
        
        private Program3[] programsField;
        
        private ProgramType3[] programTypesField;
        
        private ContractType3[] contractTypesField;
        
        private Service3[] servicesField;
        
        private Product3[] productsField;
        
        private int topRowField;
        
        private long tsContractField;
        
        private System.Nullable<long> tsContractorField;
        
        private System.Nullable<long> tsProgramField;
        
        private System.Nullable<long> tsProgramTypeField;
        
        private System.Nullable<long> tsContractTypeField;
        
        private System.Nullable<long> tsServiceField;
        
        private System.Nullable<long> tsProductField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public Contract3[] Contracts {
            get {
                return this.contractsField;
            }
            set {
                this.contractsField = value;
                this.RaisePropertyChanged("Contracts");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public Contractor3[] Contractors {
            get {
                return this.contractorsField;
            }
            set {
                this.contractorsField = value;
                this.RaisePropertyChanged("Contractors");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public Program3[] Programs {
            get {
                return this.programsField;
            }
            set {
                this.programsField = value;
                this.RaisePropertyChanged("Programs");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public ProgramType3[] ProgramTypes {
            get {
                return this.programTypesField;
            }
            set {
                this.programTypesField = value;
                this.RaisePropertyChanged("ProgramTypes");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        public ContractType3[] ContractTypes {
            get {
                return this.contractTypesField;
            }
            set {
                this.contractTypesField = value;
                this.RaisePropertyChanged("ContractTypes");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        public Service3[] Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
                this.RaisePropertyChanged("Services");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        public Product3[] Products {
            get {
                return this.productsField;
            }
            set {
                this.productsField = value;
                this.RaisePropertyChanged("Products");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int TopRow {
            get {
                return this.topRowField;
            }
            set {
                this.topRowField = value;
                this.RaisePropertyChanged("TopRow");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public long TsContract {
            get {
                return this.tsContractField;
            }
            set {
                this.tsContractField = value;
                this.RaisePropertyChanged("TsContract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<long> TsContractor {
            get {
                return this.tsContractorField;
            }
            set {
                this.tsContractorField = value;
                this.RaisePropertyChanged("TsContractor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public System.Nullable<long> TsProgram {
            get {
                return this.tsProgramField;
            }
            set {
                this.tsProgramField = value;
                this.RaisePropertyChanged("TsProgram");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<long> TsProgramType {
            get {
                return this.tsProgramTypeField;
            }
            set {
                this.tsProgramTypeField = value;
                this.RaisePropertyChanged("TsProgramType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<long> TsContractType {
            get {
                return this.tsContractTypeField;
            }
            set {
                this.tsContractTypeField = value;
                this.RaisePropertyChanged("TsContractType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public System.Nullable<long> TsService {
            get {
                return this.tsServiceField;
            }
            set {
                this.tsServiceField = value;
                this.RaisePropertyChanged("TsService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<long> TsProduct {
            get {
                return this.tsProductField;
            }
            set {
                this.tsProductField = value;
                this.RaisePropertyChanged("TsProduct");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class ContractHeader3 : Entity {
        
        private long tsContractField;
        
        private System.Nullable<long> tsContractorField;
        
        private System.Nullable<long> tsProgramField;
        
        private System.Nullable<long> tsProgramTypeField;
        
        private System.Nullable<long> tsContractTypeField;
        
        private System.Nullable<long> tsServiceField;
        
        private System.Nullable<long> tsProductField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public long TsContract {
            get {
                return this.tsContractField;
            }
            set {
                this.tsContractField = value;
                this.RaisePropertyChanged("TsContract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public System.Nullable<long> TsContractor {
            get {
                return this.tsContractorField;
            }
            set {
                this.tsContractorField = value;
                this.RaisePropertyChanged("TsContractor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<long> TsProgram {
            get {
                return this.tsProgramField;
            }
            set {
                this.tsProgramField = value;
                this.RaisePropertyChanged("TsProgram");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<long> TsProgramType {
            get {
                return this.tsProgramTypeField;
            }
            set {
                this.tsProgramTypeField = value;
                this.RaisePropertyChanged("TsProgramType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<long> TsContractType {
            get {
                return this.tsContractTypeField;
            }
            set {
                this.tsContractTypeField = value;
                this.RaisePropertyChanged("TsContractType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<long> TsService {
            get {
                return this.tsServiceField;
            }
            set {
                this.tsServiceField = value;
                this.RaisePropertyChanged("TsService");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<long> TsProduct {
            get {
                return this.tsProductField;
            }
            set {
                this.tsProductField = value;
                this.RaisePropertyChanged("TsProduct");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class Product2 : Entity {
        
        private string idProductField;
        
        private string idUnifyField;
        
        private string codeField;
        
        private string nameField;
        
        private string producerNameField;
        
        private string countryNameField;
        
        private string mnnNameField;
        
        private string trnNameField;
        
        private string cureformNameField;
        
        private string dosageField;
        
        private string barcodeField;
        
        private int packageSizeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdProduct {
            get {
                return this.idProductField;
            }
            set {
                this.idProductField = value;
                this.RaisePropertyChanged("IdProduct");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string IdUnify {
            get {
                return this.idUnifyField;
            }
            set {
                this.idUnifyField = value;
                this.RaisePropertyChanged("IdUnify");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ProducerName {
            get {
                return this.producerNameField;
            }
            set {
                this.producerNameField = value;
                this.RaisePropertyChanged("ProducerName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string CountryName {
            get {
                return this.countryNameField;
            }
            set {
                this.countryNameField = value;
                this.RaisePropertyChanged("CountryName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string MnnName {
            get {
                return this.mnnNameField;
            }
            set {
                this.mnnNameField = value;
                this.RaisePropertyChanged("MnnName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string TrnName {
            get {
                return this.trnNameField;
            }
            set {
                this.trnNameField = value;
                this.RaisePropertyChanged("TrnName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string CureformName {
            get {
                return this.cureformNameField;
            }
            set {
                this.cureformNameField = value;
                this.RaisePropertyChanged("CureformName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
                this.RaisePropertyChanged("Dosage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Barcode {
            get {
                return this.barcodeField;
            }
            set {
                this.barcodeField = value;
                this.RaisePropertyChanged("Barcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int PackageSize {
            get {
                return this.packageSizeField;
            }
            set {
                this.packageSizeField = value;
                this.RaisePropertyChanged("PackageSize");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class Service2 : Entity {
        
        private string idServiceField;
        
        private string numberField;
        
        private string nameField;
        
        private float percentField;
        
        private float limitSumField;
        
        private string serviceTypeCodeField;
        
        private string idPayerField;
        
        private System.DateTime dateStartField;
        
        private bool dateStartFieldSpecified;
        
        private System.DateTime dateFinishField;
        
        private bool dateFinishFieldSpecified;
        
        private System.DateTime dateDeletedField;
        
        private bool dateDeletedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdService {
            get {
                return this.idServiceField;
            }
            set {
                this.idServiceField = value;
                this.RaisePropertyChanged("IdService");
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
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public float Percent {
            get {
                return this.percentField;
            }
            set {
                this.percentField = value;
                this.RaisePropertyChanged("Percent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public float LimitSum {
            get {
                return this.limitSumField;
            }
            set {
                this.limitSumField = value;
                this.RaisePropertyChanged("LimitSum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ServiceTypeCode {
            get {
                return this.serviceTypeCodeField;
            }
            set {
                this.serviceTypeCodeField = value;
                this.RaisePropertyChanged("ServiceTypeCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string IdPayer {
            get {
                return this.idPayerField;
            }
            set {
                this.idPayerField = value;
                this.RaisePropertyChanged("IdPayer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime DateStart {
            get {
                return this.dateStartField;
            }
            set {
                this.dateStartField = value;
                this.RaisePropertyChanged("DateStart");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateStartSpecified {
            get {
                return this.dateStartFieldSpecified;
            }
            set {
                this.dateStartFieldSpecified = value;
                this.RaisePropertyChanged("DateStartSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public System.DateTime DateFinish {
            get {
                return this.dateFinishField;
            }
            set {
                this.dateFinishField = value;
                this.RaisePropertyChanged("DateFinish");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateFinishSpecified {
            get {
                return this.dateFinishFieldSpecified;
            }
            set {
                this.dateFinishFieldSpecified = value;
                this.RaisePropertyChanged("DateFinishSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public System.DateTime DateDeleted {
            get {
                return this.dateDeletedField;
            }
            set {
                this.dateDeletedField = value;
                this.RaisePropertyChanged("DateDeleted");
            }
        }
        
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class ContractType2 : Entity {
        
        private string idContractTypeField;
        
        private string codeField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdContractType {
            get {
                return this.idContractTypeField;
            }
            set {
                this.idContractTypeField = value;
                this.RaisePropertyChanged("IdContractType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class ProgramType2 : Entity {
        
        private string idProgramTypeField;
        
        private string codeField;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdProgramType {
            get {
                return this.idProgramTypeField;
            }
            set {
                this.idProgramTypeField = value;
                this.RaisePropertyChanged("IdProgramType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class Program2 : Entity {
        
        private string idProgramField;
        
        private string idProgramTypeField;
        
        private string codeField;
        
        private string nameField;
        
        private string fullNameField;
        
        private System.DateTime dateStartField;
        
        private bool dateStartFieldSpecified;
        
        private System.DateTime dateFinishField;
        
        private bool dateFinishFieldSpecified;
        
        private System.DateTime dateDeletedField;
        
        private bool dateDeletedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdProgram {
            get {
                return this.idProgramField;
            }
            set {
                this.idProgramField = value;
                this.RaisePropertyChanged("IdProgram");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string IdProgramType {
            get {
                return this.idProgramTypeField;
            }
            set {
                this.idProgramTypeField = value;
                this.RaisePropertyChanged("IdProgramType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
                this.RaisePropertyChanged("FullName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime DateStart {
            get {
                return this.dateStartField;
            }
            set {
                this.dateStartField = value;
                this.RaisePropertyChanged("DateStart");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateStartSpecified {
            get {
                return this.dateStartFieldSpecified;
            }
            set {
                this.dateStartFieldSpecified = value;
                this.RaisePropertyChanged("DateStartSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime DateFinish {
            get {
                return this.dateFinishField;
            }
            set {
                this.dateFinishField = value;
                this.RaisePropertyChanged("DateFinish");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateFinishSpecified {
            get {
                return this.dateFinishFieldSpecified;
            }
            set {
                this.dateFinishFieldSpecified = value;
                this.RaisePropertyChanged("DateFinishSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public System.DateTime DateDeleted {
            get {
                return this.dateDeletedField;
            }
            set {
                this.dateDeletedField = value;
                this.RaisePropertyChanged("DateDeleted");
            }
        }
        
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
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public partial class Contractor2 : Entity {
        
        private string idContractorField;
        
        private string codeField;
        
        private string nameField;
        
        private string fullNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IdContractor {
            get {
                return this.idContractorField;
            }
            set {
                this.idContractorField = value;
                this.RaisePropertyChanged("IdContractor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("Code");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
                this.RaisePropertyChanged("FullName");
            }
        }
    }
}
