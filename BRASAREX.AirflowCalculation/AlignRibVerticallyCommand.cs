/*
 * Undoable scene command that straightens a rib vertically and can put its nodes back. Execute
 * first records the locations of both end nodes and of every inner node. It then asks the rib to
 * align itself relative to the leveling end node and redraws the rib and its end nodes. Undo
 * writes the recorded locations back and rebuilds the geometry before redrawing. Both paths end by
 * raising a change notification for the rib on the scene.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Command to align rib selected nodes vertically.
    /// </summary>
    internal class AlignRibVerticallyCommand : SceneCommandBase
    {
        #region Fields

        private readonly IRib _rib;
        /// <summary>
        /// End node passed to the rib's alignment; unlike the rib, it is stored without a null
        /// check.
        /// </summary>
        private readonly IRibEndNode _levelingEndNode;
        private Point _fromNodeLocation;
        private Point _toNodeLocation;
        /// <summary>
        /// Inner node locations in the order of InnerNodes, so Undo can match them to nodes by
        /// index.
        /// </summary>
        private readonly List<Point> _innerLocations = new List<Point>();

        #endregion

        #region Constructor

        public AlignRibVerticallyCommand(IRib rib, IRibEndNode levelingEndNode)
        {
            if (rib == null)
                throw new ArgumentNullException("rib");
            _rib = rib;
            _levelingEndNode = levelingEndNode;
        }

        #endregion

        #region Properties

        public override string DisplayName
        {
            get
            {                
                return
                    !IoC.LanguageIsEnglish
                    ? "Выравнивание выработки по вертикали"
                    : "Aligning ribs vertically";
            }
        }

        #endregion

        #region Methods
        #region Protected

        protected override bool ExecuteInternal()
        {
            // The snapshot must be taken before AlignVertically moves the nodes; otherwise Undo
            // would restore the aligned positions.
            _fromNodeLocation = _rib.FromNode.Location;
            _toNodeLocation = _rib.ToNode.Location;
            foreach (IRibInnerNode node in _rib.InnerNodes)
            {
                _innerLocations.Add(node.Location);
            }

            _rib.AlignVertically(_levelingEndNode);
            _rib.Render(false);
            _rib.FromNode.Render(false);
            _rib.ToNode.Render(false);

            IoC.Scene.RaiseVisualObjectChanged(_rib);

            return true;
        }

        protected override void UndoInternal()
        {
            _rib.FromNode.Location = _fromNodeLocation;
            _rib.ToNode.Location = _toNodeLocation;
            IList<IRibInnerNode> innerNodes = _rib.InnerNodes;
            // Stops at the shorter of the two lists. If the rib now has 3 inner nodes and 4 were
            // saved, only the first 3 are restored.
            for (int i = 0; i < innerNodes.Count && i < _innerLocations.Count; ++i)
            {
                innerNodes[i].Location = _innerLocations[i];
            }

            // Geometry is rebuilt from the restored node locations before the rib is rendered.
            _rib.UpdateGeometry();
            _rib.Render(false);
            _rib.FromNode.Render(false);
            _rib.ToNode.Render(false);

            IoC.Scene.RaiseVisualObjectChanged(_rib);
        }

        #endregion
        #endregion
    }
}
