/*
 * Hands saving of measurements through the given data provider to MeasurementService.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class MeasurementSaveHandler : ISaveHandler
	{
		#region ISaveHandler Members
		public void Save(IDataProvider dataProvider)
		{
			MeasurementService.Default.Save(dataProvider);
		}
		#endregion
	}
}
