/*
 * Load hook that passes the data provider and merge option straight to the shared regulations
 * service.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;

namespace BRASAREX.EmergencyPlan
{
    class RegulationsLoadHandler : ILoadHandler
    {
        public void Load(IDataProvider dataProvider, bool mergeOption)
        {
            RegulationsService.Default.Load(dataProvider, mergeOption);
        }
    }
}
