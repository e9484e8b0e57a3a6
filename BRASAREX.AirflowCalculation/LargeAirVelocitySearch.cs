/*
 * Collects every rib whose air velocity the too-large-velocity rib template flags, reusing the
 * name and description of the matching display mode. Unlike the atmosphere search, it does not
 * enable that mode before returning the list.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.WelmeRen.Common;
	using System.Collections.Generic;
	using System.Linq;

	internal class LargeAirVelocitySearch : VentilationSearch
	{
		private DisplayTooLargeRibAirVelocityMode _mode = new DisplayTooLargeRibAirVelocityMode();

		public override string DisplayName => _mode.DisplayName;

		public override string Description => _mode.Description;

		public override IList<ITextSearchable> Search()
		{
			List<ITextSearchable> result = new List<ITextSearchable>();
			List<IRib> items = Enumerable.ToList(IoC.Scene.Ribs());
			for (int i = 0; i < items.Count; i++)
			{
				IRib rib = items[i];
				if (RibWithTooLargeAirVelocityTemplate.AirVelocityIsTooLarge(rib))
				{
					result.Add(rib);
				}
			}
			return result;
		}
	}
}
