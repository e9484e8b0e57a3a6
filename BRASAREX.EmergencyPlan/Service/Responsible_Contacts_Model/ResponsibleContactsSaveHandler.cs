/*
 * Implements ISaveHandler by passing the data provider straight to the default
 * ResponsibleContactsService instance, which performs the save.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Service.Responsible_Contacts_Model
{
    class ResponsibleContactsSaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            ResponsibleContactsService.Default.Save(dataProvider);
        }
    }
}
