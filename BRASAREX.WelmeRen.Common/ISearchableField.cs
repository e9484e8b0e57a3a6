namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Interface must be implemented by classes that will be used for searching as a specific field in IVisualObject.
    /// </summary>
    public interface ISearchableField
    {
        /// <summary>
        /// Check whether this search parameter is applicable to specific visual object
        /// </summary>
        /// <param name="visualObject"></param>
        bool IsApplicable(IVisualObject visualObject);

        /// <summary>
        /// Returns text presentation of visual object. If this field is not applicable for visual object, then empty string should be returned from this method.
        /// </summary>
        /// <param name="visualObject"></param>
        string FieldValue(IVisualObject visualObject);
    }
}
