/*
 * Reports an emergency-plan performance problem when the default vent mode service holds no
 * user-saved ventilation mode, and offers a manual fix that runs the command creating one. The
 * rule is not run automatically, its texts follow the interface language, and it is linked to the
 * NoFanOnSchema rule by that type's name.
 */
using BRASAREX.AirflowCalculation;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.BaseRibItems;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.EmergencyPlan
{
    public sealed class NoSavingAiringModesRule : SchemeCheckup.EmergencyResponsePlanRule
    {
        public NoSavingAiringModesRule()
        {
            CheckupType = CheckupType.Performance;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish ?
                                       "The cost saving function is a convenient tool when working with different ventilation modes, which, for example, allows you to instantly switch the regular ventilation mode to reversible" :
                                       "Функция сохранения расходов является удобным инструментом при работе с различными режимами проветривания, которая, к примеру, позволяет мгновенно переключать штатный режим проветривания на реверсивный";
            ErrorText = IoC.LanguageIsEnglish ? "No saved airing modes" : "Не сохранены режимы проветривания";
            ParentRuleType = nameof(NoFanOnSchema);
        }

        public override void SetupPendingErrorName()
        {
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default(CancellationToken))
        {
            // Only UserVentMode entries count, so a list holding only other kinds of modes still
            // fails the check and yields the empty Verifications below.
            if (VentModeService.Default.VentModes.OfType<UserVentMode>().Any())
            {
                return Task.FromResult<Verifications>(null);
            }
            return Task.FromResult(new Verifications());
        }

        protected override void FixRule(object b)
        {
            base.FixRule(b);
            // Runs after the base fix handling and passes no command parameter.
            new CreateUserVentModeCommand().Execute(null);
        }
    }
}
