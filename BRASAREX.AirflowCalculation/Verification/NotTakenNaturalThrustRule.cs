/*
 * Checkup rule tied to the natural thrust setting. Its outcome depends only on
 * AirflowCalculationProperties.Default.CalculateAirWeights, and fixing it runs
 * EditAirflowCalculationParametersCommand.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation.Verification;

public sealed class NotTakenNaturalThrustRule : ModelingRule
{
    public NotTakenNaturalThrustRule()
    {
        CheckupType = CheckupType.Default;
        IsAutoRule = false;
        TooltipText = IoC.LanguageIsEnglish
            ? "When calculating the air distribution, it is necessary to take into account the effects of natural thrust, the magnitude of which can be very significant and vary with the seasons"
            : "При расчете распределения воздуха требуется учесть влияния естественной тяги, величина которой может быть весьма значительной и меняться в зависимости от времени года";
        ErrorText = IoC.LanguageIsEnglish 
            ? "The simulation does not take into account the natural thrust"  
            : "При моделировании не учитывается естественная тяга";
        // The parent is named through nameof, so renaming NodeAirTemperatureRule keeps this link
        // in step.
        ParentRuleType = nameof(NodeAirTemperatureRule);
    }
    
    public override void SetupPendingErrorName()
    {
    }

    protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
    {
        // Enabled air weights give null and disabled ones give an empty Verifications object, the
        // same null/empty split that RecyclingCheckNotExecutedRule uses.
        if (AirflowCalculationProperties.Default.CalculateAirWeights) 
            return Task.FromResult((Verifications)null);
        return Task.FromResult(new Verifications());

    }

    protected override void FixRule(object e)
    {
        // The base fix runs first, then the parameters command with a null argument.
        base.FixRule(e);
        new EditAirflowCalculationParametersCommand().Execute(null);
    }
}
