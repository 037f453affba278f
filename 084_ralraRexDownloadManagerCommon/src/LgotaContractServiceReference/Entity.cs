namespace ralraRex.DownloadManager.Common.LgotaContractServiceReference {
    using System;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AgreementItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierOffer))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierOfferResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AgreementPeriodItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AgreementPeriod))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Product))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GosContractGoods))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplierOfferItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AgreementResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AgreementDelivery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Product3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Service3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractType3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProgramType3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Program3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contractor3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractPersonification3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractItem3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contract3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractBody3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractHeader3))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Product2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Service2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractType2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProgramType2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Program2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contractor2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractItem2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contract2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractBody))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractHeader))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProgramType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Program))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentHash))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderItemResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderResponse))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrderItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Order))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractGoods))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contract))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GosContractType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Goods))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Agreement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FundingSource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskProgram))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Contractor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ContractorLotWinner))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GosContract))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperationalOfferAgreementDeliveryInfoOut))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperationalOfferAgreementDelivery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperationalOfferAgreementItem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperationalOfferAgreement))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OperationalOfferAgreementResult))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public abstract partial class Entity : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler2, original);
                } while ((object.ReferenceEquals(handler, original) == false));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler original;
                do {
                    original = handler;
                    System.ComponentModel.PropertyChangedEventHandler handler2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(original, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, handler2, original);
                } while ((object.ReferenceEquals(handler, original) == false));
            }
        }
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
