namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Recipe : Entity {
        
        private string seriaField;
        
        private string numberField;

        private string fioField;
        
        private string unifyIdField;
        
        private string unifyNameField;
        
        private string unifyCodeField;

        private string tradeNameField;
        
        private string nonproprietaryNameField;
        
        private string dosageField;
        
        private string cureFormField;

        private string cureFormIdField;
        
        private decimal quantityField;
        
        private decimal quantityElementsField;
        
        private int packageSizeField;

        private int denominatorField;
        
        private decimal creditField;
        
        private string idLotGlobalField;
        
        private System.DateTime expirationDateField;
        
        private bool expirationDateFieldSpecified;

        private bool allowRecipeReserveMultiSupplierField;
        
        private bool allowRecipeReserveMultiGoscontractField;
        
        private string invalidField;
        
        private RecipeReserveInfo[] recipeReserveInfosField;

        private MnnItem[] mnnItemsField;
        
        private string idField;
        
        private System.DateTime issueDateField;
        
        private bool issueDateFieldSpecified;

        private string feldsherPointMcodField;
        
        private string drugstoreSoldIdField;
        
        private string individualIdField;
        
        private string privilegeCategoryCodeField;

        private string validPeriodField;

        private string moOgrnField;
        
        private string moMcodField;
        
        private string doctorCodeField;
        
        private string mkbCodeField;

        private bool isSignedField;

        private string statusField;

        private System.DateTime incomeDateField;
        
        private bool incomeDateFieldSpecified;

        private string birthDateField;

        private bool isVkField;

        private string urgencyMarkField;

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
        public string Fio {
            get {
                return this.fioField;
            }
            set {
                this.fioField = value;
                this.RaisePropertyChanged("Fio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string UnifyId {
            get {
                return this.unifyIdField;
            }
            set {
                this.unifyIdField = value;
                this.RaisePropertyChanged("UnifyId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string UnifyName {
            get {
                return this.unifyNameField;
            }
            set {
                this.unifyNameField = value;
                this.RaisePropertyChanged("UnifyName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string UnifyCode {
            get {
                return this.unifyCodeField;
            }
            set {
                this.unifyCodeField = value;
                this.RaisePropertyChanged("UnifyCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string TradeName {
            get {
                return this.tradeNameField;
            }
            set {
                this.tradeNameField = value;
                this.RaisePropertyChanged("TradeName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string NonproprietaryName {
            get {
                return this.nonproprietaryNameField;
            }
            set {
                this.nonproprietaryNameField = value;
                this.RaisePropertyChanged("NonproprietaryName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Dosage {
            get {
                return this.dosageField;
            }
            set {
                this.dosageField = value;
                this.RaisePropertyChanged("Dosage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string CureForm {
            get {
                return this.cureFormField;
            }
            set {
                this.cureFormField = value;
                this.RaisePropertyChanged("CureForm");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string CureFormId {
            get {
                return this.cureFormIdField;
            }
            set {
                this.cureFormIdField = value;
                this.RaisePropertyChanged("CureFormId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                this.RaisePropertyChanged("Quantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal QuantityElements {
            get {
                return this.quantityElementsField;
            }
            set {
                this.quantityElementsField = value;
                this.RaisePropertyChanged("QuantityElements");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public int PackageSize {
            get {
                return this.packageSizeField;
            }
            set {
                this.packageSizeField = value;
                this.RaisePropertyChanged("PackageSize");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public int Denominator {
            get {
                return this.denominatorField;
            }
            set {
                this.denominatorField = value;
                this.RaisePropertyChanged("Denominator");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public decimal Credit {
            get {
                return this.creditField;
            }
            set {
                this.creditField = value;
                this.RaisePropertyChanged("Credit");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string IdLotGlobal {
            get {
                return this.idLotGlobalField;
            }
            set {
                this.idLotGlobalField = value;
                this.RaisePropertyChanged("IdLotGlobal");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public bool AllowRecipeReserveMultiSupplier {
            get {
                return this.allowRecipeReserveMultiSupplierField;
            }
            set {
                this.allowRecipeReserveMultiSupplierField = value;
                this.RaisePropertyChanged("AllowRecipeReserveMultiSupplier");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public bool AllowRecipeReserveMultiGoscontract {
            get {
                return this.allowRecipeReserveMultiGoscontractField;
            }
            set {
                this.allowRecipeReserveMultiGoscontractField = value;
                this.RaisePropertyChanged("AllowRecipeReserveMultiGoscontract");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string Invalid {
            get {
                return this.invalidField;
            }
            set {
                this.invalidField = value;
                this.RaisePropertyChanged("Invalid");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=21)]
        public RecipeReserveInfo[] RecipeReserveInfos {
            get {
                return this.recipeReserveInfosField;
            }
            set {
                this.recipeReserveInfosField = value;
                this.RaisePropertyChanged("RecipeReserveInfos");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=22)]
        public MnnItem[] MnnItems {
            get {
                return this.mnnItemsField;
            }
            set {
                this.mnnItemsField = value;
                this.RaisePropertyChanged("MnnItems");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string FeldsherPointMcod {
            get {
                return this.feldsherPointMcodField;
            }
            set {
                this.feldsherPointMcodField = value;
                this.RaisePropertyChanged("FeldsherPointMcod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string DrugstoreSoldId {
            get {
                return this.drugstoreSoldIdField;
            }
            set {
                this.drugstoreSoldIdField = value;
                this.RaisePropertyChanged("DrugstoreSoldId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string IndividualId {
            get {
                return this.individualIdField;
            }
            set {
                this.individualIdField = value;
                this.RaisePropertyChanged("IndividualId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string PrivilegeCategoryCode {
            get {
                return this.privilegeCategoryCodeField;
            }
            set {
                this.privilegeCategoryCodeField = value;
                this.RaisePropertyChanged("PrivilegeCategoryCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string ValidPeriod {
            get {
                return this.validPeriodField;
            }
            set {
                this.validPeriodField = value;
                this.RaisePropertyChanged("ValidPeriod");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string MoOgrn {
            get {
                return this.moOgrnField;
            }
            set {
                this.moOgrnField = value;
                this.RaisePropertyChanged("MoOgrn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string MoMcod {
            get {
                return this.moMcodField;
            }
            set {
                this.moMcodField = value;
                this.RaisePropertyChanged("MoMcod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string DoctorCode {
            get {
                return this.doctorCodeField;
            }
            set {
                this.doctorCodeField = value;
                this.RaisePropertyChanged("DoctorCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string MkbCode {
            get {
                return this.mkbCodeField;
            }
            set {
                this.mkbCodeField = value;
                this.RaisePropertyChanged("MkbCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public bool IsSigned {
            get {
                return this.isSignedField;
            }
            set {
                this.isSignedField = value;
                this.RaisePropertyChanged("IsSigned");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public System.DateTime IncomeDate {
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

        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
                this.RaisePropertyChanged("BirthDate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public bool IsVk {
            get {
                return this.isVkField;
            }
            set {
                this.isVkField = value;
                this.RaisePropertyChanged("IsVk");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string UrgencyMark {
            get {
                return this.urgencyMarkField;
            }
            set {
                this.urgencyMarkField = value;
                this.RaisePropertyChanged("UrgencyMark");
            }
        }
    }
}
