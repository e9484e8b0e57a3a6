namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// IVisualObject copy logic extending interface.
    /// </summary>
    public interface IVisualObjectCopyHandler
    {
        /// <summary>
        /// Type of fromObject must be handled properly.
        /// </summary>
        bool IsApplicable(IVisualObject visualObject);
        /// <summary>
        /// Copies properties from fromobject to toobject.
        /// </summary>
        /// <param name="fromObject">Supports handled by a specific handler type, otherwise throw exception.</param>
        /// <param name="toObject">Can by anything implements IVisualObject interface.</param>
        void Copy(IVisualObject fromObject, IVisualObject toObject);
    }
}
