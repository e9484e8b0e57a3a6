/*
 * Adds reference marks to nodes selected in the scene. The SelectedNodes property narrows the
 * selection, and both CanExecute and Execute read it, so the command is disabled when nothing is
 * left. Execute takes one of two paths. A lone node for which IsPosition() holds is handed to
 * AddPositionRefMarkAlgorithm as the current algorithm. Otherwise, each remaining node that has a
 * template gets an AddNodeRefMarkCommand, and these are collected in a ContainerCommand that is
 * executed and then registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    // Команда "Добавление выноски у выделенных объектов".
    internal class AddRefMarkShellCommand:ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("c765ef2d-4935-403c-9f35-5a5c7a370e8d");

        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Add a reference line" : "Добавление выноски у объекта на схеме";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public override bool CanExecute(Object args) => SelectedNodes.Any();

        /// <summary>
        /// The selection is queried again on each access, so CanExecute and Execute each see the
        /// selection as it is when they run.
        /// </summary>
        private IEnumerable<INode> SelectedNodes
        {
            get
            {
                var selectedNodes = IoC.Scene.SelectedObjects.OfType<INode>().ToList();
                // Example: a single position node returns that node. Two position nodes plus one
                // other node return only the other node. Two position nodes alone return an empty
                // sequence.
                if (selectedNodes.Count == 1 && selectedNodes.First().IsPosition())
                    return selectedNodes;
                return selectedNodes.Where(n => !n.IsPosition());
            }
        }

        public override void Execute(object args)
        {
            var selectedNodes = SelectedNodes.ToList();
            if (!selectedNodes.Any())
                return;

            var firstNode = selectedNodes.FirstOrDefault();
            // This path only makes the algorithm current and returns. It creates no
            // ContainerCommand and skips base.Execute.
            if (selectedNodes.Count == 1 && firstNode != null && firstNode.IsPosition())
            {
                IoC.Algorithm.Current = new AddPositionRefMarkAlgorithm(firstNode);
                return;
            }

            // One container holds the marks for all nodes, so they are registered together as a
            // single command.
            var cmd = new ContainerCommand((string)null);
            foreach (var node in selectedNodes)
            {
                // Nodes without a template are skipped silently. If every node is skipped, the
                // empty container is still executed and registered.
                if (node.Template == null)
                    continue;
                // Position nodes are left out here, because only the single-node branch above
                // handles them.
                if (node.IsPosition())
                    continue;
                cmd.Add(new AddNodeRefMarkCommand(node));
            }
            // The batch is applied first and registered afterwards.
            cmd.Execute();
            cmd.Register();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated => true;

        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // There are two defaults: Ctrl+B, and the key sequence B then B.
            yield return new KeyboardShortcut{FirstKey = Key.B, ShellCommandId = IdValue, HasControlModifier = true};
            yield return new KeyboardShortcut{FirstKey = Key.B, SecondKey = Key.B, ShellCommandId = IdValue};
        }
    }
}
