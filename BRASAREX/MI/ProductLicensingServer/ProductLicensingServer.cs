namespace BRASAREX.MI.ProductLicensingServer {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="MI.ProductLicensingServer", ConfigurationName="MI.ProductLicensingServer.IProductLicensingServer")]
    public interface IProductLicensingServer {
        
        [System.ServiceModel.OperationContractAttribute(Action="MI.ProductLicensingServer/IProductLicensingServer/RequestActivation", ReplyAction="MI.ProductLicensingServer/IProductLicensingServer/RequestActivationResponse")]
        BRASAREX.MI.ProductLicensingServer.ActivationResponseMessage RequestActivation(BRASAREX.MI.ProductLicensingServer.ActivationRequestMessage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="MI.ProductLicensingServer/IProductLicensingServer/RequestUpdate", ReplyAction="MI.ProductLicensingServer/IProductLicensingServer/RequestUpdateResponse")]
        BRASAREX.MI.ProductLicensingServer.UpdateResponseMessage RequestUpdate(BRASAREX.MI.ProductLicensingServer.UpdateRequestMessage1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="MI.ProductLicensingServer/IProductLicensingServer/RequestDictionary", ReplyAction="MI.ProductLicensingServer/IProductLicensingServer/RequestDictionaryResponse")]
        BRASAREX.MI.ProductLicensingServer.DictionaryResponseMessage RequestDictionary(BRASAREX.MI.ProductLicensingServer.DictionaryRequestMessage request);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProductLicensingServerClient : System.ServiceModel.ClientBase<IProductLicensingServer>, IProductLicensingServer {
        
        public ProductLicensingServerClient() {
        }
        
        public ProductLicensingServerClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProductLicensingServerClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProductLicensingServerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProductLicensingServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public BRASAREX.MI.ProductLicensingServer.ActivationResponseMessage RequestActivation(BRASAREX.MI.ProductLicensingServer.ActivationRequestMessage request) {
            return base.Channel.RequestActivation(request);
        }
        
        public BRASAREX.MI.ProductLicensingServer.UpdateResponseMessage RequestUpdate(BRASAREX.MI.ProductLicensingServer.UpdateRequestMessage1 request) {
            return base.Channel.RequestUpdate(request);
        }
        
        public BRASAREX.MI.ProductLicensingServer.DictionaryResponseMessage RequestDictionary(BRASAREX.MI.ProductLicensingServer.DictionaryRequestMessage request) {
            return base.Channel.RequestDictionary(request);
        }
    }
}
