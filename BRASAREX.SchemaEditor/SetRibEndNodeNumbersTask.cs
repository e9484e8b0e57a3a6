/*
 * Numbers rib end nodes by setting each node's Number through a SetEndNodeNumberCommand. Run
 * gathers the nodes allowed by Category, layer by layer, and chooses the first number as either
 * StartNumber or one above the largest numeric node number. It queues one command per node into a
 * ContainerCommand, executes and registers it as one unit, and returns how many nodes were
 * numbered. It follows the measuring station task except that it raises no shell event.
 */
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Автоматическая нумерация узлов
    /// </summary>
    internal class SetRibEndNodeNumbersTask
    {
        /// <summary>
        /// Both collections are rebuilt on every Run, so an instance can be reused.
        /// </summary>
        private readonly List<IRibEndNode> _endNodes = new List<IRibEndNode>();
        private readonly HashSet<string> _numbers = new HashSet<string>();

        public SetRibEndNodeNumbersTask()
        {
            Category = ObjectCategories.All;
            StartNumber = 1;
            ContinueNumbering = true;
        }

        public ContainerCommand ContainerCommand { get; private set; }

        public ObjectCategories Category { get; set; }

        public int StartNumber { get; set; }

        /// <summary>
        /// Продолжить нумерацию
        /// </summary>
        public bool ContinueNumbering { get; set; }

        /// <summary>
        /// Layers are visited from the highest OrderIndex down. Within a layer, nodes are sorted by
        /// X + Y, so a node at (1, 1) comes before one at (0, 5). The visible-only and
        /// selected-only categories drop nodes after sorting.
        /// </summary>
        private void EndNodesOrderedByLayer()
        {
            _endNodes.Clear();
            _numbers.Clear();

            foreach (var layer in IoC.Scene.Layers.OrderByDescending(l => l.OrderIndex))
            {
                foreach (var node in layer.RibEndNodes().OrderBy(node => node.Location.X + node.Location.Y))
                {
                    if (Category == ObjectCategories.VisibleOnly && !node.IsVisible)
                    {
                        continue;
                    }

                    if (Category == ObjectCategories.SelectedOnly && !node.IsSelected)
                    {
                        continue;
                    }

                    _endNodes.Add(node);
                    if (!_numbers.Contains(node.Number))
                    {
                        _numbers.Add(node.Number);
                    }
                }
            }
        }

        /// <summary>
        /// Largest numeric node number among all nodes of the scheme, whatever the category; empty
        /// or non-numeric numbers are skipped, and 0 yields a start of 1.
        /// </summary>
        private int MaxEndNodeNumber()
        {
            var result = 0;
            foreach (var objWithCf in IoC.Scene.RibEndNodes())
            {
                var numberString = objWithCf.Number;
                if (string.IsNullOrEmpty(numberString))
                {
                    continue;
                }

                var number = 1;
                if (!int.TryParse(numberString, out number))
                {
                    continue;
                }

                if (result < number)
                {
                    result = number;
                }
            }

            return result;
        }

        public int Run()
        {
            // The ContainerCommand property keeps this run's container available to callers after
            // Run returns.
            var containerCommand = ContainerCommand = new ContainerCommand();
            var numberOfNumberedObjects = 0;

            EndNodesOrderedByLayer();

            // Example: node numbers 4, 12 and "N3" give 12, so new numbers start at 13. Without
            // ContinueNumbering, numbering starts at StartNumber.
            var temporaryNumber = ContinueNumbering ? MaxEndNodeNumber() + 1 : StartNumber;

            foreach (var endNode in _endNodes)
            {
                // With ContinueNumbering, nodes that already have a number are left as they are.
                // Without it, every collected node is renumbered, including numbered ones.
                if (ContinueNumbering && !string.IsNullOrEmpty(endNode.Number))
                {
                    continue;
                }

                var command = new SetEndNodeNumberCommand(endNode, temporaryNumber.ToString());
                containerCommand.Add(command);
                temporaryNumber++;
                numberOfNumberedObjects++;
            }

            ContainerCommand.Execute();
            ContainerCommand.Register();

            return numberOfNumberedObjects;
        }
    }
}
