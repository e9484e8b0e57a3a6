/*
 * Root rule of the checkup chain: its ParentRuleType is null, and the other rules here point back
 * to it directly or through other rules. It fails when the scene has no ribs at all. It reads
 * Ribs() rather than the VisibleRibs() that the other rules use. FixRule starts the add-rib
 * command.
 */
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemaEditor;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    public class SchemeAvailabilityRule : SchemeBuildingRule
    {
        public SchemeAvailabilityRule()
        {
            CheckupType = CheckupType.Infrastructure;
            IsAutoRule = true;
            ErrorText = IoC.LanguageIsEnglish ? "The model does not contain workings" : "Модель не содержит выработок";
            TooltipText = IoC.LanguageIsEnglish ? "For the calculations required to build a model" : "Для проведения расчетов требуется построить модель";
            ParentRuleType = null;
        }

        public override void SetupPendingErrorName()
        {
        }

        protected override void FixRule(object c)
        {
            new AddRibShellCommand().Execute(null);
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new())
        {
            return Task.FromResult(IoC.Scene.Ribs().Count == 0 ? new Verifications() : null);
        }
    }
}
