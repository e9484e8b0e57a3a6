/*
 * Handler that updates visual object identifiers from a VisualObjectIdUpdateContext.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IVisualObjectIdUpdateHandler
    {
        void Update(VisualObjectIdUpdateContext context);
    }
}
