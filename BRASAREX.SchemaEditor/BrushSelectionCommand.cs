/*
 * Selects every rib that can be reached from a start rib through its end nodes, treating ribs that
 * are already selected as a boundary, and can undo that selection. ExecuteInternal runs a
 * breadth-style walk inside the scene's PostponeRefresh callback. SearchNeighbours feeds the
 * walk's queue with unvisited, unselected ribs. The ribs that were newly selected go into
 * _selectedRibs, and UndoInternal later deselects exactly those ribs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common = BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class BrushSelectionCommand : Common.SceneCommandBase
    {
        #region Ctor

        public BrushSelectionCommand(Common.IRib startRib)
        {
            if (startRib == null) throw new ArgumentNullException("startRib");
            StartRib = startRib;
        }

        #endregion

        #region Properties

        public Common.IRib StartRib { get; private set; }

        /// <summary>
        /// Holds only ribs that were unselected when the walk reached them, so undo leaves earlier
        /// selections in place.
        /// </summary>
        private List<Common.IRib> _selectedRibs = new List<Common.IRib>();

        public override string DisplayName
        {
            get
            {
                if (!Common.IoC.LanguageIsEnglish)
                    return "Выделение выработок внутри";
                return "Selecting airways inside";
            }
        }

        #endregion

        #region Methods

        protected override bool ExecuteInternal()
        {
            // A start rib that is already selected lies on the boundary, so nothing is selected
            // and the command reports no change.
            if (StartRib.IsSelected)
                return false;
            
            // Visited ribs are tracked by Id, and the pending set prevents the same rib from being
            // queued twice. Together they stop the walk from looping on cycles in the network.
            var viewedRibs = new HashSet<Guid>();
            var toBeViewedRibs = new HashSet<Common.IRib>();
            toBeViewedRibs.Add(StartRib);

            Common.IoC.Scene.PostponeRefresh(() =>
            {
                while (toBeViewedRibs.Any())
                {
                    var rib = toBeViewedRibs.First();
                    toBeViewedRibs.Remove(rib);

                    if (viewedRibs.Contains(rib.Id))
                        continue;

                    viewedRibs.Add(rib.Id);

                    if (rib.IsSelected == false)
                    {
                        _selectedRibs.Add(rib);
                    }

                    // After selecting the rib, the walk spreads through both of its end nodes. For
                    // a chain A-B-C where C is already selected, starting at A selects A and B,
                    // and the walk stops at C.
                    Common.IoC.Scene.AddSelectedObject(rib);
                    SearchNeighbours(rib.FromNode, viewedRibs, toBeViewedRibs);
                    SearchNeighbours(rib.ToNode, viewedRibs, toBeViewedRibs);
                }
            });

            // True only when at least one rib changed from unselected to selected.
            return _selectedRibs.Any();
        }

        private void SearchNeighbours(Common.IRibEndNode endNode, HashSet<Guid> viewedRibs, HashSet<Common.IRib> toBeViewedRibs)
        {
            // Ribs that are visited or already selected are never queued. Selected ribs therefore
            // act as walls that the selection does not cross.
            endNode.AdjacentRibs.ToList().ForEach(rib =>
            {
                if (viewedRibs.Contains(rib.Id))
                    return;

                if (rib.IsSelected)
                    return;

                if (!toBeViewedRibs.Contains(rib))
                    toBeViewedRibs.Add(rib);
            });
        }

        protected override void UndoInternal()
        {
            Common.IoC.Scene.RemoveSelectedObject(_selectedRibs.ToArray());
        }

        #endregion
    }
}
