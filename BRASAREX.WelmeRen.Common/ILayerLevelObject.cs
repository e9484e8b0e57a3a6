/*
 * A visual object that knows its layer level and its layer.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface ILayerLevelObject : IVisualObject
    {
        ILayerLevel LayerLevel { get; }

        ILayer Layer { get; }
    }
}
