/*
 * Splits a shared rib end node so that each adjacent rib gets a node of its own. Each adjacent rib
 * except the last is given a fresh copy of the node, placed on that rib's layer level. The last
 * rib keeps the original node, which is moved onto the last rib's level. The ribs that were given
 * copies are recorded, so undo can find their copied ends, delete them and reattach those ribs to
 * the original.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using JetBrains.Annotations;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ??????? ?? ?????????? ????? ??????.
    /// </summary>
    internal class RibEndNodeUncombineCommand :
        SceneCommandBase
    {
        /// <summary>
        /// ???? ?????.
        /// </summary>
        [NotNull]
        private readonly IRibEndNode _ribEndNode;

        /// <summary>
        /// ?????????? ?????.
        /// </summary>
        private readonly List<IRib> _combinedRibs = new List<IRib>();

        /// <summary>
        /// ???????????? ????? <see cref="RibEndNodeUncombineCommand"/>.
        /// </summary>
        /// <param name="ribEndNode">????, ??????? ????????? ??? ?????????.</param>
        public RibEndNodeUncombineCommand([NotNull] IRibEndNode ribEndNode)
        {
            if (ribEndNode == null)
            {
                throw new ArgumentNullException(nameof(ribEndNode));
            }

            _ribEndNode = ribEndNode;
        }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Disconnecting airways' end nodes" : "Разъединение узлов выработок";

        /// <inheritdoc />
        protected override bool ExecuteInternal()
        {
            ILayer layer = _ribEndNode.Layer;
            // Nothing is split when the node has no level, or when its layer cannot be edited or
            // is hidden on the schema.
            if (_ribEndNode.LayerLevel == null || !layer.IsEditable || !layer.IsVisibleOnSchema)
            {
                return false;
            }

            var executed = false;

            _combinedRibs.Clear();

            var adjacentRibs = _ribEndNode.AdjacentRibs.ToList();
            // The loop stops one rib short of the end. With three ribs, the first two get copies
            // and the third keeps the original. With a single rib the loop is skipped and the
            // result is false, yet the original node is still moved to that rib's level.
            for (var i = 0; i < adjacentRibs.Count - 1; i++)
            {
                var r = adjacentRibs[i];

                // ??????? ????? ???? ??????? ? ?????? ?????? ????????? ????

                var copiedEndNode = (IRibEndNode)_ribEndNode.Copy(false, false, false);
                // The copy is taken off whatever level it landed on and placed on the rib's level,
                // so each split node follows its own rib.
                copiedEndNode.LayerLevel?.RemoveVisualObject(copiedEndNode);
                r.LayerLevel?.AddVisualObject(copiedEndNode);

                if (r.FromNode == _ribEndNode)
                {
                    r.FromNode = copiedEndNode;
                }
                else if (r.ToNode == _ribEndNode)
                {
                    r.ToNode = copiedEndNode;
                }

                _combinedRibs.Add(r);
                executed = true;

                copiedEndNode.Render();
                r.Render();
            }

            UpdateLastRib(adjacentRibs.Last());
            _ribEndNode.Render();

            return executed;
        }

        private void UpdateLastRib([NotNull] IRib rib)
        {
            if (rib.FromNode == _ribEndNode)
            {
                rib.FromNode?.LayerLevel?.RemoveVisualObject(rib.FromNode);
                rib.LayerLevel.AddVisualObject(rib.FromNode);
            }
            else if (rib.ToNode == _ribEndNode)
            {
                rib.ToNode?.LayerLevel?.RemoveVisualObject(rib.ToNode);
                rib.LayerLevel.AddVisualObject(rib.ToNode);
            }

            rib.Render();
        }

        /// <inheritdoc />
        protected override void UndoInternal()
        {
            // A recorded rib's copied end is recognised by lying within the original node's Radius
            // of the original's location. The from end is tested before the to end.
            var ribEndNodeLocation = _ribEndNode.Location;
            var nodeRadius = _ribEndNode.Radius;
            for (var i = 0; i < _combinedRibs.Count; i++)
            {
                var r = _combinedRibs[i];
                if (r.FromNode.Location.DistanceIsLessThan(ribEndNodeLocation, nodeRadius))
                {
                    // The copy is removed from the scene before the rib end is pointed back at the
                    // original.
                    IoC.Scene.RemoveVisualObject(r.FromNode);
                    r.FromNode = _ribEndNode;
                }
                else if (r.ToNode.Location.DistanceIsLessThan(ribEndNodeLocation, nodeRadius))
                {
                    IoC.Scene.RemoveVisualObject(r.ToNode);
                    r.ToNode = _ribEndNode;
                }

                r.Render();
            }

            _ribEndNode.Render();
        }
    }
}
