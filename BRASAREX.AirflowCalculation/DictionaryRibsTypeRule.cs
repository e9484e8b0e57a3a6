/*
 * Checks whether the shared rib type list in RibTypeService.Default holds any entries, and offers
 * opening the rib type editor as the remedy. Verification and the fix are separate overrides of
 * ModelBuildingRule; the rule is flagged as not automatic and is linked to the parent rule named
 * NoFanOnSchema.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;
using BRASAREX.SchemeCheckup;
using CheckupType = BRASAREX.WelmeRen.Common.CheckupType;

namespace BRASAREX.AirflowCalculation
{
    public class DictionaryRibsTypeRule : ModelBuildingRule
    {
        public DictionaryRibsTypeRule()
        {
            CheckupType = CheckupType.Calculation;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish ? "Setting types of workings simplifies the process of building a model and reduces the likelihood of error when making properties of workings" : "Задание типов выработок упрощает процесс построения модели и снижает вероятность ошибки при внесении свойств выработок";
            ErrorText = IoC.LanguageIsEnglish ? "Reference types of workings is not filled" : "Справочник типов выработок не заполнен";
            ParentRuleType = "NoFanOnSchema";
        }

        public override void SetupPendingErrorName()
        {

        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new CancellationToken())
        {
            var rib = RibTypeService.Default.RibTypes.OrderBy(t => t.Name).ToList().Count;
            // An empty list yields a Verifications with zero items, while any entries yield null,
            // so the two outcomes differ by object versus null rather than by item count.
            if (rib == 0)
            {
                return Task.FromResult(new Verifications(new VerificationItem[0]));
            }

            return Task.FromResult<Verifications>(null);
        }

        protected override void FixRule(object b)
        {
            // The argument b is not used; the editor command is executed with a null parameter.
            new OpenRibTypeEditorCommand().Execute(null);
        }


    }
}
