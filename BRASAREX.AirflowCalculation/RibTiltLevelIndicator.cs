/*
 * Rib indicator that shows the tilt angle in degrees, with an arrow as its short label.
 * IsDisplayed stores the rib it is asked about, and the arrow is computed from that stored rib.
 * The arrow is therefore correct only if IsDisplayed runs for a rib before its short name is read,
 * and before any call the label is empty.
 */
namespace BRASAREX.AirflowCalculation
{
	using BRASAREX.AirflowProperties;
	using BRASAREX.WelmeRen.Common;
	using System;

	public class RibTiltLevelIndicator : RibQuantityIndicator
	{
		private IRib _currentRib;

		public readonly Guid IdValue = new Guid("18381f94-de09-4413-8bdd-9e19b72fdfb6");

		public override Guid Id => IdValue;

		public override Guid QuantityId => DegreeQuantity.IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Tilt" : "Уклон";

		public override string GroupName => IoC.Language.Text(CommonUITextModule.VentilationInputDataId);

		public override double GroupIndex => 1.0;

		public override double OrderIndex => 3.0;

		public override string ShortDisplayName => GetDirection();

		private string GetDirection()
		{
			if (_currentRib == null)
			{
				return string.Empty;
			}
			IRibNode fromNode = _currentRib.FirstSegment.FromNode;
			IRibNode toNode = _currentRib.LastSegment.ToNode;
			bool flag = false;
			// Compares the start of the first segment with the end of the last segment. If the
			// start is left of the end, the arrow is ← when the end is higher; otherwise it is ←
			// when the start is higher. For example, start X 0 at elevation 10 and end X 100 at
			// elevation 20 gives ←, so the arrow points toward the lower end. Equal elevations
			// give →.
			flag = ((!(fromNode.Location.X < toNode.Location.X)) ? (fromNode.Elevation > toNode.Elevation) : (fromNode.Elevation < toNode.Elevation));
			if (!flag)
			{
				return "→";
			}
			return "←";
		}

		public override bool IsDisplayed(IRib rib)
		{
			_currentRib = rib ?? throw new ArgumentNullException("rib");
			if (IoC.Scene.HasDisplayModeEnabled(DisplayRibTiltAngleMode.ModeId))
			{
				return true;
			}
			return rib.HasIndicator(IdValue);
		}

		public override bool IsSeparatorVisible()
		{
			return false;
		}

		public override object Value(IRib rib)
		{
			if (rib == null)
			{
				throw new ArgumentNullException("rib");
			}
			return RibProperties.CalculateTiltAngle(rib);
		}
	}
}
