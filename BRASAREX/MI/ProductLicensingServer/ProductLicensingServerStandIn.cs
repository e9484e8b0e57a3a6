// Stands in for the generated proxy ProductLicensingServer.cs (left out: its endpoint-configuration
// constructors have no counterpart in .NET's WCF client) and for the maker's licensing server behind it:
// the same contract; the client sends nothing and refuses every request.
namespace BRASAREX.MI.ProductLicensingServer {
    using System.ServiceModel;
    
    [ServiceContract(Namespace="MI.ProductLicensingServer")]
    public interface IProductLicensingServer {
        
        [OperationContract]
        ActivationResponseMessage RequestActivation(ActivationRequestMessage request);
        
        [OperationContract]
        UpdateResponseMessage RequestUpdate(UpdateRequestMessage1 request);
        
        [OperationContract]
        DictionaryResponseMessage RequestDictionary(DictionaryRequestMessage request);
    }
    
    public class ProductLicensingServerClient : ClientBase<IProductLicensingServer>, IProductLicensingServer {
        
        public const int RefusedErrorCode = 1;
        
        public ProductLicensingServerClient() :
                base(new BasicHttpBinding(), new EndpointAddress("http://localhost/")) {
        }
        
        public ActivationResponseMessage RequestActivation(ActivationRequestMessage request) {
            return new ActivationResponseMessage { ErrorCode = RefusedErrorCode, ErrorMessage = "Activation refused" };
        }
        
        public UpdateResponseMessage RequestUpdate(UpdateRequestMessage1 request) {
            return new UpdateResponseMessage { ErrorCode = RefusedErrorCode, ErrorMessage = "Update refused" };
        }
        
        public DictionaryResponseMessage RequestDictionary(DictionaryRequestMessage request) {
            return new DictionaryResponseMessage();
        }
    }
}
