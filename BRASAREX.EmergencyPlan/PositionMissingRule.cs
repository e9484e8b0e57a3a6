/*
 * Checks that the scene holds at least one point-type node and, when none exist, reports an error
 * whose fix adds a node from the first UI-visible Position template. The rule names
 * SchemeAvailabilityRule as its parent rule.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace BRASAREX.EmergencyPlan
{
	public sealed class PositionMissingRule : EmergencyResponsePlanRule
	{
		public PositionMissingRule()
		{
			CheckupType = CheckupType.Error;
			IsAutoRule = true;
			TooltipText = IoC.LanguageIsEnglish ? "The position of the plan is a set of measures to eliminate the consequences of a certain type of accident in a specific part of the mine, their addition is necessary for the development of an emergency response plan." : "Позицией плана является комплекс мероприятий по ликвидации последствий определенного вида аварии в конкретной части рудника, их добавление необходимо для разработки плана ликвидации аварий";
			ErrorText = IoC.LanguageIsEnglish ? "There are no positions on the plan." : "На плане отсутствуют позиции.";
			ParentRuleType = nameof(SchemeAvailabilityRule);
		}

		public override void SetupPendingErrorName() { }

		protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
		{
			var positions = IoC.Scene.Nodes(NodeType.Point).ToArray();
			// A non-null result with no items is returned only when no point nodes exist; if any
			// point is present, the result is null.
			if (!positions.Any())
				return Task.FromResult(new Verifications(new VerificationItem[0]));
			return Task.FromResult<Verifications>(null);
		}

		protected override void FixRule(object a)
		{
			base.FixRule(a);
			// The base fix runs first; if no template is both UI-visible and a Position, nothing
			// is added.
			var template = IoC.Default.Get<INodeTemplateService>().Templates.FirstOrDefault(t => t.IsUIVisible && t is Position);
			if (template != null)
				new AddNodeShellCommand(template).Execute(null);
		}
	}
}
