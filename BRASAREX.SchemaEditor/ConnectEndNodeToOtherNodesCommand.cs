/*
 * Merges each selected end node (IRibEndNode) with other nodes. One RibEndNodeCombineCommand per
 * node is bundled into a single ContainerCommand, which is executed and registered together before
 * the base Execute runs. CanExecute and Execute both read the selection through the
 * SelectedEndNodes query, so they apply the same filter. The _fromButton flag chosen at
 * construction is passed on to every combine command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class ConnectEndNodeToOtherNodesCommand : ShellCommandBase
    {
        /// <summary>
        /// The constructor sets this once, and it stays false unless a caller passes true.
        /// </summary>
        private readonly bool _fromButton;
        public static readonly Guid IdValue = new Guid("ec28a033-4e6c-46fb-8f32-3a8474d7cdf0");
        public ConnectEndNodeToOtherNodesCommand(bool fromButton = false)
        {
            _fromButton = fromButton;
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Connect to other end nodes" : "Слияние конечной вершины с другими вершинами"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            return SelectedEndNodes.Any();
        }

        /// <summary>
        /// This is a lazy OfType query, so each enumeration re-reads the current scene selection.
        /// </summary>
        private IEnumerable<IRibEndNode> SelectedEndNodes
        {
            get { return IoC.Scene.SelectedObjects.OfType<IRibEndNode>(); }
        }

        public override void Execute(object args)
        {
            // ToList fixes the set once, so the count check and the loop see the same nodes.
            var selectedNodes = SelectedEndNodes.ToList();
            if (selectedNodes.Count == 0) return;
            var command = new ContainerCommand();
            foreach (var node in selectedNodes)
            {
                RibEndNodeCombineCommand cmdPrev;
                if (!_fromButton)
                {
                    cmdPrev = new RibEndNodeCombineCommand(node, false, false);
                }
                else
                {
                    cmdPrev = new RibEndNodeCombineCommand(node, false, _fromButton);
                    
                }
                
                command.Add(cmdPrev);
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
            // These are two-key sequences: V then C, or R then C.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.V,
                SecondKey = Key.C,
            };

            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.R,
                SecondKey = Key.C
            };
        }
    }
}
