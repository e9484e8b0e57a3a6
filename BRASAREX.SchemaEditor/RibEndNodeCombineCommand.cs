/*
 * Merges nearby rib end nodes into one chosen node. Each end node that is within reach of the
 * chosen node and not already connected to it has its ribs reattached to the chosen node and is
 * then removed from the scene. Each rib is recorded with a flag telling whether it was attached by
 * its from end or its to end, so undo can restore the removed nodes and reattach every recorded
 * end. The chosen node may be lifted to a higher layer level taken from a merged node. It ends up
 * at the last merged node's location; its starting level and location are captured for undo.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using JetBrains.Annotations;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ??????? ? ??????????? ????? ??????.
    /// </summary>
    internal class RibEndNodeCombineCommand :
        SceneCommandBase
    {
        /// <summary>
        /// ??? ???????? ????? ????? ??????
        /// </summary>
        private readonly bool _fromButton;

        /// <summary>
        /// ???????? ????? ?????.
        /// </summary>
        private readonly Dictionary<IRibEndNode, List<Tuple<IRib, bool>>> _deletedEndNodes = new Dictionary<IRibEndNode, List<Tuple<IRib, bool>>>();

        /// <summary>
        /// ?????????????? ????.
        /// </summary>
        [NotNull]
        private IRibEndNode _ribEndNode;

        /// <summary>
        /// ????????????? ???? <see cref="ILayerLevel"/>.
        /// </summary>
        [CanBeNull]
        private ILayerLevel _initialLayerLevel;

        /// <summary>
        /// ????????????? ?????????.
        /// </summary>
        private Point _initialRibEndNodeLocation;

        /// <summary>
        /// ???? ????????? ?????, ?? ???? ?? ????? ????????? ?????? - ?????? ?? ????? ????????? ??????.
        /// </summary>
        private bool _combineWithTheSameLayer = true;

        /// <summary>
        /// ???????????? ????? <see cref="RibEndNodeCombineCommand"/>.
        /// </summary>
        /// <param name="ribEndNode">????, ??????? ????????? ??? ?????????.</param>
        /// <param name="combineFromTheSameLayer">???? ?????? ? ??????? ???????? ?????, ?? ???? ?? ?????????, ?????? ? ?? ???????? ?? ??????.</param>
        /// <param name="fromButton">?????? ?? ??????</param>
        public RibEndNodeCombineCommand([NotNull] IRibEndNode ribEndNode, bool combineFromTheSameLayer = true, bool fromButton = false)
        {
            if (ribEndNode == null)
            {
                throw new ArgumentNullException(nameof(ribEndNode));
            }

            _ribEndNode = ribEndNode;
            _combineWithTheSameLayer = combineFromTheSameLayer;
            _fromButton = fromButton;
        }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Connecting airways' end nodes" : "Объединение узлов выработок";

        /// <summary>
        /// ????????? ?? <see cref="Execute"/>.
        /// </summary>
        /// <returns>True ?????? ????? <see cref="Execute"/> ???????? ?????.</returns>
        public bool CanExecute()
        {
            if (IoC.Scene.RibEndNode(_ribEndNode.Id) == null)
            {
                return false;
            }

            // Before an execute, clears and captures state the same way as execute; once executed,
            // the merged nodes and initial level and location recorded for undo are kept.
            if (!IsExecuted)
            {
                _deletedEndNodes.Clear();

                _initialLayerLevel = _ribEndNode.LayerLevel;
                _initialRibEndNodeLocation = _ribEndNode.Location;
            }

            var targetNodes = TargetNodes();
            var ribEndNodeLocation = _ribEndNode.Location;

            // Here the reach is the node's own Radius, with no doubling. For example, with a
            // Radius of 5, a node 7 away is merged by a button-started execute (limit 10) but is
            // not counted here.
            var nodeRadius = _ribEndNode.Radius;

            var executeCanBeDone = false;

            for (var i = 0; i < targetNodes.Count; i++)
            {
                var endNode = targetNodes[i];
                if (endNode.Location.DistanceIsLessThan(ribEndNodeLocation, nodeRadius) && !endNode.IsConnectedTo(_ribEndNode))
                {
                    executeCanBeDone = true;
                }
            }

            _ribEndNode.Render();

            return executeCanBeDone;
        }

        /// <inheritdoc />
        protected override bool ExecuteInternal()
        {
            if (IoC.Scene.RibEndNode(_ribEndNode.Id) == null)
            {
                return false;
            }

            // This state is cleared and recaptured on every run, so a repeated execute records
            // only its own merges, and undo returns to the state just before that run.
            _deletedEndNodes.Clear();

            _initialLayerLevel = _ribEndNode.LayerLevel;
            _initialRibEndNodeLocation = _ribEndNode.Location;

            var targetNodes = TargetNodes();
            var ribEndNodeLocation = _ribEndNode.Location;

            var nodeRadius = _ribEndNode.Radius;

            var executed = false;

            for (var i = 0; i < targetNodes.Count; i++)
            {
                var endNode = targetNodes[i];
                // For example, with a Radius of 5 the reach is 10 when the command is started from
                // the button and 5 otherwise.
                var multiplyFactor = _fromButton ? 2 : 1;
                if (endNode.Location.DistanceIsLessThan(ribEndNodeLocation, nodeRadius * multiplyFactor) && !endNode.IsConnectedTo(_ribEndNode))
                {
                    _deletedEndNodes.Add(endNode, new List<Tuple<IRib, bool>>());

                    var deletedEndNode = _deletedEndNodes[endNode];

                    // Iterating a snapshot keeps the loop independent of any change that
                    // reattaching ends makes to AdjacentRibs.
                    foreach (var r in endNode.AdjacentRibs.ToList())
                    {
                        if (r.FromNode == endNode)
                        {
                            // The level is checked before the end is reassigned, while r.FromNode
                            // is still the node being absorbed.
                            CorrectCurrentNodeLayerLevel(r.FromNode);

                            deletedEndNode.Add(new Tuple<IRib, bool>(r, true));

                            r.FromNode = _ribEndNode;
                        }
                        else if (r.ToNode == endNode)
                        {
                            CorrectCurrentNodeLayerLevel(r.ToNode);

                            deletedEndNode.Add(new Tuple<IRib, bool>(r, false));

                            r.ToNode = _ribEndNode;
                        }

                        r.Render();
                    }

                    executed = true;

                    // Each merge moves the chosen node onto the absorbed node, so with several
                    // merges it ends at the last one's location.
                    _ribEndNode.Location = endNode.Location;
                    // The removed instance stays as a dictionary key, so undo can add that same
                    // object back to the scene.
                    IoC.Scene.RemoveVisualObject(endNode);
                }
            }

            _ribEndNode.Render();

            return executed;
        }

        /// <summary>
        /// Lifts the chosen node to the absorbed node's level only when that level is above its
        /// current one; the node is never moved down here.
        /// </summary>
        private void CorrectCurrentNodeLayerLevel([NotNull] IRibEndNode combinedEndNode)
        {
            if (combinedEndNode.LayerLevel.IsAbove(_ribEndNode.LayerLevel))
            {
                MoveRibEndNode(combinedEndNode.LayerLevel);
            }
        }

        private void MoveRibEndNode([NotNull] ILayerLevel layerLevel)
        {
            // If no level was captured, or the node is already on the target level, there is
            // nothing to move. Undo passes the captured level, which may be null.
            if (_initialLayerLevel == null || _ribEndNode.LayerLevel == layerLevel)
            {
                return;
            }

            _ribEndNode.LayerLevel.RemoveVisualObject(_ribEndNode);

            layerLevel.AddVisualObject(_ribEndNode);
        }

        /// <summary>
        /// The candidates never include the chosen node itself. The list is empty when that node
        /// has no level, or when its layer is not editable or not shown on the schema.
        /// </summary>
        private List<IRibEndNode> TargetNodes()
        {
            var result = new List<IRibEndNode>();

            ILayer layer = _ribEndNode.Layer;
            if (_ribEndNode.LayerLevel == null || !layer.IsEditable || !layer.IsVisibleOnSchema)
            {
                return result;
            }

            if (_combineWithTheSameLayer)
            {
                result.AddRange(_ribEndNode.Layer.RibEndNodes().Where(n => n.Id != _ribEndNode.Id));
            }
            else
            {
                result.AddRange(IoC.Scene.RibEndNodes().Where(n => n.Id != _ribEndNode.Id && n.Layer.IsEditable && n.Layer.IsVisibleOnSchema));
            }

            return result;
        }

        /// <inheritdoc />
        protected override void UndoInternal()
        {
            // The level is restored first; each removed node then returns to the scene before its
            // recorded ribs are pointed back at it.
            MoveRibEndNode(_initialLayerLevel);

            foreach (var pair in _deletedEndNodes)
            {
                var endNode = pair.Key;
                IoC.Scene.AddVisualObject(endNode);

                foreach (var deletedItem in pair.Value)
                {
                    var rib = deletedItem.Item1;
                    if (deletedItem.Item2)
                    {
                        rib.FromNode = endNode;
                    }
                    else
                    {
                        rib.ToNode = endNode;
                    }

                    rib.Render();
                }
            }

            // Restores the location the node had before the last execute.
            _ribEndNode.Location = _initialRibEndNodeLocation;
            _ribEndNode.Render();
        }
    }
}
