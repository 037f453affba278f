// The SOAP client of the benefit-drug recipe service, in the form the service reference
// generates: one operation per call RemoteLgotaRecipeService makes, with the types it passes.
namespace ralraRex.DownloadManager.Common.LgotaRecipeServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://tempuri.org/", ConfigurationName="LgotaRecipeServiceReference.RecipeServiceSoap")]
    public interface RecipeServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeResponse", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        RecipeResponseInfoOut RecipeResponse(string clientId, RecipeResponseInfo[] recipes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Recipe[] RecipeRequest(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeRequest2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Recipe[] RecipeRequest2(string clientId, RecipeRequest2 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipesClientSave", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        RecipeClient[] RecipesClientSave(string clientId, RecipeClient[] recipes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeFind", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Recipe RecipeFind(string clientId, string seria, string number, System.DateTime saleDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeCheck", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        string RecipeCheck(string clientId, RecipeResponseInfo recipe);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeDelay", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        string RecipeDelay(string clientId, string seria, string number, System.DateTime date);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeEditCheck", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        string RecipeEditCheck(string clientId, RecipeResponseInfo recipe);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeRequestRepeat", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        Recipe[] RecipeRequestRepeat(string clientId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/RecipeReestrRequest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Entity))]
        RecipeReestr[] RecipeReestrRequest(string clientId);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RecipeServiceSoapChannel : RecipeServiceSoap, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RecipeServiceSoapClient : System.ServiceModel.ClientBase<RecipeServiceSoap>, RecipeServiceSoap {
        
        public RecipeServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public RecipeResponseInfoOut RecipeResponse(string clientId, RecipeResponseInfo[] recipes) {
            return base.Channel.RecipeResponse(clientId, recipes);
        }
        
        public Recipe[] RecipeRequest(string clientId) {
            return base.Channel.RecipeRequest(clientId);
        }
        
        public Recipe[] RecipeRequest2(string clientId, RecipeRequest2 request) {
            return base.Channel.RecipeRequest2(clientId, request);
        }
        
        public RecipeClient[] RecipesClientSave(string clientId, RecipeClient[] recipes) {
            return base.Channel.RecipesClientSave(clientId, recipes);
        }
        
        public Recipe RecipeFind(string clientId, string seria, string number, System.DateTime saleDate) {
            return base.Channel.RecipeFind(clientId, seria, number, saleDate);
        }
        
        public string RecipeCheck(string clientId, RecipeResponseInfo recipe) {
            return base.Channel.RecipeCheck(clientId, recipe);
        }
        
        public string RecipeDelay(string clientId, string seria, string number, System.DateTime date) {
            return base.Channel.RecipeDelay(clientId, seria, number, date);
        }
        
        public string RecipeEditCheck(string clientId, RecipeResponseInfo recipe) {
            return base.Channel.RecipeEditCheck(clientId, recipe);
        }
        
        public Recipe[] RecipeRequestRepeat(string clientId) {
            return base.Channel.RecipeRequestRepeat(clientId);
        }
        
        public RecipeReestr[] RecipeReestrRequest(string clientId) {
            return base.Channel.RecipeReestrRequest(clientId);
        }
    }
}
