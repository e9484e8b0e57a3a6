/*
 * Handler run to load data from a provider, optionally merging.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface ILoadHandler
    {
        void Load(IDataProvider dataProvider, bool mergeOption);
    }
}
