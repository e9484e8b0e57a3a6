/*
 * A visual object with a direction that Reverse flips.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IDirectedVisualObject : IVisualObject
    {
        void Reverse();
    }
}
