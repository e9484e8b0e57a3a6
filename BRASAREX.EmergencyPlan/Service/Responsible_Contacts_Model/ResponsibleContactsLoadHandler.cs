/*
 * Implements ILoadHandler by passing the data provider and merge flag unchanged to the default
 * ResponsibleContactsService instance, which performs the load.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Service.Responsible_Contacts_Model
{
    class ResponsibleContactsLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            ResponsibleContactsService.Default.Load(dataProvider, mergeOption);
        }
    }
}
