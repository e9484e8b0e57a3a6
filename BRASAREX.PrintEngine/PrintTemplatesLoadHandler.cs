/*
 * Forwards load calls, with their merge flag, to the shared PrintTemplatesService.Default.
 */
namespace BRASAREX.PrintEngine
{
    public class PrintTemplatesLoadHandler : BRASAREX.WelmeRen.Common.ILoadHandler
    {
        public void Load(BRASAREX.WelmeRen.Common.IDataProvider dataProvider, bool mergeOption)
        {
            PrintTemplatesService.Default.Load(dataProvider, mergeOption);
        }
    }
}
