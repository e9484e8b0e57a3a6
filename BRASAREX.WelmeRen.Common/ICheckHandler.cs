/*
 * Runs one check over the data an IDataProvider exposes.
 */
namespace BRASAREX.WelmeRen.Common
{
    public interface ICheckHandler
    {
        void Check(IDataProvider dataProvider);
    }
}
