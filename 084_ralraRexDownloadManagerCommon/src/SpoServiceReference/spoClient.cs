// The SOAP client of the online-store exchange service, in the form the service reference
// generates: one operation per call RemoteTaltaliaStoreSerivce makes, with the types it passes.
namespace ralraRex.DownloadManager.Common.SpoServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="standard.data.taltalia.ru", ConfigurationName="SpoServiceReference.spo")]
    public interface spo {
        
        [System.ServiceModel.OperationContractAttribute(Action="standard.data.taltalia.ru/sendFaulty", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void sendFaulty(EZakazXML clientId, EZakazXML xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="standard.data.taltalia.ru/sendPriceAsParam", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string sendPriceAsParam(EZakazXML clientId, EZakazXML xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="standard.data.taltalia.ru/checkOutOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        EZakazXML checkOutOrder(EZakazXML clientId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface spoChannel : spo, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class spoClient : System.ServiceModel.ClientBase<spo>, spo {
        
        public spoClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void sendFaulty(EZakazXML clientId, EZakazXML xml) {
            base.Channel.sendFaulty(clientId, xml);
        }
        
        public string sendPriceAsParam(EZakazXML clientId, EZakazXML xml) {
            return base.Channel.sendPriceAsParam(clientId, xml);
        }
        
        public EZakazXML checkOutOrder(EZakazXML clientId) {
            return base.Channel.checkOutOrder(clientId);
        }
    }
}
