/*
 * Passes project loading, with its merge flag, straight to MeasurementService.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class MeasurementLoadHandler : ILoadHandler
	{
		#region ILoadHandler Members
		public void Load(IDataProvider dataProvider, bool mergeOption)
		{
			MeasurementService.Default.Load(dataProvider, mergeOption);
		}
		#endregion
	}
}
