/*
 * Undoable scene command that switches a bulkhead to a user-defined resistance calculation and,
 * from a target resistance, derives either a seal permeability or a vent window area. Execute
 * first snapshots four bulkhead properties, then writes the new values and notifies the scene.
 * Undo writes the snapshot back and notifies again. The four snapshot fields are the only state
 * shared by the two paths, so Undo depends on Execute having run first.
 */
namespace BRASAREX.VentSurvey
{
	using System;
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;

	internal class BulkheadRSelectionCommand : SceneCommandBase
	{
		public BRASAREX.WelmeRen.Common.IRibItem Bulkhead { get; private set; }

		public double TargetResistance { get; private set; }

		public const double MaxResistance = 1000;

		private AirflowProperties.AirRCalculationTypes _initialResistanceType;

		private double _initialVentWindowArea;

		private double _initialUserDefinedPermeability;

		private bool _initialPermeabilityIsUserDefined;

		public override string DisplayName //Localized
		{
			get { return IoC.LanguageIsEnglish ? "Selecting the bulkhead's design resistance" : "Подбор проектного сопротивления перемычки"; }
		}

		public BulkheadRSelectionCommand(BRASAREX.WelmeRen.Common.IRibItem bulkhead, double targetResistance)
		{
			if (bulkhead == null)
				throw new ArgumentNullException("bulkhead");
			// Negative targets are rejected here, while values above MaxResistance are clamped on
			// the next lines, so an input of 2500 is stored as 1000.
			if (targetResistance < 0)
				throw new ArgumentOutOfRangeException("targetResistance");
			Bulkhead = bulkhead;
			TargetResistance = Math.Min(targetResistance, MaxResistance);
		}

		protected override bool ExecuteInternal()
		{
			// The snapshot must be taken before any setter runs; otherwise Undo would restore the
			// new values instead of the old ones.
			SaveBulkheadParams();

			BulkheadProperties.SetRCalculationType(Bulkhead, AirflowProperties.AirRCalculationTypes.UserDefined);
			// Only one branch runs, so either permeability or window area changes, yet
			// RestoreBulkheadParams writes back all four saved values whichever branch ran.
			if (Bulkhead.Template.HasPropertyEnabled(BRASAREX.WelmeRen.Common.RibItemTemplateBase.IsSealProperty))
			{
				BulkheadProperties.SetSealPermeabilityIsUserDefined(Bulkhead, true);

				double permeability = BulkheadProperties.CalculateBulkheadPermeability(Bulkhead, TargetResistance);
				BulkheadProperties.SetSealUserDefinedPermeability(Bulkhead, permeability);
			}
			else
			{
				double area = BulkheadProperties.CalculateBulkheadVentWindowCrossArea(Bulkhead, TargetResistance);
				BulkheadProperties.SetVentWindowArea(Bulkhead, area);
			}

			// Raised after all property writes so the scene sees the finished state of the
			// bulkhead.
			IoC.Scene.RaiseVisualObjectChanged(Bulkhead);

			return true;
		}

		private void SaveBulkheadParams()
		{
			_initialResistanceType = BulkheadProperties.RCalculationType(Bulkhead);
			_initialVentWindowArea = BulkheadProperties.VentWindowArea(Bulkhead);
			_initialUserDefinedPermeability = BulkheadProperties.SealUserDefinedPermeability(Bulkhead);
			_initialPermeabilityIsUserDefined = BulkheadProperties.SealPermeabilityIsUserDefined(Bulkhead);
		}

		protected override void UndoInternal()
		{
			RestoreBulkheadParams();

			IoC.Scene.RaiseVisualObjectChanged(Bulkhead);
		}

		private void RestoreBulkheadParams()
		{
			BulkheadProperties.SetRCalculationType(Bulkhead, _initialResistanceType);
			BulkheadProperties.SetVentWindowArea(Bulkhead, _initialVentWindowArea);
			BulkheadProperties.SetSealUserDefinedPermeability(Bulkhead, _initialUserDefinedPermeability);
			BulkheadProperties.SetSealPermeabilityIsUserDefined(Bulkhead, _initialPermeabilityIsUserDefined);
		}
	}
}
