/*
 * Lets the user build rescue routes for one rescue party of a position node, with the party coming
 * from the constructor or from a dialog in Start. Routes already stored for that party are
 * highlighted, and hovering marks the rib under the cursor. Left clicks on passable ribs grow or
 * shrink a working EmergencySchemaPath, and other non-middle clicks drop its last segment. Every
 * edit first unhighlights the path and the stored routes, then changes them, then highlights both
 * again. Enter stores each path rib not yet recorded for the party through AddRescueRouteCommand
 * and finishes, and finishing or cancelling clears all marks and empties the path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.EmergencyPlan;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class SelectRescueRoutesAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Rib currently marked as hovered by OnMouseMove; FinishOrCancel clears its mark.
        /// </summary>
        private IRib _lastlySelectedRib;

        /// <summary>
        /// A null rescuePartyId makes Start ask for the party in a dialog.
        /// </summary>
        public SelectRescueRoutesAlgorithm(INode position, string rescuePartyId = null)
        {
            if (position == null)
            {
                throw new ArgumentNullException(nameof(position));
            }

            Position = position;
            RescuePartyId = rescuePartyId;
        }

        public INode Position { get; private set; }

        public EmergencySchemaPath SelectedPath { get; private set; }
        public string RescuePartyId { get; private set; }

        public Guid IdValue = new Guid("1684d3b9-ca5f-4558-a5ef-c3d5ba96de47");

        public override string Name => IoC.LanguageIsEnglish ? "Selecting Rescue Path" : "Выбор путей подхода спасателей";

        public override Guid Id => IdValue;

        public override void Start()
        {
            base.Start();

            // Created before the dialog, so that Cancel() inside Start finds a non-null
            // SelectedPath when FinishOrCancel runs.
            SelectedPath = new EmergencySchemaPath();

            if (RescuePartyId == null)
            {
                var form = new RescuePartyForm(true, true, true)
                {
                    Owner = IoC.Shell.OwnerForDialogs
                };
                var result = form.ShowDialog();
                // Closing the dialog without confirming, or confirming with no party, cancels the
                // algorithm. The return skips highlighting and the status message.
                if (result != true || form.RescueParty == null)
                {
                    Cancel();
                    return;
                }

                RescuePartyId = form.RescueParty.Id;
            }

            HighlightRescueRoutes();
            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click on an airway to set the rescue route, right click to cancel, Enter to finish, Esc to cancel" : "Щелкните на выработках, которые нужно привязать, правая кнопка - отмена, Enter - завершение, Esc - отмена";
            }
        }


        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            UnhighlightRescueRoutes();
            IoC.Scene.DisableDisplayMode(DisplayNotPassableRibsMode.ModeId);


            if (_lastlySelectedRib != null)
            {
                _lastlySelectedRib.IsSelected = false;
                _lastlySelectedRib.Render();
            }

            // On both finish and cancel, the working path ribs lose their highlight and selection,
            // and the path is emptied.
            if (SelectedPath.Ribs != null && SelectedPath.Ribs.Count > 0)
            {
                UnhighlightSelectedPath();

                foreach (var path in SelectedPath.Ribs)
                {
                    UnhighlightRescueRoute(path);
                }

                SelectedPath.RemoveAllRibPath();
            }

            base.FinishOrCancel();
        }

        private void UnhighlightRescueRoute(IRib targetRib)
        {
            if (targetRib == null)
            {
                return;
            }

            targetRib.IsSelected = false;
            targetRib.IsHighlighted = false;
            targetRib.Render();
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var rib = IoC.Navigator.HitTestVisibleRib(e);

            if (rib == _lastlySelectedRib)
            {
                return;
            }

            if (rib != null)
            {
                rib.IsSelected = true;
                rib.Render();
            }

            if (_lastlySelectedRib != null)
            {
                _lastlySelectedRib.IsSelected = false;
                _lastlySelectedRib.Render();
            }

            _lastlySelectedRib = rib;
        }

        /// <summary>
        /// Both filters are null here and are passed straight to SelectedPath.AddRib. Derived
        /// classes can override them to constrain how ribs are added.
        /// </summary>
        protected virtual Func<IRibEndNode, IRib, bool> PathFilter => null;

        protected virtual Func<IRibEndNode, IRib, bool> FirstRibEndNodeFilter => null;

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var rib = IoC.Navigator.HitTestVisibleRib(e);

                if (rib == null)
                {
                    return;
                }

                // Ribs that NotPassableRibTemplate reports as not passable cannot be clicked into
                // the path.
                if (NotPassableRibTemplate.RibIsNotPassable(rib))
                {
                    return;
                }

                // Marks come off first, so ribs dropped by the edit below are not left
                // highlighted.
                UnhighlightSelectedPath();

                UnhighlightRescueRoutes();

                // Holds ids from the working path plus the stored routes of this party only. A rib
                // in both appears twice, which the Any and Contains checks below tolerate.
                var allSelectedRibs = new List<Guid>(SelectedPath.Ribs.Count + PositionProperties.RescueRoutes(Position).Count());
                allSelectedRibs.AddRange(SelectedPath.Ribs.Select(s => s.Id));
                allSelectedRibs.AddRange(PositionProperties.RescueRoutes(Position).Where(l => l.RescuePartyId == RescuePartyId).Select(s => s.RibId));


                var isHighlighted = true;


                // A click on an already chosen rib never adds it again. It is removed unless both
                // of its ends touch other chosen ribs.
                if (allSelectedRibs.Any(a => a.Equals(rib.Id)))
                {
                    isHighlighted = false;

                    var listOne = rib.FromNode.AdjacentRibs.Where(w => !w.Id.Equals(rib.Id)).Select(s => s.Id).ToList();
                    var listTwo = rib.ToNode.AdjacentRibs.Where(w => !w.Id.Equals(rib.Id)).Select(s => s.Id).ToList();

                    // Example: with chosen ribs in a chain A-B-C, clicking B keeps it, because A
                    // touches one end and C the other. Clicking C removes it, since only its end
                    // at B has a chosen neighbour.
                    if ((listOne.Any(a => allSelectedRibs.Contains(a)) && listTwo.Any(a => allSelectedRibs.Contains(a))) == false)
                    {
                        PositionProperties.RemoveRescueRoute(Position, rib.Id, RescuePartyId);
                        SelectedPath.RemoveRibFromPath(rib);
                    }
                }

                if (isHighlighted)
                {
                    // Unchosen ribs go to AddRib together with the filters, and AddRib decides how
                    // the path is extended.
                    SelectedPath.AddRib(rib, PathFilter, FirstRibEndNodeFilter);
                }

                // The path is highlighted before the stored routes.
                HighlightSelectedPath();

                HighlightRescueRoutes();

                return;
            }

            // Reached for presses other than left. Any press except a middle one undoes the last
            // path segment, which the status text calls a right click.
            if (e.MiddleButton != MouseButtonState.Pressed)
            {
                UnhighlightSelectedPath();

                SelectedPath.RemoveLastRibPath();

                // The stored routes are highlighted again even when the path has become empty.
                if (SelectedPath.Ribs.Any())
                {
                    HighlightSelectedPath();
                }

                HighlightRescueRoutes();
            }

        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Ribs are written to the position before Finish, since FinishOrCancel empties
                // SelectedPath.
                AddSelectedRibsToPosition();
                Finish();

                return true;
            }

            // Escape only drops the stored-route highlight here and then falls through to the base
            // handler.
            if (e.Key == Key.Escape)
            {
                UnhighlightRescueRoutes();
            }

            return base.OnKeyDown(e);
        }

        private void AddSelectedRibsToPosition()
        {
            foreach (var selectedPathRib in SelectedPath.Ribs)
            {
                // Routes are matched by both rib id and party, so a rib stored for another party
                // still gets a route for this one.
                var existingPath = PositionProperties.RescueRoutes(Position).FirstOrDefault(l => l.RibId == selectedPathRib.Id && l.RescuePartyId == RescuePartyId);
                if (existingPath == null)
                {
                    selectedPathRib.IsHighlighted = true;
                    new AddRescueRouteCommand(Position, selectedPathRib, RescuePartyId).Execute().Register();
                }
            }
        }

        private void RemoveSelectedRibsFromPosition()
        {
        }

        private void UnhighlightSelectedPath()
        {
            // Index loop over the path's Ribs that changes only the highlight, not the hover
            // selection.
            var collection = SelectedPath.Ribs;

            for (var i = 0; i < collection.Count; i++)
            {
                var s = collection[i];
                s.IsHighlighted = false;
                s.Render();
            }
        }

        private void HighlightSelectedPath()
        {
            var collection = SelectedPath.Ribs;
            for (var i = 0; i < collection.Count; i++)
            {
                var s = collection[i];
                s.IsHighlighted = true;
                s.Render();
            }
        }

        private void HighlightRescueRoutes()
        {
            foreach (var outletRoute in PositionProperties.RescueRoutes(Position).Where(l => l.RescuePartyId == RescuePartyId))
            {
                var rib = IoC.Scene.Rib(outletRoute.RibId);
                if (rib != null)
                {
                    rib.IsHighlighted = true;
                    rib.Render();
                }
            }
        }

        private void UnhighlightRescueRoutes()
        {
            foreach (var outletRoute in PositionProperties.RescueRoutes(Position).Where(l => l.RescuePartyId == RescuePartyId))
            {
                var rib = IoC.Scene.Rib(outletRoute.RibId);
                if (rib != null)
                {
                    rib.IsSelected =false;
                    rib.IsHighlighted = false;
                    rib.Render();
                }
            }
        }
    }
}
