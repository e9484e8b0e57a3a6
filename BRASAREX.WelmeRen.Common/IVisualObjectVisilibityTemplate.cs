/*
 * Ordered visibility check for the visual objects it applies to.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IVisualObjectVisilibityTemplate
    {
        double OrderIndex { get; }
        bool IsApplicable(IVisualObject visualObject);
        bool CheckVisibility(IVisualObject visualObject);
    }
}
