using System;
using System.IO;
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace BRASAREX.MI.ProductLicensingServer {

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(IsWrapped=false)]
    public class UpdateResponseMessage
    {

        [MessageHeaderAttribute(Namespace = "MI.ProductLicensingServer")]
        public int ErrorCode;
        
        [MessageHeaderAttribute(Namespace = "MI.ProductLicensingServer")]
        public string ErrorMessage;
        
        [MessageHeaderAttribute(Namespace = "MI.ProductLicensingServer")]
        public System.DateTime PackageDate;
        
        [MessageHeaderAttribute(Namespace = "MI.ProductLicensingServer")]
        public long PackageFileLength;
        
        [MessageHeaderAttribute(Namespace="MI.ProductLicensingServer")]
        public int PackageTypeCode;
        
        [MessageBodyMemberAttribute(Namespace="MI.ProductLicensingServer", Order=0)]
        public System.IO.Stream PackageFileByteStream;
        
        public UpdateResponseMessage() {
        }
        
        public UpdateResponseMessage(int ErrorCode, string ErrorMessage, System.DateTime PackageDate, long PackageFileLength, int PackageTypeCode, System.IO.Stream PackageFileByteStream) {
            this.ErrorCode = ErrorCode;
            this.ErrorMessage = ErrorMessage;
            this.PackageDate = PackageDate;
            this.PackageFileLength = PackageFileLength;
            this.PackageTypeCode = PackageTypeCode;
            this.PackageFileByteStream = PackageFileByteStream;
        }
    }
}
