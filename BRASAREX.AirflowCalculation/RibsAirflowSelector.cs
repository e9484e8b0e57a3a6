/*
 * Similar-objects selector for ribs. Starting from any rib, it selects every rib in the scene
 * whose HasDuctwork custom field equals "true", ignoring case. The rib it starts from only has to
 * be a rib; it does not need to match.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.WelmeRen.Common;
	using System;
	using System.Linq;

	public class RibsAirflowSelector : ISimilarObjectsSelector
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "Airflow ribs" : "Выработки с воздухопроводом";

		public double Priority => 2.5;

		public bool IsApplicable(IVisualObject visualObject)
		{
			return visualObject is IRib;
		}

		public void SelectSimilarObjects(IVisualObject visualObject)
		{
			if (visualObject is IRib rib)
			{
				// The matching ribs are gathered right away. The selection change is then deferred
				// through PostponeSelectedObjectChanged and executed as one container command that
				// first clears the selection and then adds the matches.
				IRib[] ribsOfTheSameType = IoC.Scene.Ribs().Where((IRib r) => r.CustomFields["HasDuctwork"] != null && r.CustomFields["HasDuctwork"].Equals("true", StringComparison.InvariantCultureIgnoreCase)).ToArray();
				IoC.Scene.PostponeSelectedObjectChanged(delegate
				{
					string text = IoC.LanguageIsEnglish ? "Selecting ribs of the airflow type" : "Выделение выработок типа воздухопровод";
					new ContainerCommand(text, new ClearSelectionCommand(), new AddSelectedObjectsCommand(ribsOfTheSameType)).Execute().Register();
				});
			}
		}
	}
}
