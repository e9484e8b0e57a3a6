namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// This interface extends IVisualObject delete logic by adding specific handlers based on different object types
    /// </summary>
    public interface IVisualObjectDeleteHandler
    {
        /// <summary>
        /// Specifies could be selected inner types of the IVisualObject.
        /// </summary>
        bool IsForInnerSelection { get; }
        
        /// <summary>
        /// Show priority of delete handler.
        /// </summary>
        double Priority { get; }

        /// <summary>
        /// Return True by IVisualObject types of visualObject, that can be deleted using this delete handler.
        /// </summary>
        bool IsApplicable(IVisualObject visualObject);
        
        /// <summary>
        /// Perform deletion of a visualObject.
        /// </summary>
        /// <returns>Returns True if deletion complete succesfully.</returns>
        bool Delete(IVisualObject visualObject);

        /// <summary>
        /// Undoes the last Delete made by this instance.
        /// </summary>
        void Restore();
        /// <summary>
        /// Returns a fresh handler, so each deletion keeps its own state for Restore.
        /// </summary>
        IVisualObjectDeleteHandler CreateNew();
    }
}
