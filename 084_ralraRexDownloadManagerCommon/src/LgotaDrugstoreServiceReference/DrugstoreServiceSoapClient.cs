// The SOAP client of the benefit-drug drugstore service, in the form the service reference
// generates: one operation per call RemoteLgotaDrugstoreService makes, with the types it passes.
namespace ralraRex.DownloadManager.Common.LgotaDrugstoreServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="LgotaDrugstoreServiceReference.DrugstoreServiceSoap")]
    public interface DrugstoreServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ChangeReserveDays", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        bool ChangeReserveDays(string clientId, int reserve, int delay);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RemainRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        long RemainRequest(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RemainResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        bool RemainResponse(string clientId, long maxTs, Remain[] remain);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ShipmentRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        long ShipmentRequest(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ShipmentResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        bool ShipmentResponse(string clientId, long maxTs, Shipment[] shipment);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ReplicationResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        string ReplicationResponse(string clientId, string lastExportedSession, string lastReceivedSession, System.DateTime lastLoadDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MedAppointmentResponseClosed", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        MedAppointmentResponseClosedOut[] MedAppointmentResponseClosed(string clientId, MedAppointmentResponseClosed[] medAppointmentResponses);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/MedAppointmentRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        MedAppointmentRequestOut MedAppointmentRequest(string clientId, long timeStamp);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface DrugstoreServiceSoapChannel : DrugstoreServiceSoap, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DrugstoreServiceSoapClient : System.ServiceModel.ClientBase<DrugstoreServiceSoap>, DrugstoreServiceSoap {
        
        public DrugstoreServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool ChangeReserveDays(string clientId, int reserve, int delay) {
            return base.Channel.ChangeReserveDays(clientId, reserve, delay);
        }
        
        public long RemainRequest(string clientId) {
            return base.Channel.RemainRequest(clientId);
        }
        
        public bool RemainResponse(string clientId, long maxTs, Remain[] remain) {
            return base.Channel.RemainResponse(clientId, maxTs, remain);
        }
        
        public long ShipmentRequest(string clientId) {
            return base.Channel.ShipmentRequest(clientId);
        }
        
        public bool ShipmentResponse(string clientId, long maxTs, Shipment[] shipment) {
            return base.Channel.ShipmentResponse(clientId, maxTs, shipment);
        }
        
        public string ReplicationResponse(string clientId, string lastExportedSession, string lastReceivedSession, System.DateTime lastLoadDate) {
            return base.Channel.ReplicationResponse(clientId, lastExportedSession, lastReceivedSession, lastLoadDate);
        }
        
        public MedAppointmentResponseClosedOut[] MedAppointmentResponseClosed(string clientId, MedAppointmentResponseClosed[] medAppointmentResponses) {
            return base.Channel.MedAppointmentResponseClosed(clientId, medAppointmentResponses);
        }
        
        public MedAppointmentRequestOut MedAppointmentRequest(string clientId, long timeStamp) {
            return base.Channel.MedAppointmentRequest(clientId, timeStamp);
        }
    }
}
