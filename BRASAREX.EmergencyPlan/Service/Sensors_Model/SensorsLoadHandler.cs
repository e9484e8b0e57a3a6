/*
 * Implements ILoadHandler by forwarding the data provider and merge flag unchanged to the default
 * SensorsService instance.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Service.Sensors_Model
{
    class SensorsLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            SensorsService.Default.Load(dataProvider, mergeOption);
        }
    }
}
