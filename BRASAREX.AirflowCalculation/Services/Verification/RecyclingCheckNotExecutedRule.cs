/*
 * Checkup rule whose outcome depends only on whether FindRecirculationShellCommand has recorded
 * any executions in its static counter. Fixing it runs that command.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.AirflowCalculation.Services.Verification;

public sealed class RecyclingCheckNotExecutedRule : ModelingRule
{
    public RecyclingCheckNotExecutedRule()
    {
        CheckupType = CheckupType.Default;
        // The texts are fixed at construction from the interface language, so a later language
        // switch does not change them.
        IsAutoRule = false;
        ErrorText = IoC.LanguageIsEnglish
            ? "Recycle check failed"
            : "Не выполнена проверка рециркуляции";
        TooltipText = IoC.LanguageIsEnglish
            ? "To assess the ability of the ventilation model to maintain the direction and flow of air in the workings when aerodynamic resistance changes, it is necessary to calculate stability"
            : "Для оценки способности вентиляционной модели сохранять направления и расходы воздуха в выработках при изменении аэродинамических сопротивлений требуется произвести расчет устойчивости";
        ParentRuleType = "MineSitesNoLinkWithRibsRule";
    }
    
    public override void SetupPendingErrorName()
    {
    }

    protected override void FixRule(object e)
    {
        // Fixing runs the recirculation search itself, with a null argument.
        new FindRecirculationShellCommand().Execute(null);
    }

    protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
    {
        // A zero counter yields an empty Verifications object; any other count yields null.
        if (FindRecirculationShellCommand.NumberOfExecutions == 0)
            return Task.FromResult(new Verifications());
        return Task.FromResult((Verifications)null);
    }
}
