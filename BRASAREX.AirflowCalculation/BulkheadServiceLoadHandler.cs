 /*
  * Holds thin adapters that pass load and save requests to the Default instances of the bulkhead
  * permeability, fan template, rib type and vent mode services. Each passes the data provider and
  * the merge flag through unchanged and adds no logic of its own. Of these services, only the vent
  * mode service gets a save handler as well as a load handler.
  */
 using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    class BulkheadServiceLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            BulkheadPermeabilityService.Default.Load(dataProvider, mergeOption);
        }
    }
    class FanTemplateServiceLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            FanTemplateService.Default.Load(dataProvider, mergeOption);
        }
    }
    class RibTypeServiceLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            RibTypeService.Default.Load(dataProvider, mergeOption);
        }
    }
    /// <summary>
    /// Save side of the vent mode service; VentModeServiceLoadHandler below handles the load side.
    /// </summary>
    class VentModeServiceHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            VentModeService.Default.Save(dataProvider);
        }
    }
    class VentModeServiceLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            VentModeService.Default.Load(dataProvider, mergeOption);
        }
    }
}
