/*
 * Flags visible rib end nodes whose air temperature looks unset and returns one verification entry
 * per node. The node count goes to a write-only property that rebuilds the localized error text,
 * and no match gives a null result. Each entry's action switches on the pendent-nodes display,
 * moves the view to the node, selects it and refreshes the scene. The rule is recommended, not
 * automatic, and parented to NotSetupFanParametersRule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.AirflowCalculation
{
    public sealed class NodeAirTemperatureRule : ModelingRule
    {
        private int NotSetupAirTemperatureNodesCount
        {
            set
            {
                string outputString = value == 1 ? "узла" : "узлов";
                ErrorText = IoC.LanguageIsEnglish ? $"{value.ToString()} nodes are not set temperature" : 
                    $"У ({value}) {outputString} не задана температура";
            }
        }

        public NodeAirTemperatureRule()
        {
            CheckupType = CheckupType.Recommended;
            IsAutoRule = false;
            TooltipText = IoC.LanguageIsEnglish
                ? "The temperature in the nodes is necessary to account for the natural thrust and thermal calculations."
                : "Температура в узлах необходима для учета естественной тяги и теплофизических расчетов.";
            ParentRuleType = nameof(NotSetupFanParametersRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "Node are not set temperature" : "У узла не задана температура";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // A node is flagged when AirT equals exactly 20 or exactly the configured default
            // temperature, because Math.Abs(x) <= 0 holds only at zero difference. With a default
            // of 15, nodes at 20 and 15 are flagged, while 20.001 and 18 are not. A NaN
            // temperature is never flagged.
            var ribEndNodes = IoC.Scene.VisibleRibEndNodes().Where(
                r => Math.Abs(RibEndNodeProperties.AirT(r) - 20) <= 0 || Math.Abs(AirOptions.Default.DefaultAirTemperature - RibEndNodeProperties.AirT(r))<=0).ToArray();
            if (!ribEndNodes.Any())
            {
                return Task.FromResult((Verifications) null);
            }

            // Updated only when at least one node is found, so the count in ErrorText always
            // matches the returned entries.
            NotSetupAirTemperatureNodesCount = ribEndNodes.Length;
            List<VerificationItem> verifications = new List<VerificationItem>();
            foreach (var node in ribEndNodes)
            {
                var verification = new VerificationItem(node.DisplayName, null, node.Id,
                    () =>
                    {
                        Rule.EnableDisplayPendentNodesMode();
                        IoC.Scene.MoveToLocation(node.Location);
                        new SetSelectedObjectCommand(node).Execute();
                        IoC.Scene.Refresh();
                    });
                verifications.Add(verification);
            }

            return Task.FromResult(new Verifications(verifications.ToArray()));
        }
    }
}
