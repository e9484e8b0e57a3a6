/*
 * Load handler that forwards loading, with its merge flag, to the shared
 * RibItemEconomicCostsTemplateService.Default.
 */
namespace BRASAREX.WelmeRen.Common
{
    public class RibItemEconomicCostsTemplateLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            RibItemEconomicCostsTemplateService.Default.Load(dataProvider, mergeOption);
        }
    }
}
