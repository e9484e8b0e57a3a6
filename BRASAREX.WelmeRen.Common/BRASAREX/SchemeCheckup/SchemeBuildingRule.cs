/*
 * Declares an empty abstract subclass of Rule with no members of its own.
 */
namespace BRASAREX.SchemeCheckup
{
	public abstract class SchemeBuildingRule : Rule
	{
	}
}
