/*
 * Hands saving of mine sections through the given data provider to MineSectionService.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX
{
	internal class MineSectionSaveHandler : ISaveHandler
	{
		#region ISaveHandler Members
		public void Save(IDataProvider dataProvider)
		{
			MineSectionService.Default.Save(dataProvider);
		}
		#endregion
	}
}
