/*
 * Switches the scene into the emergency response plan application mode and undoes part of that on
 * leaving. On activation it records whether the rib end nodes display mode is on, turns it off,
 * hides every edit-only panel and sets the current algorithm to ErPlanAlgorithm.Default. On
 * deactivation it turns the end nodes back on only if they were on before, and shows every panel.
 */
namespace BRASAREX.EmergencyPlan {
	using BRASAREX.WelmeRen.Common;
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using System.Windows.Media;

	public class ApplyingErPlanMode : SceneDisplayModeBase, IDefaultSceneDisplayMode {
		public static readonly Guid ModeId = new Guid("DA14E201-8A6D-4707-BB34-8B8E79DEBA22");
		public static readonly Guid ModeExclusiveTokenId = new Guid("9CB7A5BD-5DE9-4117-B67B-256F09A44DFA");
		public static readonly Guid RibEndNodesModeId = new Guid("F4817527-3139-4602-BBB9-9C95E3AEDE3C");

		/// <summary>
		/// Written on each activation and read on the next deactivation, so the end nodes come back
		/// only if they were showing before.
		/// </summary>
		private bool _ribEndNodesWereInitiallyVisible;

		public override void Initialize() {
			var shell = IoC.Shell;
			// The handlers are attached here, so Initialize must run before the mode is first
			// activated; the shell is read once, now, and captured by both handlers.
			this.OnActivation += (o, e) => {
				_ribEndNodesWereInitiallyVisible = Scene.HasDisplayModeEnabled(RibEndNodesModeId);
				Scene.DisableDisplayMode(RibEndNodesModeId);

				// With no shell, panels are left alone, but the algorithm below is still switched.
				if (shell != null) {
					// ToList copies the filtered panels into a List so that List.ForEach can set
					// each one.
					shell.PanelContainer
						.Panels
						.Where(p => p.IsForEditModeOnly)
						.ToList()
						.ForEach(p => p.PanelIsVisible = false);

					shell.PanelContainer.Refresh();
				}

				IoC.Algorithm.Current = ErPlanAlgorithm.Default;
			};

			this.OnDeactivation += (o, e) => {
				// With no shell at Initialize, deactivation does nothing, not even the end node
				// restore.
				if (shell == null) { return; }

				if (_ribEndNodesWereInitiallyVisible) { Scene.EnableDisplayMode(RibEndNodesModeId); }

				// Every panel is made visible, not only the edit-only ones hidden on activation.
				IoC.Shell.PanelContainer.Panels.ToList().ForEach(p => p.PanelIsVisible = true);
				IoC.Shell.PanelContainer.Refresh();
			};
		}

		public override Guid Id => ModeId;

		public override String DisplayName =>
			IoC.LanguageIsEnglish ? "Applying emergency response plan" : "Задействование плана ликвидации аварий";

		public override String Description => "";

		public override String GroupName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override double GroupIndex => 1;

		public override ImageSource GroupIcon => null;

		public override Guid CategoryId => new Guid("6311B78B-C3F7-42A9-A799-6508D913ECD1");

		public override Boolean IsUIVisible => false;

		public override String CategoryName => "Режимы работы";

		public override double CategoryIndex => 0;

		public override String SubCategoryName => "";

		public override ImageSource LargeCategoryIcon => null;

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public bool IsSchemaEditingMode => false;
		public double PriorityIndex => 10;

		public override bool IsForIndicator => false;
	}
}
