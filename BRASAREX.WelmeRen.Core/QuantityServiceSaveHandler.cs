/*
 * Forwards a save request to the PhysicalQuantityService singleton with the same data provider.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Core
{
	public class QuantityServiceSaveHandler : ISaveHandler
	{
		public void Save(IDataProvider dataProvider)
		{
			PhysicalQuantityService.Default.Save(dataProvider);
		}
	}
}
