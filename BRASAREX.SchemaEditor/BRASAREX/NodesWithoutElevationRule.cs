/*
 * Finds nodes at the ends of visible ribs whose Elevation is exactly 0 and reports them.
 * VerifyInternalAsync collects both end nodes of each visible rib and removes repeats, then
 * filters on zero elevation. It sets the count through NodesWithoutElevationsCount, which
 * refreshes ErrorText, and returns one item per node, or null when none are found. Each item's
 * action switches on the pendent-nodes display, moves the scene to the node, selects it and
 * refreshes the scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX
{
    public sealed class NodesWithoutElevationRule : SchemeBuildingRule
    {
        private int _nodesWithoutElevationsCount;

        public NodesWithoutElevationRule()
        {
            CheckupType = CheckupType.Infrastructure;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "No difference in elevations of nodes will lead to a possible error in the simulation"
                : "Отсутствие разницы высотных отметок узлов приведет к возможной ошибке при моделировании";
            ParentRuleType = typeof(SchemeAvailabilityRule).Name;
        }

        /// <summary>
        /// Stores the count through SetProperty and then builds ErrorText from the stored field.
        /// The Russian text uses «узла» only for exactly 1.
        /// </summary>
        int NodesWithoutElevationsCount
        {
            set
            {
                SetProperty(ref _nodesWithoutElevationsCount, value);
                var lastWord = _nodesWithoutElevationsCount == 1 ? "узла" : "узлов";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"({_nodesWithoutElevationsCount}) nodes are not set elevations"
                    : $"У ({_nodesWithoutElevationsCount}) {lastWord} не заданы высотные отметки";
            }
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish ? "Nodes are not set elevations" : "У узлов не заданы высотные отметки";
        }

        protected override Task<Verifications> VerifyInternalAsync(CancellationToken token = new())
        {
            var ribs = IoC.Scene.VisibleRibs();
            // Both ends are gathered so that a node touching only one rib is still checked.
            // Distinct keeps a shared node from being listed twice: ribs A→B and B→C give A, B, B,
            // C and then A, B, C. The comparison is exact, so a node really placed at elevation 0
            // is reported as well.
            var nodesWithoutElevationsArray = ribs
                .Select(r => r.FromNode)
                .Concat(ribs.Select(r => r.ToNode))
                .Distinct()
                .Where(l => l.Elevation == 0)
                .ToArray();
            if (nodesWithoutElevationsArray.Any())
            {
                NodesWithoutElevationsCount = nodesWithoutElevationsArray.Length;
                var result = new List<VerificationItem>();
                foreach (var node in nodesWithoutElevationsArray)
                {
                    var verificationItem = new VerificationItem(node.DisplayName, null, node.Id, () =>
                    {
                        EnableDisplayPendentNodesMode();
                        IoC.Scene.MoveToLocation(node.Location);
                        var command = new SetSelectedObjectCommand(node);
                        command.Execute();
                        IoC.Scene.Refresh();
                    });
                    result.Add(verificationItem);
                }
                return Task.FromResult(new Verifications(result.ToArray()));
            }
            return Task.FromResult<Verifications>(null);
        }
    }
}
