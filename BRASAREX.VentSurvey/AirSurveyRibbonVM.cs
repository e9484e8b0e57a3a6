/*
 * View model that exposes the survey ribbon's commands as read-only properties, each created once
 * together with the model.
 */
using BRASAREX.VentJournal;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	/// Команды групп съемки на ленте; команды, зависящие от выделения, обновляются при его смене.
	/// </summary>
	internal class AirSurveyRibbonVM : ViewModelBase
	{
		public CalculateQDistributionCommand CalculateQDistributionCommand { get; } = new CalculateQDistributionCommand();

		public EditQDistributionParametersCommand EditQDistributionParametersCommand { get; } = new EditQDistributionParametersCommand();

		public CalculatePressureDistributionCommand CalculatePressureDistributionCommand { get; } = new CalculatePressureDistributionCommand();

		public EditPressureDistributionParametersCommand EditPressureDistributionParametersCommand { get; } = new EditPressureDistributionParametersCommand();

		public SetProjectResistancesCommand SetProjectResistancesCommand { get; } = new SetProjectResistancesCommand();

		public SetRibProjectResistanceCommand SetRibProjectResistanceCommand { get; } = new SetRibProjectResistanceCommand();

		public SetBulkheadProjectResistanceCommand SetBulkheadProjectResistanceCommand { get; } = new SetBulkheadProjectResistanceCommand();

		public EditAtmosphereMeasurementsCommand EditAtmosphereMeasurementsCommand { get; } = new EditAtmosphereMeasurementsCommand();

		public TransferMeasurementsShellCommand TransferMeasurementsCommand { get; } = new TransferMeasurementsShellCommand();

		public AirSurveyRibbonVM()
		{
			// Only the two single-object resistance commands are refreshed on selection change;
			// the other commands get no refresh from here. The handler is never removed, so each
			// model created adds one more.
			IoC.Scene.SelectionChanged += (o, e) =>
			{
				SetRibProjectResistanceCommand.RefreshCanExecute();
				SetBulkheadProjectResistanceCommand.RefreshCanExecute();
			};
		}
	}
}
