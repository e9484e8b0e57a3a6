/*
 * Rotates the selected nodes (INode) clockwise by raising each node's RotationAngle by 5.0,
 * mirroring the anticlockwise command. One RotateNodeCommand per node is collected in a
 * ContainerCommand. That container is executed and registered, and then the base Execute runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal class RotateNodeRightShellCommand : ShellCommandBase
    {
        public static readonly Guid IdValue = new Guid("439715a7-b2c7-449f-87ae-e978ab4bedce");

        public override Guid Id
        {
            get { return IdValue; }
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Rotate clockwise" : "Поворот объектов по часовой стрелке"; }
        }

        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.HomeId); }
        }

        public override bool CanExecute(object args)
        {
            // The command needs at least one selected node whose Template defines a RotationPoint.
            return SelectedNodes.Any(n=>n.Template.RotationPoint.HasValue);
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
                // The new absolute angle is the current angle plus 5.0, so 355.0 becomes 360.0,
                // and no wrap is applied here.
                command.Add(new RotateNodeCommand(localNode, localNode.RotationAngle + 5.0));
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
