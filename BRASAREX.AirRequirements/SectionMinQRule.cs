/*
 * Automatic error checkup that lists every mine section where the model's input air quantity is
 * below the required MinQ(). Each item can open that section's panel.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.SchemeCheckup;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Участки, на которые по модели поступает меньше воздуха, чем требуется (как у индикатора MinQIndicator)
	/// </summary>
	internal class SectionMinQRule : AmountAirCalculationRule
	{
		public SectionMinQRule()
		{
			CheckupType = CheckupType.Error;
			IsAutoRule = true;
			SetupPendingErrorName();
		}

		public override void SetupPendingErrorName()
		{
			ErrorText = IoC.LanguageIsEnglish ? "Air quantity is less than required" : "Расход воздуха меньше требуемого";
		}

		protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
		{
			// The comparison is strict: with 12 required, 11.9 is listed and 12 is not. The
			// section list is copied before filtering.
			var items = IoC.MineSections.Sections.ToList().Where(s => AirflowProperties.MineSectionProps.ModelInputQ(s) < s.MinQ())
				.Select(s => new VerificationItem(s.DisplayName, null, s.Id, () => IoC.MessageMediator.Send(new WelmeRen.Common.MessageService.ShowMineSectionPanelMessage(s.Id))))
				.ToArray();
			// Returns null when no section falls short.
			return Task.FromResult(items.Any() ? new Verifications(items) : null);
		}
	}
}
