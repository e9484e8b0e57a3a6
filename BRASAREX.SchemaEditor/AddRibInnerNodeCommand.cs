/*
 * Inserts a new inner vertex into a rib at the point on the rib nearest to a requested location,
 * and removes that vertex on undo. Execute stores the new node in CreatedNode, and undo depends on
 * it: a failed execute leaves it null, so undo then does nothing. After each change, execute and
 * undo both re-render the rib and raise the scene's change notification for it.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Windows;
    using JetBrains.Annotations;
    using BRASAREX.WelmeRen.Common;
    using Ninject;

    /// <summary>
    /// ??????? ? ?????????? ?????? ?????? ?? ????? ?????.
    /// </summary>
    internal class AddRibInnerNodeCommand :
        SceneCommandBase
    {
        /// <summary>
        /// ????????? ????.
        /// </summary>
        [NotNull]
        private readonly IRib _rib;

        /// <summary>
        /// This is the requested point; the vertex is placed at the nearest point on the rib, which
        /// need not be this point.
        /// </summary>
        private readonly Point _newInnerNodeLocation;

        /// <summary>
        /// ?????????? ?????? <see cref="AddRibInnerNodeCommand"/>.
        /// </summary>
        /// <param name="rib">????????? ????.</param>
        /// <param name="location">??????? ?? ????.</param>
        public AddRibInnerNodeCommand([NotNull] IRib rib, Point location)
        {
            if (rib == null)
            {
                throw new ArgumentNullException(nameof(rib));
            }

            _rib = rib;

            _newInnerNodeLocation = location;
        }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Adding an airway's vertex" : "Добавление внутренней вершины выработки";

        /// <summary>
        /// ????? ????????? ??????.
        /// </summary>
        [CanBeNull]
        public IRibInnerNode CreatedNode { get; private set; }

        /// <inheritdoc />
        protected override bool ExecuteInternal()
        {
            // closest receives the point on the returned segment that is nearest to the requested
            // location; a null segment means nothing is changed and the execute fails.
            var closestSegment = _rib.ClosestSegment(_newInnerNodeLocation, out Point closest);

            if (closestSegment == null)
            {
                return false;
            }

            CreatedNode = IoC.Default.Get<IRibInnerNode>();
            CreatedNode.Location = closest;
            // The segment's FromNode id tells the rib where in its sequence of vertices the new
            // node goes.
            _rib.AddInnerNode(CreatedNode, closestSegment.FromNode.Id);

            // ???????????? ?????? ? ?????? ????? ????
            CreatedNode.AlignElevation();

            _rib.Render();
            IoC.Scene.RaiseVisualObjectChanged(_rib);

            return true;
        }

        /// <inheritdoc />
        protected override void UndoInternal()
        {
            if (CreatedNode == null)
            {
                return;
            }

            _rib.RemoveInnerNode(CreatedNode);
            _rib.Render();
            IoC.Scene.RaiseVisualObjectChanged(_rib);
        }
    }
}
