/*
 * Save hook that hands the data provider to the shared RescuePartyService for writing.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class RescuePartySaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            RescuePartyService.Default.Save(dataProvider);
        }
    }
}
