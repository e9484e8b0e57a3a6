/*
 * Copies from one visual object to another after copying, and removes, for objects it accepts.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IVisualObjectPostCopyHandler
    {
        bool IsApplicable(IVisualObject visualObject);
        void Copy(IVisualObject fromObject, IVisualObject toObject);
        void Remove(IVisualObject visualObject);
    }
}
