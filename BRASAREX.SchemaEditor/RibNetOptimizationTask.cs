/*
 * Simplifies the rib network by merging pairs of consecutive ribs into single ribs. Optimize
 * collects the target ribs once. It then repeats passes of TryToRemoveTwoSequantialRibs until a
 * pass finds nothing to merge. Each merge is executed immediately by MergeTwoRibs and appended to
 * one ContainerCommand, which is returned to the caller. The optional selectors can veto
 * individual pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemaEditor
{
    internal class RibNetOptimizationTask
    {
        #region Properties

        public bool UseVisibleRibsOnly { get; set; }
        public bool UseSelectedRibsOnly { get; set; }

        #endregion

        #region Methods

        public ContainerCommand Optimize(params IRibNetOptimizationRibSelector[] ribSelectors)
        {
            bool ribsWereMerged;
            var ribs = TargetRibs();

            var containerCommand = new ContainerCommand((string)null);

            // Each pass stops at its first merge because adjacency has changed. Looping until a
            // pass returns false keeps merging until no eligible pair remains.
            do
            {
                ribsWereMerged = false;
                ribsWereMerged |= TryToRemoveTwoSequantialRibs(ribs, containerCommand, ribSelectors);

            } while (ribsWereMerged);

            return containerCommand;
        }

        private IDictionary<Guid, IRib> TargetRibs()
        {
            // If both flags are set, the visible-only filter wins over the selected-only one.
            if (UseVisibleRibsOnly) return IoC.Scene.VisibleRibs().ToDictionary(r => r.Id);
            if (UseSelectedRibsOnly) return IoC.Scene.Ribs().Where(item => item.IsSelected).ToDictionary(r => r.Id);
            return IoC.Scene.Ribs().ToDictionary(r => r.Id);
        }

        private bool TryToRemoveTwoSequantialRibs(IDictionary<Guid, IRib> ribs, ContainerCommand containerCommand,
            params IRibNetOptimizationRibSelector[] ribSelectors)
        {
            // The dictionary is copied to a list so that removing the absorbed rib does not
            // disturb this pass. The method returns right after any removal.
            var ribCount = ribs.Count;
            var ribsArray = ribs.Values.ToList();

            for (int i = 0; i < ribCount; i++)
            {
                var currentRib = ribsArray[i];
                // These lists hold the other ribs meeting at each end. A count of one means the
                // node joins exactly two ribs, so the current rib continues straight into its
                // neighbour.
                var adjacenRibsFromToNode = currentRib.ToNode.AdjacentRibs.Where(r => r.Id != currentRib.Id).ToList();
                var adjacentRibsFromFromNode = currentRib.FromNode.AdjacentRibs.Where(r => r.Id != currentRib.Id).ToList();

                //выработка по таким же проводникам продолжается
                if (adjacenRibsFromToNode.Count == 1)
                {
                    var adjacentRib = adjacenRibsFromToNode.First();
                    if (currentRib.Layer.Id.Equals(adjacentRib.Layer.Id) &&
                        MergeTwoRibsCommand.MergingType(currentRib, adjacentRib) != MergeTwoRibsCommand.MergingTypes.None)
                    {
                        // A merge needs every selector to allow it. A null or empty selector array
                        // allows all pairs that share a layer and have a merging type other than
                        // None.
                        if (ribSelectors == null || !ribSelectors.Any(s => !s.RibsCanBeMerged(currentRib, adjacentRib)))
                        {
                            containerCommand.Add(MergeTwoRibs(currentRib, adjacentRib));
                            // Only the absorbed neighbour is dropped from the target set, while
                            // the current rib stays. For example, if rib A's ToNode joins only rib
                            // B, A and B are merged and B's Id is removed.
                            ribs.Remove(adjacentRib.Id);
                            return true;
                        }
                    }
                }
                else if (adjacentRibsFromFromNode.Count == 1)
                {
                    var adjacentRib = adjacentRibsFromFromNode.First();
                    if (currentRib.Layer.Id.Equals(adjacentRib.Layer.Id) &&
                        MergeTwoRibsCommand.MergingType(currentRib, adjacentRib) != MergeTwoRibsCommand.MergingTypes.None)
                    {
                        if (ribSelectors == null || !ribSelectors.Any(s => !s.RibsCanBeMerged(currentRib, adjacentRib)))
                        {
                            containerCommand.Add(MergeTwoRibs(currentRib, adjacentRib));
                            ribs.Remove(adjacentRib.Id);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private IRibInnerNode CreateRibInnerNode(Point location)
        {
            var result = IoC.Default.Get<IRibInnerNode>();
            result.Location = location;

            return result;
        }

        private MergeTwoRibsCommand MergeTwoRibs(IRib firstRib, IRib secondRib)
        {
            var command = new MergeTwoRibsCommand(firstRib, secondRib);
            // The merge is executed here, so later passes see the changed network. The container
            // only collects the already executed commands.
            command.Execute();

            return command;
        }

        #endregion
    }
}
