namespace BRASAREX.Models
{
    /// <summary>
    /// Wraps an activation call reply; Result carries the activation request message type, not the
    /// response type.
    /// </summary>
    public class ResponseActivationModel
    {
        public ResponseStatus Status { get; set; }
        public MI.ProductLicensingServer.ActivationRequestMessage Result { get; set; }
    }
    /// <summary>
    /// Status plus package details; Result may be null when Status reports a failure.
    /// </summary>
    public class ResponsePackageInfoModel
    {
        public ResponseStatus Status { get; set; }
        public PackageInfoModel Result { get; set; }
    }
    public class PackageInfoModel
    {
        public string ActualVersion { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Null when no update date is known.
        /// </summary>
        public System.DateTime? LastUpdateDate { get; set; }
    }
    public class ResponseStatus
    {
        /// <summary>
        /// Msg is typed as object, so callers must check its runtime type before use.
        /// </summary>
        public object Msg { get; set; }
        public int Type { get; set; }
    }
    public class ResponseUpdateModel
    {
        public ResponseStatus Status { get; set; }
        public MI.ProductLicensingServer.UpdateResponseMessage Result { get; set; }
    }
}
