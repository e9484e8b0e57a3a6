using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Objects, that implement this interface, always will be located over objects of lower layers.
    /// </summary>
    public interface ITopLayerLevelObject : ILayerLevelObject, IVisualObject
    {
        /// <summary>
        /// Assigns the layer level that keeps the object above lower layers.
        /// </summary>
        void SetLayerLevel(ILayerLevel layerLevel);
        /// <summary>
        /// Redeclares Perimeter from IVisualObject, which makes the call ambiguous through this
        /// interface.
        /// </summary>
        Rect Perimeter();
    }
}
