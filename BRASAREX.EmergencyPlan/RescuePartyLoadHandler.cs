/*
 * Load hook that passes the data provider and the merge flag straight to the shared
 * RescuePartyService instance.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class RescuePartyLoadHandler : ILoadHandler
	{
		#region ILoadHandler

		public void Load(IDataProvider dataProvider, bool mergeOption)
		{
			RescuePartyService.Default.Load(dataProvider, mergeOption);
		}

		#endregion
	}
}
