/*
 * Flags a manual performance check when any visible branch of the scene has no stability result,
 * meaning its guaranteed flow or its flow deviation is zero. An empty Verifications reports the
 * failure and null reports a pass, the same convention as the saved-modes rule.
 */
using BRASAREX.AirflowProperties;
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX
{
    public sealed class GuaranteedQRule : ModelingRule
    {
        public GuaranteedQRule()
        {
            CheckupType = CheckupType.Performance;
            IsAutoRule = false;
            ErrorText = IoC.LanguageIsEnglish ? "Sustainability calculation failed" : "Не выполнен расчет устойчивости";
            TooltipText = IoC.LanguageIsEnglish ? "To assess the ability of the ventilation model to maintain the direction and flow of air in the workings when the aerodynamic resistance changes, it is necessary to calculate stability" : "Для оценки способности вентиляционной модели сохранять направления и расходы воздуха в выработках при изменении аэродинамических сопротивлений требуется произвести расчет устойчивости";
            ParentRuleType = nameof(NotSetupFanParametersRule);
        }
        public override void SetupPendingErrorName()
        {
        }
        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default(CancellationToken))
        {
            // Math.Abs(x) <= 0 holds only for exactly zero, so a rib with GuaranteedQ 0 and
            // QDeviation 0.3 fails the check, while NaN values never match; the visible ribs are
            // copied into an array before filtering.
            if (IoC.Scene.VisibleRibs().ToArray().Where(r => Math.Abs(r.GuaranteedQ()) <= 0 || Math.Abs(r.QDeviation()) <= 0).Any())
            {
                return Task.FromResult(new Verifications());
            }
            return Task.FromResult<Verifications>(null);
        }

    }
}
