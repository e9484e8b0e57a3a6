/*
 * A recommendation check that reports when the scene has at most one layer, and whose fix opens
 * the layer panel. It passes when more than one layer exists.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRASAREX.SchemaEditor
{
    public sealed class LayersNotUsedRule : SchemeBuildingRule
    {
        public LayersNotUsedRule()
        {
            CheckupType = CheckupType.Recommendation;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? "Layers allow you to place workings in accordance with their elevations, set group properties, and also hide or display technological horizons. Creating additional layers is optional, but it greatly simplifies the work on schema development."
                : "Слои позволяют располагать выработки с соответствии с их высотными отметками, задавать групповые свойства, а также скрывать или отображать технологические горизонты. Создание дополнительных слоев необязательно, но значительно упрощает работу по разработке схемы.";
            ErrorText = IoC.LanguageIsEnglish
                ? "Layers are not used"
                : "Слои не используются";
            // The rule is placed under SchemeAvailabilityRule, referenced by its type name as a
            // string.
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }

        /// <summary>
        /// Left empty because ErrorText is fixed in the constructor and has no count to reset.
        /// </summary>
        public override void SetupPendingErrorName()
        {
        }

        /// <summary>
        /// The panel is made visible, added to the shell's container, and then made current by its
        /// Id, so it is registered before it is selected.
        /// </summary>
        protected override void FixRule(object c)
        {
            LayerPanel.Default.PanelIsVisible = true;
            IoC.Shell.PanelContainer.AddPanel(LayerPanel.Default);
            IoC.Shell.PanelContainer.SetCurrentPanel(LayerPanel.Default.Id);
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            var layers = IoC.Scene.Layers.ToArray();
            // More than one layer returns null, which is also what the other rules return when
            // they find nothing. With one layer, 1 > 1 fails, so an empty Verifications reports
            // the rule without per-item entries.
            return Task.FromResult(layers.Length > 1 ? null : new Verifications(new VerificationItem[0]));
        }
    }
}
