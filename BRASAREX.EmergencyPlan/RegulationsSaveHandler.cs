/*
 * Save hook that hands the data provider to the shared regulations service for saving.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class RegulationsSaveHandler : ISaveHandler
    {
        public void Save(BRASAREX.WelmeRen.Common.IDataProvider dataProvider)
        {
            RegulationsService.Default.Save(dataProvider);
        }
    }
}
