/*
 * A recommendation check that finds loose rib ends lying close to each other, as candidates to be
 * joined. It takes visible end nodes with at most one adjacent rib and no atmosphere, then
 * compares each pair once. A pair is flagged when the nodes are within 8 in X and Y and have equal
 * elevation, unless both ends belong to one rib. Each flagged node is listed once. Its action
 * switches to the pendent-nodes display, moves to the node and selects it. Cancellation or
 * disposal during the run yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    public sealed class UncoupledNodesRule : SchemeBuildingRule
    {
        private int _uncoupledNodesCount;

        /// <summary>
        /// The getter is public; only a run of this rule can set the count, and each set rewrites
        /// ErrorText.
        /// </summary>
        public int UncoupledNodesCount
        {
            get => _uncoupledNodesCount;
            private set
            {
                SetProperty(ref _uncoupledNodesCount, value);
                var nodesStr = value == 1 ? " необъединенный узел выработок" : " необъединенных узлов выработок";
                ErrorText = IoC.LanguageIsEnglish
                    ? $"The model contains ({UncoupledNodesCount}) non-jointed nodes"
                    : $"Модель содержит ({UncoupledNodesCount}) {nodesStr}";
            }
        }

        public UncoupledNodesRule()
        {
            CheckupType = CheckupType.Recommendation;
            IsAutoRule = true;
            TooltipText = IoC.LanguageIsEnglish
                ? "Model contains contiguous nodes, perhaps they should be connected"
                : "Модель содержит сближенные узлы, возможно их следует соединить";
            ParentRuleType = nameof(SchemeAvailabilityRule);
        }

        public override void SetupPendingErrorName()
        {
            ErrorText = IoC.LanguageIsEnglish
                ? "The model contains non-jointed nodes"
                : "Модель содержит необъединенные узлы выработки";
        }

        protected override async Task<Verifications> VerifyInternalAsync(CancellationToken token = default)
        {
            // Cancellation is checked only here, before any scene access, and throws outside the
            // try below.
            token.ThrowIfCancellationRequested();

            try
            {
                var uncoupledNodes = IoC.Scene.VisibleRibEndNodes()
                    .Where(node => node.AdjacentRibs.Count <= 1 && !node.HasAtmosphere).ToArray();
                var ribs = IoC.Scene.VisibleRibs();
                var warningNodes = new List<IRibEndNode>();
                for (var index = 0; index < uncoupledNodes.Length; index++)
                {
                    var nodeToCheck = uncoupledNodes[index];
                    // The rib is found among visible ribs by node reference equality. It is used
                    // only to skip its own other end.
                    var parentRib = ribs.First(r => r.FromNode == nodeToCheck || r.ToNode == nodeToCheck);
                    var x1 = nodeToCheck.Location.X;
                    var y1 = nodeToCheck.Location.Y;
                    var z1 = nodeToCheck.Elevation;
                    // Starting at index + 1 compares each unordered pair of candidate nodes once.
                    for (var otherNodesIndex = index + 1;
                        otherNodesIndex < uncoupledNodes.Length;
                        otherNodesIndex++)
                    {
                        var node = uncoupledNodes[otherNodesIndex];
                        // Without this skip, both ends of a single short rib could be flagged as a
                        // pair to join.
                        if (parentRib.FromNode == node || parentRib.ToNode == node) continue;
                        var x2 = node.Location.X;
                        var y2 = node.Location.Y;
                        var z2 = node.Elevation;
                        // X and Y use an inclusive tolerance of 8, while Z must match exactly (<=
                        // 0). For example, (0, 0, 100) and (6, -8, 100) are flagged, but (0, 0,
                        // 100) and (0, 0, 101) are not.
                        var tolerance = 8;
                        var isCoupledX = Math.Abs(x1 - x2) <= tolerance;
                        var isCoupledY = Math.Abs(y1 - y2) <= tolerance;
                        var isCoupledZ = Math.Abs(z1 - z2) <= 0;
                        if (!(isCoupledX && isCoupledY && isCoupledZ)) continue;
                        // The Contains checks keep each node once. The list keeps the order in
                        // which nodes were first found, and its count is what is reported.
                        if (!warningNodes.Contains(node)) warningNodes.Add(node);
                        if (!warningNodes.Contains(nodeToCheck)) warningNodes.Add(nodeToCheck);
                    }
                }

                if (warningNodes.Any())
                {
                    UncoupledNodesCount = warningNodes.Count;
                    var errors = new List<VerificationItem>();
                    foreach (var warningNode in warningNodes)
                    {
                        // Each item's action enables the pendent-nodes display mode, centres and
                        // selects the node, and refreshes the scene before sending the ribbon tab
                        // message.
                        var error = new VerificationItem(warningNode.DisplayName, null, warningNode.Id, () =>
                        {
                            Rule.EnableDisplayPendentNodesMode();
                            IoC.Scene.MoveToLocation(warningNode.Location);
                            var command = new SetSelectedObjectCommand(warningNode);
                            command.Execute();
                            IoC.Scene.Refresh();
                            IoC.MessageMediator.Send(new SelectRibbonTabByIndexMessage(13));
                        });
                        errors.Add(error);
                    }

                    return new Verifications(errors.ToArray());
                }

                // No close pair found means no findings, so null is returned.
                return null;
            }
            catch (OperationCanceledException)
            {
            }
            catch (ObjectDisposedException)
            {
            }

            return null;
        }
    }
}
