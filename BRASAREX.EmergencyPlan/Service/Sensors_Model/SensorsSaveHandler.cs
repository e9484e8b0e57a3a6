/*
 * Implements ISaveHandler by forwarding the data provider unchanged to the default SensorsService
 * instance.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Precaution_Sensors;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Service.Sensors_Model
{
    class SensorsSaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            SensorsService.Default.Save(dataProvider);
        }
    }
}
