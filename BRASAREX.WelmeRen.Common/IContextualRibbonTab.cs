/*
 * A ribbon tab with a group name and an applicability test against a selected object.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IContextualRibbonTab : IRibbonTab
    {
        string GroupName { get; }

        bool IsApplicable(IVisualObject selectedObject);
    }
}
