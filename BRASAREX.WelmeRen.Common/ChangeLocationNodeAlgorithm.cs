/*
 * Moves a node with the mouse. Each move sets its location to the corrected pointer position and
 * redraws it, and a left click or Return finishes. Escape removes the node from the scene and
 * cancels.
 */
using System;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public class ChangeLocationNodeAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("ea233fb6-545e-4e2d-816a-5be322b9d066");
        private readonly INode _node;
        public override string Name => string.Format(IoC.LanguageIsEnglish ? "Adding '{0}'" : "Добавление '{0}'", _node.Template != null ? _node.Template.DisplayName : string.Empty);
        public override Guid Id => IdValue;

        public ChangeLocationNodeAlgorithm(INode node)
        {
            // A null node is rejected at once, since every handler dereferences it.
            _node = node ?? throw new ArgumentNullException("node");
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            _node.Location = CorrectedMouseLocation;
            _node.Render(false);
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Other buttons return early, so the node keeps following the pointer.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            Finish();
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                RemoveNewNode();
                Cancel(null);
                return true;
            }
            if (e.Key == Key.Return)
            {
                Finish();
                return true;
            }
            // Keys other than Escape and Return go to the base handler, and its result is
            // returned.
            return base.OnKeyDown(e);
        }

        private void RemoveNewNode()
        {
            IoC.Scene.RemoveVisualObject(_node);
        }
    }
}
