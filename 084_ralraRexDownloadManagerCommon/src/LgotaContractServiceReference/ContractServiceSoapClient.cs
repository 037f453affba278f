// The SOAP client of the benefit-drug contract service, in the form the service reference
// generates: one operation per call RemoteLgotaContractService makes, with the types it passes.
namespace ralraRex.DownloadManager.Common.LgotaContractServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="LgotaContractServiceReference.ContractServiceSoap")]
    public interface ContractServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GosContractRequest2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        ContractBody GosContractRequest2(string clientId, ContractHeader header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GosContractRequest3", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        ContractBody3 GosContractRequest3(string clientId, ContractHeader3 header);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GovContractDataRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        GosContractData GovContractDataRequest(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/GovContractResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        void GovContractResponse(string clientId, ResultProcessing[] result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ContractRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Contract[] ContractRequest(string clientId, bool withGoods);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ContractResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        void ContractResponse(string clientId, ResultProcessing[] result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/OrderRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Order[] OrderRequest(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/OrderResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        void OrderResponse(string clientId, OrderResponse[] result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/DocumentHashesExchange", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        DocumentHash[] DocumentHashesExchange(string clientId, DocumentHash[] hashes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ProgramRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Program[] ProgramRequest(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SupplierOfferRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        SupplierOfferResult SupplierOfferRequest(string clientId, long ts);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/OperationalOfferAgreementRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        OperationalOfferAgreementResult OperationalOfferAgreementRequest(string clientId, long ts);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/OperationalOfferAgreementDeliveryResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        OperationalOfferAgreementDeliveryInfoOut OperationalOfferAgreementDeliveryResponse(string clientId, long ts, OperationalOfferAgreementDelivery[] performInfo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AgreementRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        AgreementResult AgreementRequest(string clientId, long ts);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/AgreementDeliveryResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        bool AgreementDeliveryResponse(string clientId, long ts, AgreementDelivery[] deliveryInfo);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ContractServiceSoapChannel : ContractServiceSoap, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ContractServiceSoapClient : System.ServiceModel.ClientBase<ContractServiceSoap>, ContractServiceSoap {
        
        public ContractServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ContractBody GosContractRequest2(string clientId, ContractHeader header) {
            return base.Channel.GosContractRequest2(clientId, header);
        }
        
        public ContractBody3 GosContractRequest3(string clientId, ContractHeader3 header) {
            return base.Channel.GosContractRequest3(clientId, header);
        }
        
        public GosContractData GovContractDataRequest(string clientId) {
            return base.Channel.GovContractDataRequest(clientId);
        }
        
        public void GovContractResponse(string clientId, ResultProcessing[] result) {
            base.Channel.GovContractResponse(clientId, result);
        }
        
        public Contract[] ContractRequest(string clientId, bool withGoods) {
            return base.Channel.ContractRequest(clientId, withGoods);
        }
        
        public void ContractResponse(string clientId, ResultProcessing[] result) {
            base.Channel.ContractResponse(clientId, result);
        }
        
        public Order[] OrderRequest(string clientId) {
            return base.Channel.OrderRequest(clientId);
        }
        
        public void OrderResponse(string clientId, OrderResponse[] result) {
            base.Channel.OrderResponse(clientId, result);
        }
        
        public DocumentHash[] DocumentHashesExchange(string clientId, DocumentHash[] hashes) {
            return base.Channel.DocumentHashesExchange(clientId, hashes);
        }
        
        public Program[] ProgramRequest(string clientId) {
            return base.Channel.ProgramRequest(clientId);
        }
        
        public SupplierOfferResult SupplierOfferRequest(string clientId, long ts) {
            return base.Channel.SupplierOfferRequest(clientId, ts);
        }
        
        public OperationalOfferAgreementResult OperationalOfferAgreementRequest(string clientId, long ts) {
            return base.Channel.OperationalOfferAgreementRequest(clientId, ts);
        }
        
        public OperationalOfferAgreementDeliveryInfoOut OperationalOfferAgreementDeliveryResponse(string clientId, long ts, OperationalOfferAgreementDelivery[] performInfo) {
            return base.Channel.OperationalOfferAgreementDeliveryResponse(clientId, ts, performInfo);
        }
        
        public AgreementResult AgreementRequest(string clientId, long ts) {
            return base.Channel.AgreementRequest(clientId, ts);
        }
        
        public bool AgreementDeliveryResponse(string clientId, long ts, AgreementDelivery[] deliveryInfo) {
            return base.Channel.AgreementDeliveryResponse(clientId, ts, deliveryInfo);
        }
    }
}
