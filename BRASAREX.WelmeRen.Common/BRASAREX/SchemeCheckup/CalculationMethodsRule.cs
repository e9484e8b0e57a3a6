/*
 * Declares six empty abstract subclasses of Rule, so rules deriving from them inherit Rule's
 * behavior unchanged.
 */
namespace BRASAREX.SchemeCheckup
{
	public abstract class AmountAirCalculationRule : Rule
	{
	}

	public abstract class EmergencyResponsePlanRule : Rule
	{
	}

	public abstract class MilestonesRule : Rule
	{
	}

	public abstract class MineSitesRule : Rule
	{
	}

	public abstract class ModelBuildingRule : Rule
	{
	}

	public abstract class ModelingRule : Rule
	{
	}
}
