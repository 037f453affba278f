using ralraRex.Common.Exceptions;
using ralraRex.MetaData.Core;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace ralraRex.DownloadManager.Common.LgotaContractServiceReference{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class Goods : Entity
    {

        private string cEsField;

        private string codeField;

        private string goodsNameField;

        private string producerNameField;

        private string countryNameField;

        private string mnnNameField;

        private string trnNameField;

        private string cureformNameField;

        private string dosageField;

        private string barcodeField;

        private int packageSizeField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string CEs
        {
            get
            {
                return this.cEsField;
            }
            set
            {
                this.cEsField = value;
                RaisePropertyChanged("CEs");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
                RaisePropertyChanged("Code");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string GoodsName
        {
            get
            {
                return this.goodsNameField;
            }
            set
            {
                this.goodsNameField = value;
                RaisePropertyChanged("GoodsName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string ProducerName
        {
            get
            {
                return this.producerNameField;
            }
            set
            {
                this.producerNameField = value;
                RaisePropertyChanged("ProducerName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string CountryName
        {
            get
            {
                return this.countryNameField;
            }
            set
            {
                this.countryNameField = value;
                RaisePropertyChanged("CountryName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public string MnnName
        {
            get
            {
                return this.mnnNameField;
            }
            set
            {
                this.mnnNameField = value;
                RaisePropertyChanged("MnnName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string TrnName
        {
            get
            {
                return this.trnNameField;
            }
            set
            {
                this.trnNameField = value;
                RaisePropertyChanged("TrnName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string CureformName
        {
            get
            {
                return this.cureformNameField;
            }
            set
            {
                this.cureformNameField = value;
                RaisePropertyChanged("CureformName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string Dosage
        {
            get
            {
                return this.dosageField;
            }
            set
            {
                this.dosageField = value;
                RaisePropertyChanged("Dosage");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string Barcode
        {
            get
            {
                return this.barcodeField;
            }
            set
            {
                this.barcodeField = value;
                RaisePropertyChanged("Barcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public int PackageSize
        {
            get
            {
                return this.packageSizeField;
            }
            set
            {
                this.packageSizeField = value;
                RaisePropertyChanged("PackageSize");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Order : Entity
    {

        private string idOrderGlobalField;

        private Contractor contractorField;

        private string idCodeCField;

        private string idCodePField;

        private string idPriceListField;

        private System.DateTime docDateField;

        private bool docDateFieldSpecified;

        private string docNumField;

        private string docStateField;

        private decimal totalSumField;

        private string commentField;

        private string idBillGlobalField;

        private System.DateTime datePlField;

        private bool datePlFieldSpecified;

        private string mnemocodeField;

        private string idContractsGlobalField;

        private string configurationImportField;

        private System.DateTime datePaymentField;

        private bool datePaymentFieldSpecified;

        private System.DateTime dateShippingField;

        private bool dateShippingFieldSpecified;

        private string typeFileField;

        private OrderItem[] orderItemsField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string IdOrderGlobal
        {
            get
            {
                return this.idOrderGlobalField;
            }
            set
            {
                this.idOrderGlobalField = value;
                RaisePropertyChanged("IdOrderGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public Contractor Contractor
        {
            get
            {
                return this.contractorField;
            }
            set
            {
                this.contractorField = value;
                RaisePropertyChanged("Contractor");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string IdCodeC
        {
            get
            {
                return this.idCodeCField;
            }
            set
            {
                this.idCodeCField = value;
                RaisePropertyChanged("IdCodeC");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string IdCodeP
        {
            get
            {
                return this.idCodePField;
            }
            set
            {
                this.idCodePField = value;
                RaisePropertyChanged("IdCodeP");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string IdPriceList
        {
            get
            {
                return this.idPriceListField;
            }
            set
            {
                this.idPriceListField = value;
                RaisePropertyChanged("IdPriceList");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public System.DateTime DocDate
        {
            get
            {
                return this.docDateField;
            }
            set
            {
                this.docDateField = value;
                RaisePropertyChanged("DocDate");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocDateSpecified
        {
            get
            {
                return this.docDateFieldSpecified;
            }
            set
            {
                this.docDateFieldSpecified = value;
                RaisePropertyChanged("DocDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string DocNum
        {
            get
            {
                return this.docNumField;
            }
            set
            {
                this.docNumField = value;
                RaisePropertyChanged("DocNum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string DocState
        {
            get
            {
                return this.docStateField;
            }
            set
            {
                this.docStateField = value;
                RaisePropertyChanged("DocState");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public decimal TotalSum
        {
            get
            {
                return this.totalSumField;
            }
            set
            {
                this.totalSumField = value;
                RaisePropertyChanged("TotalSum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
                RaisePropertyChanged("Comment");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string IdBillGlobal
        {
            get
            {
                return this.idBillGlobalField;
            }
            set
            {
                this.idBillGlobalField = value;
                RaisePropertyChanged("IdBillGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public System.DateTime DatePl
        {
            get
            {
                return this.datePlField;
            }
            set
            {
                this.datePlField = value;
                RaisePropertyChanged("DatePl");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatePlSpecified
        {
            get
            {
                return this.datePlFieldSpecified;
            }
            set
            {
                this.datePlFieldSpecified = value;
                RaisePropertyChanged("DatePlSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public string Mnemocode
        {
            get
            {
                return this.mnemocodeField;
            }
            set
            {
                this.mnemocodeField = value;
                RaisePropertyChanged("Mnemocode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public string IdContractsGlobal
        {
            get
            {
                return this.idContractsGlobalField;
            }
            set
            {
                this.idContractsGlobalField = value;
                RaisePropertyChanged("IdContractsGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public string ConfigurationImport
        {
            get
            {
                return this.configurationImportField;
            }
            set
            {
                this.configurationImportField = value;
                RaisePropertyChanged("ConfigurationImport");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public System.DateTime DatePayment
        {
            get
            {
                return this.datePaymentField;
            }
            set
            {
                this.datePaymentField = value;
                RaisePropertyChanged("DatePayment");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatePaymentSpecified
        {
            get
            {
                return this.datePaymentFieldSpecified;
            }
            set
            {
                this.datePaymentFieldSpecified = value;
                RaisePropertyChanged("DatePaymentSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public System.DateTime DateShipping
        {
            get
            {
                return this.dateShippingField;
            }
            set
            {
                this.dateShippingField = value;
                RaisePropertyChanged("DateShipping");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateShippingSpecified
        {
            get
            {
                return this.dateShippingFieldSpecified;
            }
            set
            {
                this.dateShippingFieldSpecified = value;
                RaisePropertyChanged("DateShippingSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public string TypeFile
        {
            get
            {
                return this.typeFileField;
            }
            set
            {
                this.typeFileField = value;
                RaisePropertyChanged("TypeFile");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 18)]
        public OrderItem[] OrderItems
        {
            get
            {
                return this.orderItemsField;
            }
            set
            {
                this.orderItemsField = value;
                RaisePropertyChanged("OrderItems");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ContractGoods : Entity
    {

        private string idContractsGoodsGlobalField;

        private string idContractsGlobalField;

        private Goods goodsField;

        private decimal quantityField;

        private decimal priceField;

        private System.DateTime dateDeletedField;

        private bool dateDeletedFieldSpecified;

        private string idUserModifiedField;

        private string controlTypeField;

        private System.DateTime dateModifiedField;

        private bool dateModifiedFieldSpecified;

        private string specNameField;

        private string idGosContractGoodsField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string IdContractsGoodsGlobal
        {
            get
            {
                return this.idContractsGoodsGlobalField;
            }
            set
            {
                this.idContractsGoodsGlobalField = value;
                RaisePropertyChanged("IdContractsGoodsGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string IdContractsGlobal
        {
            get
            {
                return this.idContractsGlobalField;
            }
            set
            {
                this.idContractsGlobalField = value;
                RaisePropertyChanged("IdContractsGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Goods Goods
        {
            get
            {
                return this.goodsField;
            }
            set
            {
                this.goodsField = value;
                RaisePropertyChanged("Goods");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public decimal Quantity
        {
            get
            {
                return this.quantityField;
            }
            set
            {
                this.quantityField = value;
                RaisePropertyChanged("Quantity");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public decimal Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
                RaisePropertyChanged("Price");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public System.DateTime DateDeleted
        {
            get
            {
                return this.dateDeletedField;
            }
            set
            {
                this.dateDeletedField = value;
                RaisePropertyChanged("DateDeleted");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateDeletedSpecified
        {
            get
            {
                return this.dateDeletedFieldSpecified;
            }
            set
            {
                this.dateDeletedFieldSpecified = value;
                RaisePropertyChanged("DateDeletedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string IdUserModified
        {
            get
            {
                return this.idUserModifiedField;
            }
            set
            {
                this.idUserModifiedField = value;
                RaisePropertyChanged("IdUserModified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public string ControlType
        {
            get
            {
                return this.controlTypeField;
            }
            set
            {
                this.controlTypeField = value;
                RaisePropertyChanged("ControlType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public System.DateTime DateModified
        {
            get
            {
                return this.dateModifiedField;
            }
            set
            {
                this.dateModifiedField = value;
                RaisePropertyChanged("DateModified");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateModifiedSpecified
        {
            get
            {
                return this.dateModifiedFieldSpecified;
            }
            set
            {
                this.dateModifiedFieldSpecified = value;
                RaisePropertyChanged("DateModifiedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public string SpecName
        {
            get
            {
                return this.specNameField;
            }
            set
            {
                this.specNameField = value;
                RaisePropertyChanged("SpecName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string IdGosContractGoods
        {
            get
            {
                return this.idGosContractGoodsField;
            }
            set
            {
                this.idGosContractGoodsField = value;
                RaisePropertyChanged("IdGosContractGoods");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Contract : Entity
    {

        private string idContractsGlobalField;

        private string nameField;

        private Contractor contractorField;

        private string typeField;

        private System.DateTime startDateField;

        private bool startDateFieldSpecified;

        private System.DateTime endDateField;

        private bool endDateFieldSpecified;

        private int daysOfDelayField;

        private bool typeOfDelayField;

        private string commentField;

        private TaskProgram taskProgramField;

        private string idFeeScaleTpeGlobalField;

        private bool entryField;

        private System.DateTime dateDeletedField;

        private bool dateDeletedFieldSpecified;

        private decimal reqAmountField;

        private bool checkSumField;

        private string idContractsParentField;

        private string contractorCodeField;

        private string fundingSourceField;

        private string idIserModifiedField;

        private bool balanceField;

        private System.DateTime dateContractsField;

        private bool dateContractsFieldSpecified;

        private string periodField;

        private int planTypeField;

        private int dayTreatmentField;

        private decimal percentServiceField;

        private System.DateTime dateModifiedField;

        private bool dateModifiedFieldSpecified;

        private string lotNumField;

        private string protokolField;

        private System.DateTime protokolDateField;

        private bool protokolDateFieldSpecified;

        private string contractorLotWinnerField;

        private bool isDefaultField;

        private ContractGoods[] contractGoodsField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string IdContractsGlobal
        {
            get
            {
                return this.idContractsGlobalField;
            }
            set
            {
                this.idContractsGlobalField = value;
                RaisePropertyChanged("IdContractsGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public Contractor Contractor
        {
            get
            {
                return this.contractorField;
            }
            set
            {
                this.contractorField = value;
                RaisePropertyChanged("Contractor");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
                RaisePropertyChanged("Type");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public System.DateTime StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
                RaisePropertyChanged("StartDate");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartDateSpecified
        {
            get
            {
                return this.startDateFieldSpecified;
            }
            set
            {
                this.startDateFieldSpecified = value;
                RaisePropertyChanged("StartDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
                RaisePropertyChanged("EndDate");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified
        {
            get
            {
                return this.endDateFieldSpecified;
            }
            set
            {
                this.endDateFieldSpecified = value;
                RaisePropertyChanged("EndDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public int DaysOfDelay
        {
            get
            {
                return this.daysOfDelayField;
            }
            set
            {
                this.daysOfDelayField = value;
                RaisePropertyChanged("DaysOfDelay");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool TypeOfDelay
        {
            get
            {
                return this.typeOfDelayField;
            }
            set
            {
                this.typeOfDelayField = value;
                RaisePropertyChanged("TypeOfDelay");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
                RaisePropertyChanged("Comment");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public TaskProgram TaskProgram
        {
            get
            {
                return this.taskProgramField;
            }
            set
            {
                this.taskProgramField = value;
                RaisePropertyChanged("TaskProgram");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string IdFeeScaleTpeGlobal
        {
            get
            {
                return this.idFeeScaleTpeGlobalField;
            }
            set
            {
                this.idFeeScaleTpeGlobalField = value;
                RaisePropertyChanged("IdFeeScaleTpeGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public bool Entry
        {
            get
            {
                return this.entryField;
            }
            set
            {
                this.entryField = value;
                RaisePropertyChanged("Entry");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public System.DateTime DateDeleted
        {
            get
            {
                return this.dateDeletedField;
            }
            set
            {
                this.dateDeletedField = value;
                RaisePropertyChanged("DateDeleted");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateDeletedSpecified
        {
            get
            {
                return this.dateDeletedFieldSpecified;
            }
            set
            {
                this.dateDeletedFieldSpecified = value;
                RaisePropertyChanged("DateDeletedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public decimal ReqAmount
        {
            get
            {
                return this.reqAmountField;
            }
            set
            {
                this.reqAmountField = value;
                RaisePropertyChanged("ReqAmount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 14)]
        public bool CheckSum
        {
            get
            {
                return this.checkSumField;
            }
            set
            {
                this.checkSumField = value;
                RaisePropertyChanged("CheckSum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 15)]
        public string IdContractsParent
        {
            get
            {
                return this.idContractsParentField;
            }
            set
            {
                this.idContractsParentField = value;
                RaisePropertyChanged("IdContractsParent");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 16)]
        public string ContractorCode
        {
            get
            {
                return this.contractorCodeField;
            }
            set
            {
                this.contractorCodeField = value;
                RaisePropertyChanged("ContractorCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 17)]
        public string FundingSource
        {
            get
            {
                return this.fundingSourceField;
            }
            set
            {
                this.fundingSourceField = value;
                RaisePropertyChanged("FundingSource");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 18)]
        public string IdIserModified
        {
            get
            {
                return this.idIserModifiedField;
            }
            set
            {
                this.idIserModifiedField = value;
                RaisePropertyChanged("IdIserModified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 19)]
        public bool Balance
        {
            get
            {
                return this.balanceField;
            }
            set
            {
                this.balanceField = value;
                RaisePropertyChanged("Balance");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 20)]
        public System.DateTime DateContracts
        {
            get
            {
                return this.dateContractsField;
            }
            set
            {
                this.dateContractsField = value;
                RaisePropertyChanged("DateContracts");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateContractsSpecified
        {
            get
            {
                return this.dateContractsFieldSpecified;
            }
            set
            {
                this.dateContractsFieldSpecified = value;
                RaisePropertyChanged("DateContractsSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 21)]
        public string Period
        {
            get
            {
                return this.periodField;
            }
            set
            {
                this.periodField = value;
                RaisePropertyChanged("Period");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 22)]
        public int PlanType
        {
            get
            {
                return this.planTypeField;
            }
            set
            {
                this.planTypeField = value;
                RaisePropertyChanged("PlanType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 23)]
        public int DayTreatment
        {
            get
            {
                return this.dayTreatmentField;
            }
            set
            {
                this.dayTreatmentField = value;
                RaisePropertyChanged("DayTreatment");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 24)]
        public decimal PercentService
        {
            get
            {
                return this.percentServiceField;
            }
            set
            {
                this.percentServiceField = value;
                RaisePropertyChanged("PercentService");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 25)]
        public System.DateTime DateModified
        {
            get
            {
                return this.dateModifiedField;
            }
            set
            {
                this.dateModifiedField = value;
                RaisePropertyChanged("DateModified");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateModifiedSpecified
        {
            get
            {
                return this.dateModifiedFieldSpecified;
            }
            set
            {
                this.dateModifiedFieldSpecified = value;
                RaisePropertyChanged("DateModifiedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 26)]
        public string LotNum
        {
            get
            {
                return this.lotNumField;
            }
            set
            {
                this.lotNumField = value;
                RaisePropertyChanged("LotNum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 27)]
        public string Protokol
        {
            get
            {
                return this.protokolField;
            }
            set
            {
                this.protokolField = value;
                RaisePropertyChanged("Protokol");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 28)]
        public System.DateTime ProtokolDate
        {
            get
            {
                return this.protokolDateField;
            }
            set
            {
                this.protokolDateField = value;
                RaisePropertyChanged("ProtokolDate");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProtokolDateSpecified
        {
            get
            {
                return this.protokolDateFieldSpecified;
            }
            set
            {
                this.protokolDateFieldSpecified = value;
                RaisePropertyChanged("ProtokolDateSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 29)]
        public string ContractorLotWinner
        {
            get
            {
                return this.contractorLotWinnerField;
            }
            set
            {
                this.contractorLotWinnerField = value;
                RaisePropertyChanged("ContractorLotWinner");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 30)]
        public bool IsDefault
        {
            get
            {
                return this.isDefaultField;
            }
            set
            {
                this.isDefaultField = value;
                RaisePropertyChanged("IsDefault");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 31)]
        public ContractGoods[] ContractGoods
        {
            get
            {
                return this.contractGoodsField;
            }
            set
            {
                this.contractGoodsField = value;
                RaisePropertyChanged("ContractGoods");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TaskProgram : Entity
    {

        private string idTaskProgramGlobalField;

        private string taskProgramNameField;

        private string taskProgramCodeField;

        private string taskProgramShortNameField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string IdTaskProgramGlobal
        {
            get
            {
                return this.idTaskProgramGlobalField;
            }
            set
            {
                this.idTaskProgramGlobalField = value;
                RaisePropertyChanged("IdTaskProgramGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string TaskProgramName
        {
            get
            {
                return this.taskProgramNameField;
            }
            set
            {
                this.taskProgramNameField = value;
                RaisePropertyChanged("TaskProgramName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string TaskProgramCode
        {
            get
            {
                return this.taskProgramCodeField;
            }
            set
            {
                this.taskProgramCodeField = value;
                RaisePropertyChanged("TaskProgramCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public string TaskProgramShortName
        {
            get
            {
                return this.taskProgramShortNameField;
            }
            set
            {
                this.taskProgramShortNameField = value;
                RaisePropertyChanged("TaskProgramShortName");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GosContractType : Entity
    {

        private string idGosContractTypeGlobalField;

        private string nameField;

        private string codeField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string IdGosContractTypeGlobal
        {
            get
            {
                return this.idGosContractTypeGlobalField;
            }
            set
            {
                this.idGosContractTypeGlobalField = value;
                RaisePropertyChanged("IdGosContractTypeGlobal");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
                RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
                RaisePropertyChanged("Code");
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GosContractGoods : Entity
    {

        private string idGosContractGoodsField;

        private string idGosContractField;

        private string specNameField;

        private decimal qtyField;

        private decimal priceField;

        private System.DateTime dateDeletedField;

        private bool dateDeletedFieldSpecified;

        private string displayUnitField;

        private bool supAgreementField;

        private decimal supAgreementQtyField;

        private bool overSupplyField;

        private string commentField;

        private string controlTypeField;

        private decimal compensationSumField;

        private Goods goodsField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string IdGosContractGoods
        {
            get
            {
                return this.idGosContractGoodsField;
            }
            set
            {
                this.idGosContractGoodsField = value;
                RaisePropertyChanged("IdGosContractGoods");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string IdGosContract
        {
            get
            {
                return this.idGosContractField;
            }
            set
            {
                this.idGosContractField = value;
                RaisePropertyChanged("IdGosContract");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string SpecName
        {
            get
            {
                return this.specNameField;
            }
            set
            {
                this.specNameField = value;
                RaisePropertyChanged("SpecName");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public decimal Qty
        {
            get
            {
                return this.qtyField;
            }
            set
            {
                this.qtyField = value;
                RaisePropertyChanged("Qty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public decimal Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
                RaisePropertyChanged("Price");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public System.DateTime DateDeleted
        {
            get
            {
                return this.dateDeletedField;
            }
            set
            {
                this.dateDeletedField = value;
                RaisePropertyChanged("DateDeleted");
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateDeletedSpecified
        {
            get
            {
                return this.dateDeletedFieldSpecified;
            }
            set
            {
                this.dateDeletedFieldSpecified = value;
                RaisePropertyChanged("DateDeletedSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public string DisplayUnit
        {
            get
            {
                return this.displayUnitField;
            }
            set
            {
                this.displayUnitField = value;
                RaisePropertyChanged("DisplayUnit");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool SupAgreement
        {
            get
            {
                return this.supAgreementField;
            }
            set
            {
                this.supAgreementField = value;
                RaisePropertyChanged("SupAgreement");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 8)]
        public decimal SupAgreementQty
        {
            get
            {
                return this.supAgreementQtyField;
            }
            set
            {
                this.supAgreementQtyField = value;
                RaisePropertyChanged("SupAgreementQty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public bool OverSupply
        {
            get
            {
                return this.overSupplyField;
            }
            set
            {
                this.overSupplyField = value;
                RaisePropertyChanged("OverSupply");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 10)]
        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
                RaisePropertyChanged("Comment");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 11)]
        public string ControlType
        {
            get
            {
                return this.controlTypeField;
            }
            set
            {
                this.controlTypeField = value;
                RaisePropertyChanged("ControlType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 12)]
        public decimal CompensationSum
        {
            get
            {
                return this.compensationSumField;
            }
            set
            {
                this.compensationSumField = value;
                RaisePropertyChanged("CompensationSum");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 13)]
        public Goods Goods
        {
            get
            {
                return this.goodsField;
            }
            set
            {
                this.goodsField = value;
                RaisePropertyChanged("Goods");
            }
        }
    }
}
