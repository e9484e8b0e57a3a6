/*
 * Defines a hidden display mode that, while active, replaces the scene's current algorithm with a
 * smoke display algorithm and puts the previous algorithm back on deactivation. The wiring exists
 * only after Initialize runs. The activation and deactivation handlers share _prevAlgorithm. A
 * scene reload disables the mode by ModeId.
 */
using System;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	public class DisplayDynamicSmokeMode : SceneDisplayModeBase
	{
		public static readonly Guid ModeId = new Guid("4c5dc17b-40cc-4e08-bb79-db87c7ab03c6");
		public static readonly Guid ModeExclusiveTokenId = new Guid("9cb7a5bd-5de9-4117-b67b-256f09a44dfa");

		/// <summary>
		/// Taken at construction and overwritten on each real activation. Deactivation writes back
		/// whatever it holds.
		/// </summary>
		private IAlgorithm _prevAlgorithm = IoC.Algorithm.Current;

		public override void Initialize()
		{
			OnActivation += (o, e) =>
			{
				// The early return stops _prevAlgorithm from being overwritten with the smoke
				// algorithm itself; otherwise deactivation would leave smoke display in place.
				if (IoC.Algorithm.Current is DisplaySmokeAlgorithm)
					return;

				_prevAlgorithm = IoC.Algorithm.Current;
				IoC.Algorithm.Current = new DisplaySmokeAlgorithm();
			};
			OnDeactivation += (o, e) => IoC.Algorithm.Current = _prevAlgorithm;
			IoC.Scene.SceneReloaded +=
				(o, e) =>
				{
					// При перезагрузке следует отключить режим, так как он сам не является выделением. Выделения
					// осуществляются в алгоритме.
					IoC.Scene.DisableDisplayMode(ModeId);
				};
		}

		public override Guid Id => ModeId;

		public override string DisplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
					return "Показать динамическое задымление";
				else
					return "Display dynamic smoke";
			}
		}

		public override string Description => "";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.CommonId);

		public override double GroupIndex => 1;

		public override ImageSource GroupIcon => null;

		public override Guid CategoryId => new Guid("6311b78b-c3f7-42a9-a799-6508d913ecd1");

		/// <summary>
		/// The mode stays out of the UI, so its ModeId is the handle used to turn it off on reload.
		/// </summary>
		public override bool IsUIVisible => false;

		public override string CategoryName => "Режимы работы";

		public override double CategoryIndex => 0;

		public override string SubCategoryName => "";

		public override ImageSource LargeCategoryIcon => null;

		public override Guid ExclusiveTokenId => ModeExclusiveTokenId;

		public override bool IsForIndicator => false;
	}
}
