/*
 * Save handler that hands the data provider to the shared template service for saving.
 */
namespace BRASAREX.WelmeRen.Common
{
    public class RibItemEconomicCostsTemplateSaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            RibItemEconomicCostsTemplateService.Default.Save(dataProvider);
        }
    }
}
