/*
 * Drives mouse interaction while heat-simulation results are shown on the scene. Starting it
 * clears the selection, and mouse moves run a navigator hit test. A double click on a rib opens a
 * results form for the current heat model and time. Finishing or cancelling closes any navigator
 * tooltip, switches off the heat view display mode and closes every rib results form before the
 * base class finishes. One lazily created instance is shared through Default, because the
 * constructor is private.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows.Controls;

namespace BRASAREX.Heat
{
	internal class HeatModelResultsViewingAlgorithm : AlgorithmBase
	{
		private static HeatModelResultsViewingAlgorithm _default;

		public static HeatModelResultsViewingAlgorithm Default
		{
			get
			{
				return _default ?? (_default = new HeatModelResultsViewingAlgorithm());
			}
		}

		public Guid IdValue = new Guid("2a6f5c45-67c3-4f7e-ba58-d3d6130cc51f");

		public override Guid Id => IdValue;

		public override string Name
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Теплораспределение";
				}
				return "Heat Viewing";
			}
		}

		private HeatModelResultsViewingAlgorithm()
		{
		}

		public override void Start()
		{
			base.Start();
			new ClearSelectionCommand().Execute().Register();
		}

		public override void OnMouseMove(AlgorithmMouseEventArgs e)
		{
			base.OnMouseMove(e);
			INavigator navigator = IoC.Navigator;
			navigator.HitTest(e);
		}

		public override void OnMouseDown(AlgorithmMouseEventArgs e)
		{
			base.OnMouseDown(e);
			// Without a current model or a current time there is nothing to show, and
			// CurrentTime.Value below would throw on an empty value.
			if (HeatModelResults.CurrentHeatModel == null || !HeatModelResults.CurrentTime.HasValue)
			{
				return;
			}
			IVisualObject visualObject = IoC.Navigator.HitTestVisualObject(e, (Func<IVisualObject, bool>)null);
			// The hit test runs on every press, but single clicks stop here, so only a double
			// click on a rib opens a form.
			if (e.ClickCount <= 1)
			{
				return;
			}
			if (visualObject is IRib rib)
			{
				RibHeatModelResultsForm ribHeatModelResultsForm = new RibHeatModelResultsForm(rib, HeatModelResults.CurrentHeatModel, HeatModelResults.CurrentTime.Value);
				if (ribHeatModelResultsForm.FormCanBeOpened)
				{
					ribHeatModelResultsForm.Show();
				}
			}
		}

		protected override void FinishOrCancel(IAlgorithm newAlgo = null)
		{
			INavigator navigator = IoC.Navigator;
			if (navigator.ToolTip != null)
			{
				((ToolTip)navigator.ToolTip).IsOpen = false;
			}
			navigator.ToolTip = null;
			IoC.Scene.DisableDisplayMode(HeatModelViewMode.ModeId);
			RibHeatModelResultsForm.CloseAllOpenedForms();
			base.FinishOrCancel(newAlgo);
		}
	}
}
