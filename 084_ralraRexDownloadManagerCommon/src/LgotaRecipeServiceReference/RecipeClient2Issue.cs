namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class RecipeClient2Issue : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string doctorCodeField;
        
        private string lpuOgrnField;
        
        private string lpuFomsField;
        
        private string snilsField;
        
        private string patientLastnameField;
        
        private string patientFirstnameField;
        
        private string patientMiddlenameField;
        
        private System.Nullable<System.DateTime> patientBirthdayField;
        
        private bool patientBirthdayFieldSpecified;
        
        private string patientSexField;
        
        private string programNameField;
        
        private int privilegeCodeField;
        
        private System.Nullable<int> fundingSourceCodeField;
        
        private bool fundingSourceCodeFieldSpecified;
        
        private System.Nullable<int> nosologyCodeField;
        
        private bool nosologyCodeFieldSpecified;
        
        private string mkbCodeField;
        
        private System.Nullable<System.DateTime> issueDateField;
        
        private bool issueDateFieldSpecified;
        
        private bool isVkField;
        
        private string validPeriodCodeField;
        
        private int payPercentField;
        
        private System.Nullable<long> mnnCodeField;
        
        private bool mnnCodeFieldSpecified;
        
        private System.Nullable<long> trnCodeField;
        
        private bool trnCodeFieldSpecified;
        
        private string dosageField;
        
        private System.Nullable<long> cureformCodeField;
        
        private bool cureformCodeFieldSpecified;
        
        private System.Nullable<decimal> quantityField;
        
        private bool quantityFieldSpecified;
        
        private System.Nullable<int> quantityAtomField;
        
        private bool quantityAtomFieldSpecified;
        
        private string signaField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DoctorCode {
            get {
                return this.doctorCodeField;
            }
            set {
                this.doctorCodeField = value;
                this.RaisePropertyChanged("DoctorCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string LpuOgrn {
            get {
                return this.lpuOgrnField;
            }
            set {
                this.lpuOgrnField = value;
                this.RaisePropertyChanged("LpuOgrn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LpuFoms {
            get {
                return this.lpuFomsField;
            }
            set {
                this.lpuFomsField = value;
                this.RaisePropertyChanged("LpuFoms");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Snils {
            get {
                return this.snilsField;
            }
            set {
                this.snilsField = value;
                this.RaisePropertyChanged("Snils");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string PatientLastname {
            get {
                return this.patientLastnameField;
            }
            set {
                this.patientLastnameField = value;
                this.RaisePropertyChanged("PatientLastname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string PatientFirstname {
            get {
                return this.patientFirstnameField;
            }
            set {
                this.patientFirstnameField = value;
                this.RaisePropertyChanged("PatientFirstname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string PatientMiddlename {
            get {
                return this.patientMiddlenameField;
            }
            set {
                this.patientMiddlenameField = value;
                this.RaisePropertyChanged("PatientMiddlename");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<System.DateTime> PatientBirthday {
            get {
                return this.patientBirthdayField;
            }
            set {
                this.patientBirthdayField = value;
                this.RaisePropertyChanged("PatientBirthday");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PatientBirthdaySpecified {
            get {
                return this.patientBirthdayFieldSpecified;
            }
            set {
                this.patientBirthdayFieldSpecified = value;
                this.RaisePropertyChanged("PatientBirthdaySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string PatientSex {
            get {
                return this.patientSexField;
            }
            set {
                this.patientSexField = value;
                this.RaisePropertyChanged("PatientSex");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ProgramName {
            get {
                return this.programNameField;
            }
            set {
                this.programNameField = value;
                this.RaisePropertyChanged("ProgramName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int PrivilegeCode {
            get {
                return this.privilegeCodeField;
            }
            set {
                this.privilegeCodeField = value;
                this.RaisePropertyChanged("PrivilegeCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<int> FundingSourceCode {
            get {
                return this.fundingSourceCodeField;
            }
            set {
                this.fundingSourceCodeField = value;
                this.RaisePropertyChanged("FundingSourceCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FundingSourceCodeSpecified {
            get {
                return this.fundingSourceCodeFieldSpecified;
            }
            set {
                this.fundingSourceCodeFieldSpecified = value;
                this.RaisePropertyChanged("FundingSourceCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<int> NosologyCode {
            get {
                return this.nosologyCodeField;
            }
            set {
                this.nosologyCodeField = value;
                this.RaisePropertyChanged("NosologyCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NosologyCodeSpecified {
            get {
                return this.nosologyCodeFieldSpecified;
            }
            set {
                this.nosologyCodeFieldSpecified = value;
                this.RaisePropertyChanged("NosologyCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string MkbCode {
            get {
                return this.mkbCodeField;
            }
            set {
                this.mkbCodeField = value;
                this.RaisePropertyChanged("MkbCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<System.DateTime> IssueDate {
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public bool IsVk {
            get {
                return this.isVkField;
            }
            set {
                this.isVkField = value;
                this.RaisePropertyChanged("IsVk");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string ValidPeriodCode {
            get {
                return this.validPeriodCodeField;
            }
            set {
                this.validPeriodCodeField = value;
                this.RaisePropertyChanged("ValidPeriodCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public int PayPercent {
            get {
                return this.payPercentField;
            }
            set {
                this.payPercentField = value;
                this.RaisePropertyChanged("PayPercent");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public System.Nullable<long> MnnCode {
            get {
                return this.mnnCodeField;
            }
            set {
                this.mnnCodeField = value;
                this.RaisePropertyChanged("MnnCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MnnCodeSpecified {
            get {
                return this.mnnCodeFieldSpecified;
            }
            set {
                this.mnnCodeFieldSpecified = value;
                this.RaisePropertyChanged("MnnCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public System.Nullable<long> TrnCode {
            get {
                return this.trnCodeField;
            }
            set {
                this.trnCodeField = value;
                this.RaisePropertyChanged("TrnCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrnCodeSpecified {
            get {
                return this.trnCodeFieldSpecified;
            }
            set {
                this.trnCodeFieldSpecified = value;
                this.RaisePropertyChanged("TrnCodeSpecified");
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public System.Nullable<long> CureformCode {
            get {
                return this.cureformCodeField;
            }
            set {
                this.cureformCodeField = value;
                this.RaisePropertyChanged("CureformCode");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CureformCodeSpecified {
            get {
                return this.cureformCodeFieldSpecified;
            }
            set {
                this.cureformCodeFieldSpecified = value;
                this.RaisePropertyChanged("CureformCodeSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public System.Nullable<decimal> Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
                this.RaisePropertyChanged("Quantity");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified {
            get {
                return this.quantityFieldSpecified;
            }
            set {
                this.quantityFieldSpecified = value;
                this.RaisePropertyChanged("QuantitySpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public System.Nullable<int> QuantityAtom {
            get {
                return this.quantityAtomField;
            }
            set {
                this.quantityAtomField = value;
                this.RaisePropertyChanged("QuantityAtom");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantityAtomSpecified {
            get {
                return this.quantityAtomFieldSpecified;
            }
            set {
                this.quantityAtomFieldSpecified = value;
                this.RaisePropertyChanged("QuantityAtomSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string Signa {
            get {
                return this.signaField;
            }
            set {
                this.signaField = value;
                this.RaisePropertyChanged("Signa");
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
