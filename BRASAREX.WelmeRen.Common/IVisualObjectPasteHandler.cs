using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// This interface implements paste logic into IVisualObject.
    /// </summary>
    public interface IVisualObjectPasteHandler
    {
        /// <summary>
        /// Tells whether this handler can paste into the target object.
        /// </summary>
        bool IsApplicable(IVisualObject visualObject);
        /// <summary>
        /// Pastes copiedObject into visualObject, shifted by motionVector, and returns whether it
        /// succeeded.
        /// </summary>
        bool Paste(IVisualObject visualObject, IVisualObject copiedObject, Vector motionVector);
    }
}
