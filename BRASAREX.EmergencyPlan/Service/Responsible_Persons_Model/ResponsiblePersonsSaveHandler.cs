/*
 * Implements ISaveHandler by passing the data provider straight to the default
 * ResponsiblePersonsService instance, which performs the save.
 */
using BRASAREX.EmergencyPlan;
using BRASAREX.EmergencyPlan.UI.Accidents.Services.Responsible_Persons;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.Service.Responsible_Persons_Model
{
    class ResponsiblePersonsSaveHandler : ISaveHandler
    {
        public void Save(IDataProvider dataProvider)
        {
            ResponsiblePersonsService.Default.Save(dataProvider);
        }
    }
}
