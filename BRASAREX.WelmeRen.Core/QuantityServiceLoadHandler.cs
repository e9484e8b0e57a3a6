/*
 * Forwards a load request and its merge flag to the PhysicalQuantityService singleton.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class QuantityServiceLoadHandler : ILoadHandler
	{
		public void Load(IDataProvider dataProvider, bool mergeOption)
		{
			PhysicalQuantityService.Default.Load(dataProvider, mergeOption);
		}
	}
}
