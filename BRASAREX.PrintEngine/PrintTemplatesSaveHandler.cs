/*
 * Forwards save calls to the shared PrintTemplatesService.Default, which serializes its templates.
 */
namespace BRASAREX.PrintEngine
{
    public class PrintTemplatesSaveHandler : BRASAREX.WelmeRen.Common.ISaveHandler
    {

        public void Save(BRASAREX.WelmeRen.Common.IDataProvider dataProvider)
        {
            PrintTemplatesService.Default.Save(dataProvider);
        }
    }
}
