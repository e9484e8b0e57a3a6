/*
 * Automatic checkup rule, reported as an error, that requires at least one thrust source in the
 * scene. Verification scans the scene's rib items for templates with the fan or booster fan
 * property enabled. The fix executes the command that adds a StationaryFan. The error and tooltip
 * texts are chosen by UI language once, at construction.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.BaseRibItems
{
    public class NoFanOnSchema : ModelBuildingRule
    {
        public NoFanOnSchema()
        {
            IsAutoRule = true;
            CheckupType = CheckupType.Error;
            ErrorText = IoC.LanguageIsEnglish
                ? "The model does not contain thrust sources"
                : "Модель не содержит источников тяги";
            TooltipText = IoC.LanguageIsEnglish
                ? "Air traffic simulation requires that there is at least one thrust source in the network. It is necessary to install a fan in the development."
                : "Для моделирования движения воздуха требуется, чтобы в сети был хотя бы один источник тяги. Необходимо установить в выработке вентилятор.";
            ParentRuleType = "NotConnectionAtmosphereRule";
        }

        public override void SetupPendingErrorName()
        {

        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            // If the scene or its item list is null, fans stays null and the length test fails.
            // The rule then yields an empty Verifications, the same result as a scene with no fan.
            // With at least one fan it yields null instead.
            var fans = IoC.Scene?.RibItems()?.Where(w =>
                    (w.Template?.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty) ?? false)
                    || (w.Template?.HasPropertyEnabled(RibItemTemplateBase.IsBoosterFanProperty) ?? false))
                .ToArray();
            if (fans?.Length > 0)
            {
                return Task.FromResult<Verifications>(null);
            }

            return Task.FromResult(new Verifications(new VerificationItem[0]));
        }

        protected override void FixRule(object i)
        {
            new AddRibItemShellCommand(new StationaryFan()).Execute(null);
        }
    }
}
