/*
 * An algorithm that additionally exposes a settable NewNode.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface IAddNodeAlgorithm : IAlgorithm
    {
        INode NewNode { get; set; }
    }
}
