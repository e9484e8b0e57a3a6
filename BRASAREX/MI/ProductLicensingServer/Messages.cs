/*
 * Five unwrapped WCF message contracts for the licensing server's activation, update and
 * dictionary exchanges; only the activation response adds an error code and message as SOAP
 * headers.
 */
namespace BRASAREX.MI.ProductLicensingServer {
    using System.ServiceModel;
    
    // Message contracts of the licensing server's proxy (beside UpdateResponseMessage): each carries the
    // encoded message body as text.
    
    [MessageContractAttribute(IsWrapped=false)]
    public class ActivationRequestMessage {
        /// <summary>
        /// IsWrapped=false with Order=0 puts MessageBody as the sole element directly inside the
        /// SOAP body.
        /// </summary>
        [MessageBodyMemberAttribute(Namespace="MI.ProductLicensingServer", Order=0)]
        public string MessageBody { get; set; }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public class ActivationResponseMessage {
        [MessageHeaderAttribute(Namespace="MI.ProductLicensingServer")]
        public int ErrorCode;
        
        [MessageHeaderAttribute(Namespace="MI.ProductLicensingServer")]
        public string ErrorMessage;
        
        [MessageBodyMemberAttribute(Namespace="MI.ProductLicensingServer", Order=0)]
        public string MessageBody { get; set; }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public class UpdateRequestMessage1 {
        [MessageBodyMemberAttribute(Namespace="MI.ProductLicensingServer", Order=0)]
        public string MessageBody { get; set; }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public class DictionaryRequestMessage {
        [MessageBodyMemberAttribute(Namespace="MI.ProductLicensingServer", Order=0)]
        public string MessageBody { get; set; }
    }
    
    [MessageContractAttribute(IsWrapped=false)]
    public class DictionaryResponseMessage {
        [MessageBodyMemberAttribute(Namespace="MI.ProductLicensingServer", Order=0)]
        public string MessageBody { get; set; }
    }
}
