/*
 * Finds every rib in the scene whose airflow conversion is ToFresh and returns those ribs as the
 * search results. The scene's ribs are copied into a list once and scanned in that order. When no
 * rib matches, the result is an empty list, never null.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System.Collections.Generic;
	using System.Linq;

	internal class AlwaysFreshAirflowSearch : VentilationSearch
	{
		public override string DisplayName => IoC.LanguageIsEnglish ? "Conversion to fresh air" : "Преобразование в свежий поток";

		public override string Description => IoC.LanguageIsEnglish ? "Highlights those airways where used air is turned into fresh air." : "Подсветка тех выработок, в которых использованный воздух превращается в свежий.";

		public override IList<ITextSearchable> Search()
		{
			List<ITextSearchable> result = new List<ITextSearchable>();
			List<IRib> items = Enumerable.ToList(IoC.Scene.Ribs());
			for (int i = 0; i < items.Count; i++)
			{
				IRib rib = items[i];
				if (RibProperties.AirflowConversion(rib) == AirflowConversions.ToFresh)
				{
					result.Add(rib);
				}
			}
			return result;
		}
	}
}
