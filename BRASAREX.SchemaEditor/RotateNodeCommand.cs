/*
 * Rotates a node to a given angle through NodeRotationHandler and saves the previous angle for
 * undo. Nodes whose template has no rotation point are refused. Both execute and undo raise a
 * scene change event and re-render the node.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Вращение узла.
    /// </summary>
    class RotateNodeCommand : SceneCommandBase
    {
        public RotateNodeCommand(INode node, double newRotationAngle)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            _node = node;
            _newRotationAngle = newRotationAngle;
        }
        //-
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ? "Rotating an object" : "Вращение узла";
            }
        }
        //-
        protected override bool ExecuteInternal()
        {
            // A refused rotation returns false before the current angle is recorded.
            if (!_node.Template.RotationPoint.HasValue)
                return false;
            // The angle is read when the command runs, not when it is built, so a later execution
            // saves the angle current at that time.
            _initialRotationAngle = _node.RotationAngle;
            NodeRotationHandler.RotateNode(_node, _newRotationAngle);
            IoC.Scene.RaiseVisualObjectChanged(_node);
            _node.Render();
            return true;
        }
        //-
        protected override void UndoInternal()
        {
            // Undo rotates back to the saved angle through the same handler.
            NodeRotationHandler.RotateNode(_node, _initialRotationAngle);
            IoC.Scene.RaiseVisualObjectChanged(_node);
            _node.Render();
        }
        //-
        readonly INode _node;
        double _initialRotationAngle;
        /// <summary>
        /// The target angle stays as given to the constructor.
        /// </summary>
        double _newRotationAngle;
    }
}
