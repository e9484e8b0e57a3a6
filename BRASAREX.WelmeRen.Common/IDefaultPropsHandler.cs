/*
 * Applies default properties to visual objects it declares itself applicable to.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IDefaultPropsHandler
    {
        bool IsApplicable(IVisualObject visualObject);

        void SetDefaultProps(IVisualObject visualObject);
    }
}
