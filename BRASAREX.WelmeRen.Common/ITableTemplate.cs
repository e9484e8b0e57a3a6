/*
 * Named template that applies itself to a table passed as an INode.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface ITableTemplate
    {
        string DisplayName { get; }
        void Apply(INode table);
    }
}
