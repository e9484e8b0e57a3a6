/*
 * Starts interactive placement of a node built from a template. On execute, it requires the
 * current layer to be editable, switches the scene into edit mode, creates a node from the
 * template code through the container, and hands that node to either the template's own add
 * algorithm or a default AddNodeAlgorithm. An AddNodeCommand for the node is registered only when
 * that algorithm finishes.
 */
using System;
using System.Collections.Generic;
using BRASAREX;

namespace BRASAREX.WelmeRen.Common
{
    public class AddNodeShellCommand : ShellCommandBase
    {
        public AddNodeShellCommand(INodeTemplate nodeTemplate)
        {
            NodeTemplate = nodeTemplate ?? throw new ArgumentNullException(nameof(nodeTemplate));
        }

        /// <summary>
        /// Offsets the template code by 100000 before building the Guid; for example, code 7
        /// becomes GuidFromInt(100007, null).
        /// </summary>
        public static Guid CommandId(int nodeCode) => Conversions.GuidFromInt(nodeCode + 100000, null);

        public INodeTemplate NodeTemplate { get; private set; }

        public override Guid Id => CommandId(NodeTemplate.Code);

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.HomeId);

        public INode LastAddedNode;
        public override string DisplayName => string.Format(IoC.LanguageIsEnglish ? "Add '{0}'" : "Добавление объекта '{0}'", NodeTemplate.DisplayName);

        public override void Execute(object args)
        {
            // On a non-editable layer, this returns silently: no node is created and base.Execute
            // is not reached.
            if (IoC.Scene.CurrentLayer.IsEditable == false) return;
            IoC.Scene.EnabledDisplayEditMode();
            var node = IoC.Default.Get<INode>(new Ninject.Parameters.ConstructorArgument("itemCode", NodeTemplate.Code));
            node.RefreshTemplate();
            node.Template.SetDefaultProperties();
            if (node.Template != null && node.Template.DisplayModeId.HasValue)
            {
                IoC.Scene.EnableDisplayMode(node.Template.DisplayModeId.Value);
            }

            IAlgorithm addNodeAlgorithm;
            if (node.Template != null && node.Template.AddNodeAlgorithm != null)
            {
                node.Template.AddNodeAlgorithm.NewNode = node;
                IoC.Algorithm.Current = addNodeAlgorithm = node.Template.AddNodeAlgorithm;
            }
            else
            {
                IoC.Algorithm.Current = addNodeAlgorithm = new AddNodeAlgorithm(node);
            }
            // The handler detaches itself on its first call, so a template algorithm reused across
            // executions does not pile up handlers. Cancellation registers nothing.
            void OnFinishedOrCancelled(object o, EventArgs e)
            {
                addNodeAlgorithm.FinishedOrCancelled -= OnFinishedOrCancelled;
                if (addNodeAlgorithm.IsFinished)
                {
                    new AddNodeCommand(node).Register();
                }
            }
            addNodeAlgorithm.FinishedOrCancelled += OnFinishedOrCancelled;
            // This is set when placement starts, before the algorithm ends, so it may refer to a
            // node whose placement is later cancelled.
            LastAddedNode = node;
            base.Execute(args);
        }

        public override IEnumerable<KeyboardShortcut> DefaultShortcuts() => NodeTemplate.DefaultShortcuts();

        public override bool CanBeAutoRepeated => true;
    }
}
