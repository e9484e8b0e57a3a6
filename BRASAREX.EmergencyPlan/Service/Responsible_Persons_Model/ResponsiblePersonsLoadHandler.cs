/*
 * Implements ILoadHandler by passing the data provider and merge flag unchanged to the default
 * ResponsiblePersonsService instance, which performs the load.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Service.Responsible_Persons_Model
{
    class ResponsiblePersonsLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            ResponsiblePersonsService.Default.Load(dataProvider, mergeOption);
        }
    }
}
