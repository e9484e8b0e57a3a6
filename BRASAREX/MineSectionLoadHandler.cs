/*
 * Passes project loading, with its merge flag, straight to MineSectionService.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class MineSectionLoadHandler : ILoadHandler
	{
		#region ILoadHandler Members
		public void Load(IDataProvider dataProvider, bool mergeOption)
		{
			MineSectionService.Default.Load(dataProvider, mergeOption);
		}
		#endregion
	}
}
