namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RecipeClient : Entity {
        
        private string seriaField;
        
        private string numberField;
        
        private string snilsField;
        
        private bool patientFoundField;
        
        private string lpuOgrnField;
        
        private string lpuFomsField;
        
        private bool lpuFoundField;
        
        private string doctorCodeField;
        
        private bool doctorFoundField;
        
        private string mkbCodeField;
        
        private bool mkbFoundField;
        
        private int fundingSourceCodeField;
        
        private bool fundingSourceFoundField;
        
        private string nosologyCodeField;
        
        private bool nosologyFoundField;
        
        private string privilegeCodeField;
        
        private bool privilegeCodeFoundField;
        
        private bool programFoundField;
        
        private string validPeriodCodeField;
        
        private bool validPeriodFoundField;
        
        private int payPercentField;
        
        private bool payPercentFoundField;
        
        private bool isTrnField;
        
        private string trnCodeField;
        
        private bool trnFoundField;
        
        private string mnnCodeField;
        
        private bool mnnFoundField;
        
        private string cureformCodeField;
        
        private bool cureformFoundField;
        
        private string unitCodeField;
        
        private bool unitFoundField;
        
        private bool isVkField;
        
        private string dosageField;
        
        private System.Nullable<decimal> quantityField;
        
        private System.DateTime saleDateField;
        
        private bool saleDateFieldSpecified;

        private System.DateTime issueDateField;
        
        private bool issueDateFieldSpecified;
        
        private System.DateTime expirationDateField;
        
        private bool expirationDateFieldSpecified;
        
        private string recipeCheckField;
        
        private bool uploadedField;
        
        private bool isAnnulledField;
        
        private string causeOfAnnulmentField;
        
        private bool causeOfAnnulmentFoundField;
        
        private string idField;
        
        private System.Nullable<decimal> quantityAtomField;
        
        private string programNameField;
        
        private string orderLpuGuidField;
        
        private bool orderLpuGuidFoundField;
        
        private string orderLpuItemGuidField;
        
        private bool orderLpuItemGuidFoundField;
        
        private string productCodeField;
        
        private bool isSignedExternalField;
        
        private string signAuthorField;
        
        private string signSNField;

        private System.DateTime signValidToField;
        
        private bool signValidToFieldSpecified;
        
        private string structIdField;
        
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
        public string Snils {
            get {
                return this.snilsField;
            }
            set {
                this.snilsField = value;
                this.RaisePropertyChanged("Snils");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool PatientFound {
            get {
                return this.patientFoundField;
            }
            set {
                this.patientFoundField = value;
                this.RaisePropertyChanged("PatientFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string LpuOgrn {
            get {
                return this.lpuOgrnField;
            }
            set {
                this.lpuOgrnField = value;
                this.RaisePropertyChanged("LpuOgrn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string LpuFoms {
            get {
                return this.lpuFomsField;
            }
            set {
                this.lpuFomsField = value;
                this.RaisePropertyChanged("LpuFoms");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool LpuFound {
            get {
                return this.lpuFoundField;
            }
            set {
                this.lpuFoundField = value;
                this.RaisePropertyChanged("LpuFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string DoctorCode {
            get {
                return this.doctorCodeField;
            }
            set {
                this.doctorCodeField = value;
                this.RaisePropertyChanged("DoctorCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool DoctorFound {
            get {
                return this.doctorFoundField;
            }
            set {
                this.doctorFoundField = value;
                this.RaisePropertyChanged("DoctorFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string MkbCode {
            get {
                return this.mkbCodeField;
            }
            set {
                this.mkbCodeField = value;
                this.RaisePropertyChanged("MkbCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public bool MkbFound {
            get {
                return this.mkbFoundField;
            }
            set {
                this.mkbFoundField = value;
                this.RaisePropertyChanged("MkbFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public int FundingSourceCode {
            get {
                return this.fundingSourceCodeField;
            }
            set {
                this.fundingSourceCodeField = value;
                this.RaisePropertyChanged("FundingSourceCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool FundingSourceFound {
            get {
                return this.fundingSourceFoundField;
            }
            set {
                this.fundingSourceFoundField = value;
                this.RaisePropertyChanged("FundingSourceFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string NosologyCode {
            get {
                return this.nosologyCodeField;
            }
            set {
                this.nosologyCodeField = value;
                this.RaisePropertyChanged("NosologyCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public bool NosologyFound {
            get {
                return this.nosologyFoundField;
            }
            set {
                this.nosologyFoundField = value;
                this.RaisePropertyChanged("NosologyFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string PrivilegeCode {
            get {
                return this.privilegeCodeField;
            }
            set {
                this.privilegeCodeField = value;
                this.RaisePropertyChanged("PrivilegeCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public bool PrivilegeCodeFound {
            get {
                return this.privilegeCodeFoundField;
            }
            set {
                this.privilegeCodeFoundField = value;
                this.RaisePropertyChanged("PrivilegeCodeFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public bool ProgramFound {
            get {
                return this.programFoundField;
            }
            set {
                this.programFoundField = value;
                this.RaisePropertyChanged("ProgramFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string ValidPeriodCode {
            get {
                return this.validPeriodCodeField;
            }
            set {
                this.validPeriodCodeField = value;
                this.RaisePropertyChanged("ValidPeriodCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool ValidPeriodFound {
            get {
                return this.validPeriodFoundField;
            }
            set {
                this.validPeriodFoundField = value;
                this.RaisePropertyChanged("ValidPeriodFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public int PayPercent {
            get {
                return this.payPercentField;
            }
            set {
                this.payPercentField = value;
                this.RaisePropertyChanged("PayPercent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public bool PayPercentFound {
            get {
                return this.payPercentFoundField;
            }
            set {
                this.payPercentFoundField = value;
                this.RaisePropertyChanged("PayPercentFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public bool IsTrn {
            get {
                return this.isTrnField;
            }
            set {
                this.isTrnField = value;
                this.RaisePropertyChanged("IsTrn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string TrnCode {
            get {
                return this.trnCodeField;
            }
            set {
                this.trnCodeField = value;
                this.RaisePropertyChanged("TrnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public bool TrnFound {
            get {
                return this.trnFoundField;
            }
            set {
                this.trnFoundField = value;
                this.RaisePropertyChanged("TrnFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string MnnCode {
            get {
                return this.mnnCodeField;
            }
            set {
                this.mnnCodeField = value;
                this.RaisePropertyChanged("MnnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public bool MnnFound {
            get {
                return this.mnnFoundField;
            }
            set {
                this.mnnFoundField = value;
                this.RaisePropertyChanged("MnnFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string CureformCode {
            get {
                return this.cureformCodeField;
            }
            set {
                this.cureformCodeField = value;
                this.RaisePropertyChanged("CureformCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool CureformFound {
            get {
                return this.cureformFoundField;
            }
            set {
                this.cureformFoundField = value;
                this.RaisePropertyChanged("CureformFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string UnitCode {
            get {
                return this.unitCodeField;
            }
            set {
                this.unitCodeField = value;
                this.RaisePropertyChanged("UnitCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public bool UnitFound {
            get {
                return this.unitFoundField;
            }
            set {
                this.unitFoundField = value;
                this.RaisePropertyChanged("UnitFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public bool IsVk {
            get {
                return this.isVkField;
            }
            set {
                this.isVkField = value;
                this.RaisePropertyChanged("IsVk");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
                this.RaisePropertyChanged("Dosage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=33)]
        public System.Nullable<decimal> Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                this.RaisePropertyChanged("Quantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public System.DateTime SaleDate {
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public System.DateTime IssueDate {
            get {
                return this.issueDateField;
            }
            set {
                this.issueDateField = value;
                this.RaisePropertyChanged("IssueDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IssueDateSpecified {
            get {
                return this.issueDateFieldSpecified;
            }
            set {
                this.issueDateFieldSpecified = value;
                this.RaisePropertyChanged("IssueDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public System.DateTime ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
                this.RaisePropertyChanged("ExpirationDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified {
            get {
                return this.expirationDateFieldSpecified;
            }
            set {
                this.expirationDateFieldSpecified = value;
                this.RaisePropertyChanged("ExpirationDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string RecipeCheck {
            get {
                return this.recipeCheckField;
            }
            set {
                this.recipeCheckField = value;
                this.RaisePropertyChanged("RecipeCheck");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public bool Uploaded {
            get {
                return this.uploadedField;
            }
            set {
                this.uploadedField = value;
                this.RaisePropertyChanged("Uploaded");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public bool IsAnnulled {
            get {
                return this.isAnnulledField;
            }
            set {
                this.isAnnulledField = value;
                this.RaisePropertyChanged("IsAnnulled");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string CauseOfAnnulment {
            get {
                return this.causeOfAnnulmentField;
            }
            set {
                this.causeOfAnnulmentField = value;
                this.RaisePropertyChanged("CauseOfAnnulment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public bool CauseOfAnnulmentFound {
            get {
                return this.causeOfAnnulmentFoundField;
            }
            set {
                this.causeOfAnnulmentFoundField = value;
                this.RaisePropertyChanged("CauseOfAnnulmentFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=43)]
        public System.Nullable<decimal> QuantityAtom {
            get {
                return this.quantityAtomField;
            }
            set {
                this.quantityAtomField = value;
                this.RaisePropertyChanged("QuantityAtom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string ProgramName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
                this.RaisePropertyChanged("ProgramName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string OrderLpuGuid {
            get {
                return this.orderLpuGuidField;
            }
            set {
                this.orderLpuGuidField = value;
                this.RaisePropertyChanged("OrderLpuGuid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public bool OrderLpuGuidFound {
            get {
                return this.orderLpuGuidFoundField;
            }
            set {
                this.orderLpuGuidFoundField = value;
                this.RaisePropertyChanged("OrderLpuGuidFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string OrderLpuItemGuid {
            get {
                return this.orderLpuItemGuidField;
            }
            set {
                this.orderLpuItemGuidField = value;
                this.RaisePropertyChanged("OrderLpuItemGuid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public bool OrderLpuItemGuidFound {
            get {
                return this.orderLpuItemGuidFoundField;
            }
            set {
                this.orderLpuItemGuidFoundField = value;
                this.RaisePropertyChanged("OrderLpuItemGuidFound");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public string ProductCode {
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
                this.RaisePropertyChanged("ProductCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public bool IsSignedExternal {
            get {
                return this.isSignedExternalField;
            }
            set {
                this.isSignedExternalField = value;
                this.RaisePropertyChanged("IsSignedExternal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public string SignAuthor {
            get {
                return this.signAuthorField;
            }
            set {
                this.signAuthorField = value;
                this.RaisePropertyChanged("SignAuthor");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public string SignSN {
            get {
                return this.signSNField;
            }
            set {
                this.signSNField = value;
                this.RaisePropertyChanged("SignSN");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public System.DateTime SignValidTo {
            get {
                return this.signValidToField;
            }
            set {
                this.signValidToField = value;
                this.RaisePropertyChanged("SignValidTo");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignValidToSpecified {
            get {
                return this.signValidToFieldSpecified;
            }
            set {
                this.signValidToFieldSpecified = value;
                this.RaisePropertyChanged("SignValidToSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=54)]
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RecipeResponseInfoOut : Entity {
        
        private string idField;
        
        private string statusField;
        
        private string errorMsgField;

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
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
                this.RaisePropertyChanged("ErrorMsg");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LpuRecipeSignatureData : Entity {
        
        private string lastNameField;
        
        private string firstNameField;
        
        private string middleNameField;
        
        private System.DateTime birthDateField;
        
        private bool birthDateFieldSpecified;
        
        private string snilsField;
        
        private string signatureField;
        
        private System.DateTime signDateField;
        
        private bool signDateFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
                this.RaisePropertyChanged("LastName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
                this.RaisePropertyChanged("FirstName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string MiddleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
                this.RaisePropertyChanged("MiddleName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
                this.RaisePropertyChanged("BirthDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BirthDateSpecified {
            get {
                return this.birthDateFieldSpecified;
            }
            set {
                this.birthDateFieldSpecified = value;
                this.RaisePropertyChanged("BirthDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Snils {
            get {
                return this.snilsField;
            }
            set {
                this.snilsField = value;
                this.RaisePropertyChanged("Snils");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Signature {
            get {
                return this.signatureField;
            }
            set {
                this.signatureField = value;
                this.RaisePropertyChanged("Signature");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime SignDate {
            get {
                return this.signDateField;
            }
            set {
                this.signDateField = value;
                this.RaisePropertyChanged("SignDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignDateSpecified {
            get {
                return this.signDateFieldSpecified;
            }
            set {
                this.signDateFieldSpecified = value;
                this.RaisePropertyChanged("SignDateSpecified");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LpuRecipePdfData : Entity {
        
        private string filenameField;
        
        private string filebodyField;
        
        private string fileMd5Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Filename {
            get {
                return this.filenameField;
            }
            set {
                this.filenameField = value;
                this.RaisePropertyChanged("Filename");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Filebody {
            get {
                return this.filebodyField;
            }
            set {
                this.filebodyField = value;
                this.RaisePropertyChanged("Filebody");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string FileMd5 {
            get {
                return this.fileMd5Field;
            }
            set {
                this.fileMd5Field = value;
                this.RaisePropertyChanged("FileMd5");
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LpuRecipe : Entity {
        
        private string recipeSeriaField;
        
        private string recipeNumberField;
        
        private System.DateTime issueDateField;
        
        private bool issueDateFieldSpecified;
        
        private string doctorCodeField;
        
        private string ogrnField;
        
        private string mcodField;
        
        private string snilsField;
        
        private string individualCodeField;
        
        private System.DateTime birthDateField;
        
        private bool birthDateFieldSpecified;
        
        private string sexField;
        
        private string policySeriesField;
        
        private string policyNumberField;
        
        private int okatoField;
        
        private int categoryTypeField;
        
        private string privilegeCategoryCodeField;
        
        private string fundingSourceCodeField;
        
        private int payPercentField;
        
        private string validPeriodCodeField;
        
        private string mkbCodeField;
        
        private string trnCodeField;
        
        private string mnnCodeField;
        
        private string cureformCodeField;
        
        private string dosageField;
        
        private int quantityUnitField;
        
        private int quantityAtomField;
        
        private int scalingRatioField;
        
        private int packageSizeField;
        
        private string signaField;
        
        private bool isSignedField;
        
        private bool badField;
        
        private LpuRecipePdfData[] pdfDataField;
        
        private LpuRecipeSignatureData[] signatureDataField;
        
        private string errorMsgField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RecipeSeria {
            get {
                return this.recipeSeriaField;
            }
            set {
                this.recipeSeriaField = value;
                this.RaisePropertyChanged("RecipeSeria");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RecipeNumber {
            get {
                return this.recipeNumberField;
            }
            set {
                this.recipeNumberField = value;
                this.RaisePropertyChanged("RecipeNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime IssueDate {
            get {
                return this.issueDateField;
            }
            set {
                this.issueDateField = value;
                this.RaisePropertyChanged("IssueDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IssueDateSpecified {
            get {
                return this.issueDateFieldSpecified;
            }
            set {
                this.issueDateFieldSpecified = value;
                this.RaisePropertyChanged("IssueDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string DoctorCode {
            get {
                return this.doctorCodeField;
            }
            set {
                this.doctorCodeField = value;
                this.RaisePropertyChanged("DoctorCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Ogrn {
            get {
                return this.ogrnField;
            }
            set {
                this.ogrnField = value;
                this.RaisePropertyChanged("Ogrn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Mcod {
            get {
                return this.mcodField;
            }
            set {
                this.mcodField = value;
                this.RaisePropertyChanged("Mcod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Snils {
            get {
                return this.snilsField;
            }
            set {
                this.snilsField = value;
                this.RaisePropertyChanged("Snils");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string IndividualCode {
            get {
                return this.individualCodeField;
            }
            set {
                this.individualCodeField = value;
                this.RaisePropertyChanged("IndividualCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public System.DateTime BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
                this.RaisePropertyChanged("BirthDate");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BirthDateSpecified {
            get {
                return this.birthDateFieldSpecified;
            }
            set {
                this.birthDateFieldSpecified = value;
                this.RaisePropertyChanged("BirthDateSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
                this.RaisePropertyChanged("Sex");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string PolicySeries {
            get {
                return this.policySeriesField;
            }
            set {
                this.policySeriesField = value;
                this.RaisePropertyChanged("PolicySeries");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string PolicyNumber {
            get {
                return this.policyNumberField;
            }
            set {
                this.policyNumberField = value;
                this.RaisePropertyChanged("PolicyNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int Okato {
            get {
                return this.okatoField;
            }
            set {
                this.okatoField = value;
                this.RaisePropertyChanged("Okato");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int CategoryType {
            get {
                return this.categoryTypeField;
            }
            set {
                this.categoryTypeField = value;
                this.RaisePropertyChanged("CategoryType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string PrivilegeCategoryCode {
            get {
                return this.privilegeCategoryCodeField;
            }
            set {
                this.privilegeCategoryCodeField = value;
                this.RaisePropertyChanged("PrivilegeCategoryCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string FundingSourceCode {
            get {
                return this.fundingSourceCodeField;
            }
            set {
                this.fundingSourceCodeField = value;
                this.RaisePropertyChanged("FundingSourceCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int PayPercent {
            get {
                return this.payPercentField;
            }
            set {
                this.payPercentField = value;
                this.RaisePropertyChanged("PayPercent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string ValidPeriodCode {
            get {
                return this.validPeriodCodeField;
            }
            set {
                this.validPeriodCodeField = value;
                this.RaisePropertyChanged("ValidPeriodCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string MkbCode {
            get {
                return this.mkbCodeField;
            }
            set {
                this.mkbCodeField = value;
                this.RaisePropertyChanged("MkbCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string TrnCode {
            get {
                return this.trnCodeField;
            }
            set {
                this.trnCodeField = value;
                this.RaisePropertyChanged("TrnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string MnnCode {
            get {
                return this.mnnCodeField;
            }
            set {
                this.mnnCodeField = value;
                this.RaisePropertyChanged("MnnCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string CureformCode {
            get {
                return this.cureformCodeField;
            }
            set {
                this.cureformCodeField = value;
                this.RaisePropertyChanged("CureformCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
                this.RaisePropertyChanged("Dosage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public int QuantityUnit {
            get {
                return this.quantityUnitField;
            }
            set {
                this.quantityUnitField = value;
                this.RaisePropertyChanged("QuantityUnit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public int QuantityAtom {
            get {
                return this.quantityAtomField;
            }
            set {
                this.quantityAtomField = value;
                this.RaisePropertyChanged("QuantityAtom");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public int ScalingRatio {
            get {
                return this.scalingRatioField;
            }
            set {
                this.scalingRatioField = value;
                this.RaisePropertyChanged("ScalingRatio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public int PackageSize {
            get {
                return this.packageSizeField;
            }
            set {
                this.packageSizeField = value;
                this.RaisePropertyChanged("PackageSize");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string Signa {
            get {
                return this.signaField;
            }
            set {
                this.signaField = value;
                this.RaisePropertyChanged("Signa");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public bool IsSigned {
            get {
                return this.isSignedField;
            }
            set {
                this.isSignedField = value;
                this.RaisePropertyChanged("IsSigned");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public bool Bad {
            get {
                return this.badField;
            }
            set {
                this.badField = value;
                this.RaisePropertyChanged("Bad");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("PdfData", Order=30)]
        public LpuRecipePdfData[] PdfData {
            get {
                return this.pdfDataField;
            }
            set {
                this.pdfDataField = value;
                this.RaisePropertyChanged("PdfData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SignatureData", Order=31)]
        public LpuRecipeSignatureData[] SignatureData {
            get {
                return this.signatureDataField;
            }
            set {
                this.signatureDataField = value;
                this.RaisePropertyChanged("SignatureData");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string ErrorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
                this.RaisePropertyChanged("ErrorMsg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
    }
}
