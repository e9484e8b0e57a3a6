/*
 * Undoable scene command that gives an airway a design resistance derived from its survey result.
 * Executing snapshots the calculation type, surface type and user-defined alpha, then computes
 * alpha from the survey resistance, clears the surface type, stores the alpha and switches the
 * type to design. Undo restores the three snapshots. Both directions raise a change notification
 * for the airway so the scene reflects the new state.
 */
namespace BRASAREX.VentSurvey
{
	using System;
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;

	/// <summary>
	/// Undoable command that sets an airway's design resistance (its alpha) to the resistance found
	/// by the survey.
	/// </summary>
	internal class RibRSelectionCommand : SceneCommandBase
	{
		public IRib Rib { get; private set; }

		/// <summary>
		/// This field and the two after it are filled only by ExecuteInternal, so Undo is
		/// meaningful only after an execution.
		/// </summary>
		private AirRCalculationTypes _initialRType;

		private Guid? _initialSurfaceTypeId;

		private double _initialAlpha;

		public override string DisplayName //Localized
		{
			get { return IoC.LanguageIsEnglish ? "Selecting the airway's design resistance" : "Подбор проектного сопротивления выработки"; }
		}

		public RibRSelectionCommand(IRib rib)
		{
			// A null airway is rejected at construction, so the command never runs without a
			// target.
			if (rib == null)
				throw new ArgumentNullException("rib");
			Rib = rib;
		}

		protected override bool ExecuteInternal()
		{
			// The snapshot is taken before any setter runs, so Undo returns the exact prior values
			// even when the command is executed again later.
			_initialRType = RibProperties.RType(Rib);
			_initialSurfaceTypeId = RibProperties.SurfaceTypeId(Rib);
			_initialAlpha = RibProperties.UserDefinedAlpha(Rib);

			// The survey resistance is turned into an alpha while the airway still has its
			// original surface type and calculation type.
			var alpha = RibProperties.CalculateRibAlpha(Rib, RibProperties.CalculateRDefinedBySurvey(Rib));
			// Без типа поверхности коэффициент берется из модели (CalculateAlpha)
			RibProperties.SetSurfaceTypeId(Rib, null);
			RibProperties.SetUserDefinedAlpha(Rib, alpha);
			// The design type is set last, after the alpha it will use is in place.
			RibProperties.SetRType(Rib, AirRCalculationTypes.ByDesign);

			// Without this notification the scene keeps showing the airway's old state.
			IoC.Scene.RaiseVisualObjectChanged(Rib);

			return true;
		}

		protected override void UndoInternal()
		{
			// Undo restores all three values, including a surface type id that may have been null
			// before.
			RibProperties.SetRType(Rib, _initialRType);
			RibProperties.SetSurfaceTypeId(Rib, _initialSurfaceTypeId);
			RibProperties.SetUserDefinedAlpha(Rib, _initialAlpha);

			IoC.Scene.RaiseVisualObjectChanged(Rib);
		}
	}
}
