/*
 * Rotates the selected nodes (INode) anticlockwise by lowering each node's RotationAngle by 5.0
 * per execution. Every selected node gets a RotateNodeCommand with its new absolute angle. These
 * commands are grouped in one ContainerCommand, which is executed and registered, and then the
 * base Execute runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class RotateNodeLeftShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("8a772e17-144d-4bbb-be53-e0abfdbd7fad");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Rotate anticlockwise" : "Поворот объектов против часовой стрелки"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            // The command is enabled only if at least one selected node's Template has a
            // RotationPoint value.
            return SelectedNodes.Any(n => n.Template.RotationPoint.HasValue);
        }

        private IEnumerable<INode> SelectedNodes
        {
            get { return IoC.Scene.SelectedObjects.OfType<INode>(); }
        }

        public override void Execute(object args)
        {
            var selectedNodes = SelectedNodes.ToList();
            if (selectedNodes.Count == 0) return;

            var command = new ContainerCommand();
            foreach (var node in selectedNodes)
            {
                var localNode = node;
                // The target angle is computed from the current angle, so 30.0 becomes 25.0 and
                // 0.0 becomes -5.0. No wrapping to a range is done here.
                command.Add(new RotateNodeCommand(localNode, localNode.RotationAngle - 5.0));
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
    }
}
