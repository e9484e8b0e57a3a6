/*
 * Lets the user place a new node in the scene. Start adds the node as a visual object, each mouse
 * move drags it to the corrected pointer location and redraws it, and a left click fixes its
 * location and finishes. Cancelling deletes the node again through DeleteCommand.
 */
using System;
using System.Windows.Input;

namespace BRASAREX.WelmeRen.Common
{
    public class AddNodeAlgorithm : ActionAlgorithm
    {
        public Guid IdValue = new Guid("ea233fb6-545e-4e2d-816a-5be322b9d066");
        private readonly INode _node;
        /// <summary>
        /// Falls back to an empty name when the node has no template, and the wording follows
        /// IoC.LanguageIsEnglish.
        /// </summary>
        public override string Name => string.Format(IoC.LanguageIsEnglish ? "Adding '{0}'" : "Добавление узла '{0}'", _node.Template != null ? _node.Template.DisplayName : string.Empty);
        public override Guid Id => IdValue;

        public override bool ViewModesAreApplicable => true;

        public AddNodeAlgorithm(INode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            _node = node;
        }

        public override void Start()
        {
            IoC.Scene.AddVisualObject(_node);
            base.Start();
        }

        public override void Cancel(IAlgorithm newAlgo)
        {
            // The node is deleted only after the base cancel has run.
            base.Cancel(newAlgo);
            DeleteCommand.DeleteVisualObject(_node);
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
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            // A node in an emergency position takes its layer's elevation before it is placed.
            if (_node.IsEmergencyPosition())
                _node.Elevation = _node.Layer.Elevation;
            _node.Location = CorrectedMouseLocation;
            Finish();
        }
    }
}
