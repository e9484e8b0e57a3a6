/*
 * Automatic warning checkup that lists every mine section whose required air quantity MinQ() is
 * zero or negative. Each listed item can open that section's panel.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.SchemeCheckup;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Участки, у которых не задан (не рассчитан) требуемый расход воздуха
	/// </summary>
	internal class MinQSpecifiedRule : AmountAirCalculationRule
	{
		public MinQSpecifiedRule()
		{
			CheckupType = CheckupType.Warning;
			IsAutoRule = true;
			SetupPendingErrorName();
		}

		public override void SetupPendingErrorName()
		{
			ErrorText = IoC.LanguageIsEnglish ? "Required air quantity is not specified" : "Не задан требуемый расход воздуха";
		}

		protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
		{
			// Zero counts as missing, so a section with a MinQ() of 0 is listed just like one with
			// a negative value.
			var items = IoC.MineSections.Sections.ToList().Where(s => s.MinQ() <= 0)
				.Select(s => new VerificationItem(s.DisplayName, null, s.Id, () => IoC.MessageMediator.Send(new WelmeRen.Common.MessageService.ShowMineSectionPanelMessage(s.Id))))
				.ToArray();
			// Returns null, not an empty Verifications, when every section has a positive
			// requirement.
			return Task.FromResult(items.Any() ? new Verifications(items) : null);
		}
	}
}
