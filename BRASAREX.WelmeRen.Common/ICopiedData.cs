/*
 * Data that can return a copy of itself as ICopiedData.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface ICopiedData
    {
        ICopiedData Copy();
    }
}
