/*
 * Disconnects the airways that meet at each selected end node (IRibEndNode). Execute snapshots the
 * selected end nodes and adds one RibEndNodeUncombineCommand per node to a ContainerCommand. It
 * executes and registers that container as one unit, then calls the base Execute. CanExecute uses
 * the same lazy selection query, so the command is enabled only while at least one end node is
 * selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.Windows.Input;

namespace BRASAREX.SchemaEditor
{
    internal class DisconnectRibEndNodeShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("75ff9357-742a-4d64-baa2-b109e728c7aa");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Disconnect adjacent airways" : "Разъединение выработок, примыкающих к конечной вершине"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            return SelectedEndNodes.Any();
        }

        private IEnumerable<IRibEndNode> SelectedEndNodes
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibEndNode>(); }
        }

        public override void Execute(object args)
        {
            var selectedNodes = SelectedEndNodes.ToList();
            // If the snapshot is empty, Execute returns before building the container, so nothing
            // is executed or registered.
            if (selectedNodes.Count == 0) return;
            var command = new ContainerCommand();
            foreach (var node in selectedNodes)
            {
                command.Add(new RibEndNodeUncombineCommand(node));
            }
            command.Execute();
            command.Register();

            base.Execute(args);
        }

        public override bool CanBeAutoRepeated
        {
            get
            {
                return true;
            }
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // These are the two-key sequences V then D and R then D, and both resolve to this
            // command's IdValue.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.V,
                SecondKey = Key.D,
            };

            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.R,
                SecondKey = Key.D
            };
        }
    }
}
