/*
 * Describes an export template by its display name, sort order and exported-parameter flags.
 */
namespace BRASAREX.AirflowCalculation
{
	internal interface IAirflowDataExportTemplate
	{
		string DisplayName { get; }

		double OrderIndex { get; }

		RibExportParams ExportedParameters { get; }
	}
}
