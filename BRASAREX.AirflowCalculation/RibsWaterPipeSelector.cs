/*
 * Similar-objects selector for ribs. Starting from any rib, it selects every rib in the scene
 * whose HasPlumbing custom field equals "true", compared without regard to case. Ribs with a
 * missing field are left out.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.WelmeRen.Common;
	using System;
	using System.Linq;

	public class RibsWaterPipeSelector : ISimilarObjectsSelector
	{
		public string DisplayName => IoC.LanguageIsEnglish ? "Ribs with pipeline" : "Выработки с трубопроводом";

		public double Priority => 2.5;

		public bool IsApplicable(IVisualObject visualObject)
		{
			return visualObject is IRib;
		}

		public void SelectSimilarObjects(IVisualObject visualObject)
		{
			if (visualObject is IRib rib)
			{
				// The matches are fixed at this moment. The deferred command later replaces the
				// current selection with them: it clears first, then adds, inside a single
				// container command.
				IRib[] ribsOfTheSameType = IoC.Scene.Ribs().Where((IRib r) => r.CustomFields["HasPlumbing"] != null && r.CustomFields["HasPlumbing"].Equals("true", StringComparison.InvariantCultureIgnoreCase)).ToArray();
				IoC.Scene.PostponeSelectedObjectChanged(delegate
				{
					string text = IoC.LanguageIsEnglish ? "Selecting ribs of the water pipe type" : "Выделение выработок типа трубопровод";
					new ContainerCommand(text, new ClearSelectionCommand(), new AddSelectedObjectsCommand(ribsOfTheSameType)).Execute().Register();
				});
			}
		}
	}
}
