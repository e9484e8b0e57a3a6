/*
 * Lets the user mark airway ribs around one position node as its escapeways, with Shift switching
 * the clicks to reserve escapeways. Left clicks grow the session path through SelectedPath.AddRib,
 * or drop a chosen rib that sits at an open end of the selection. Right click drops the newest
 * path segment, Enter commits the path as AddEscapewayCommand calls and finishes, and Esc clears
 * the reserve marks made in the session. Every click handler first clears the highlighting,
 * changes the path and then redraws both the path and the stored escapeways. Start must run before
 * any mouse or key handler, because it creates SelectedPath and the reserve id list those handlers
 * dereference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    public class SelectEscapewaysAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Rib currently under the cursor, kept in the selected state for hover feedback and
        /// deselected again in FinishOrCancel.
        /// </summary>
        private IRib _previouslySelectedRib;
        public INode Position { get; private set; }

        public EmergencySchemaPath SelectedPath { get; private set; }

        /// <summary>
        /// Tri-state mode: null means not yet fixed. The first left click sets it to
        /// _isStartReserve, Shift-down sets it to true and Shift-up restores _isStartReserve. Enter
        /// and Esc set it back to null, and AddSelectedRibsToPosition commits nothing while it is
        /// null.
        /// </summary>
        private bool? _isReserve;

        /// <summary>
        /// Mode given to the constructor; it is the fallback whenever Shift is released, and it
        /// hides the Shift hint in the status bar.
        /// </summary>
        private bool _isStartReserve;

        /// <summary>
        /// Ids of ribs added while in reserve mode during this session; on commit, membership here
        /// decides whether a rib becomes a reserve or a main escapeway.
        /// </summary>
        private List<Guid> _currentReserveEscapewayRibs;

        public override string Name => IoC.LanguageIsEnglish ? "Selecting Escapeways" : "Выбор эвакуационных выходов у позиции";

        public override Guid Id => IdValue;

        /// <summary>
        /// Id returns this field, so every instance reports the same identifier.
        /// </summary>
        public Guid IdValue = new Guid("97f7c981-9c83-4db9-8e27-228f90d21749");

        public SelectEscapewaysAlgorithm(INode position, bool isReserve = false)
        {
            // A null position is rejected up front because every handler queries the escapeways
            // stored on Position.
            Position = position ?? throw new ArgumentNullException("position");
            _isReserve = isReserve;
            _isStartReserve = isReserve;
        }

        public override void Start()
        {
            base.Start();

            // A fresh path and id list on each Start, so a restarted session begins empty.
            SelectedPath = new EmergencySchemaPath();
            _currentReserveEscapewayRibs = new List<Guid>();

            // Order matters: stored escapeways are drawn first, then the reserve pass forces the
            // reserve flag on, including ribs only recorded in this session.
            HighlightEscapeWays();
            HighlightReserveEscapeway();

            if (IoC.StatusBar != null)
            {
                var messageSt1 = " (hold Shift for a reserve escapeway),";

                var messageRu1 = " (с зажатым shift - запасные выходы),";

                // Starting in reserve mode already makes clicks reserve, so the Shift hint is
                // dropped.
                if (_isStartReserve)
                {
                    messageSt1 = string.Empty;
                    messageRu1 = string.Empty;
                }

                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click on an airway to set the escapeway" + messageSt1 + " right click to cancel, Enter to finish, Esc to cancel" :
                        "Щелкните на выработках, которые являются выходами" + messageRu1 + " правая кнопка - отмена, Enter - завершение, Esc - отмена";
            }
        }

        private void HighlightEscapeway(IRib rib)
        {
            // Escapeway stored on the position for this rib id; when none exists the rib is fully
            // cleared instead of highlighted.
            var escapeway = PositionProperties.Escapeway(Position, rib.Id);
            if (escapeway == null)
            {
                UnhighlightEscapeway(rib);
                return;
            }

            var escapewayRib = IoC.Scene.Rib(escapeway.RibId);
            if (escapewayRib == null)
                return;

            // Only main escapeways get the highlight; reserve ones are shown through the
            // always-shown flag on the next line.
            escapewayRib.IsHighlighted = escapeway.IsMain;

            RibProperties.SetReserveEscapewayAlwaysShown(escapewayRib, escapeway.IsReserve);

            escapewayRib.Render(false);
        }

        private void HighlightEscapeWays()
        {
            foreach (var escapeway in PositionProperties.Escapeways(Position))
            {
                var escapewayRib = IoC.Scene.Rib(escapeway.RibId);
                if (escapewayRib != null)
                    HighlightEscapeway(escapewayRib);
            }
        }

        private void HighlightReserveEscapeway()
        {
            foreach (var escapeway in PositionProperties.Escapeways(Position))
            {
                if (escapeway.IsReserve)
                {
                    var escapewayRib = IoC.Scene.Rib(escapeway.RibId);

                    if (escapewayRib == null)
                        continue;

                    RibProperties.SetReserveEscapewayAlwaysShown(escapewayRib, true);

                    escapewayRib.Render(false);
                }
            }

            // Also marks ribs picked in reserve mode this session that are not yet stored on the
            // position.
            foreach (var rib in IoC.Scene.Ribs().Where(item => _currentReserveEscapewayRibs.Contains(item.Id)).ToList())
            {
                RibProperties.SetReserveEscapewayAlwaysShown(rib, true);

                rib.Render(false);
            }
        }

        /// <summary>
        /// Clears every visual trace before handing over: stored escapeways, the not-passable
        /// display mode, the hover selection and the path, which is then emptied.
        /// </summary>
        protected override void FinishOrCancel(IAlgorithm newAlgo = null)
        {
            UnhighlightEscapeWays();

            IoC.Scene.DisableDisplayMode(DisplayNotPassableRibsMode.ModeId);

            if (_previouslySelectedRib != null)
            {
                _previouslySelectedRib.IsSelected = false;
                _previouslySelectedRib.Render(false);
            }

            UnhighlightSelectedPath();
            SelectedPath.RemoveAllRibPath();

            base.FinishOrCancel(newAlgo);
        }

        private void UnhighlightEscapeway(IRib rib)
        {
            rib.IsSelected = false;
            rib.IsHighlighted = false;
            RibProperties.SetReserveEscapewayAlwaysShown(rib, false);

            var escapewayAdjacentRib = IoC.Scene.Ribs().FirstOrDefault(item => item == rib);
            if (escapewayAdjacentRib != null)
                RibProperties.SetReserveEscapewayAlwaysShown(escapewayAdjacentRib, false);

            rib.Render(false);
        }

        private void UnhighlightEscapeWays()
        {
            foreach (var escapeway in PositionProperties.Escapeways(Position))
            {
                var escapewayRib = IoC.Scene.Rib(escapeway.RibId);
                if (escapewayRib != null)
                    UnhighlightEscapeway(escapewayRib);
            }
        }


        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Moving within the same rib does nothing; moving onto empty space (null) just
            // deselects the previous rib.
            var rib = IoC.Navigator.HitTestVisibleRib(e);
            if (rib == _previouslySelectedRib)
                return;

            if (rib != null)
            {
                rib.IsSelected = true;
                rib.Render(false);
            }

            if (_previouslySelectedRib != null)
            {
                _previouslySelectedRib.IsSelected = false;
                _previouslySelectedRib.Render(false);
            }

            _previouslySelectedRib = rib;
        }

        private bool? ReserveEscapeway
        {
            get => _isReserve;
            set => _isReserve = value;
        }

        /// <summary>
        /// Hooks for subclasses to restrict path building; both are null here and are passed
        /// straight to SelectedPath.AddRib.
        /// </summary>
        protected virtual Func<IRibEndNode, IRib, bool> PathFilter => null;
        protected virtual Func<IRibEndNode, IRib, bool> FirstRibEndNodeFilter => null;

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                // The first click fixes the mode if no key has set it yet.
                if (ReserveEscapeway == null)
                    ReserveEscapeway = _isStartReserve;

                var rib = IoC.Navigator.HitTestVisibleRib(e);
                if (rib == null)
                    return;

                // Clicks on not-passable ribs are ignored without touching the highlighting.
                if (NotPassableRibTemplate.RibIsNotPassable(rib))
                    return;

                // Highlighting is removed before the path changes, so ribs that leave the path are
                // not left highlighted.
                UnhighlightSelectedPath();
                UnhighlightEscapeWays();

                var selectedRibsInSessionCount = SelectedPath.Ribs.Count + PositionProperties.Escapeways(Position).Count();

                var allSelectedRibs = new List<Guid>(selectedRibsInSessionCount);
                allSelectedRibs.AddRange(SelectedPath.Ribs.Select(s => s.Id));

                //Добавить на трассу уже выбранные за эту сессию
                allSelectedRibs.AddRange(PositionProperties.Escapeways(Position)
                                                          .Where(w => w.IsReserve == (ReserveEscapeway ?? _isReserve))
                                                          .Select(s => s.RibId));

                var firstPassAdd = true;

                // A click on an already chosen rib never adds it again; it can only remove it.
                if (allSelectedRibs.Any(a => a.Equals(rib.Id)))
                {
                    firstPassAdd = false;

                    var fromRibAvailable = rib.FromNode.AdjacentRibs.Where(w => w.Id != rib.Id).Select(s => s.Id).ToList();
                    var toRibAvailable = rib.ToNode.AdjacentRibs.Where(w => w.Id != rib.Id).Select(s => s.Id).ToList();

                    // The rib is removed only if one of its end nodes touches no other chosen rib,
                    // i.e. it is an end of the chain. Example: chain A-B-C, clicking B finds
                    // chosen neighbours at both ends and does nothing; clicking C finds none at
                    // its far end and removes it.
                    if (!fromRibAvailable.Any(a => allSelectedRibs.Contains(a)) || !toRibAvailable.Any(a => allSelectedRibs.Contains(a)))
                    {
                        RibProperties.SetReserveEscapewayAlwaysShown(rib, false);
                        // Removal touches the stored escapeway, the session path and the reserve
                        // id list together, so the three stay in step.
                        PositionProperties.RemoveEscapeway(Position, rib.Id);
                        SelectedPath.RemoveRibFromPath(rib);

                        if (_currentReserveEscapewayRibs.Any(a => a.Equals(rib.Id)))
                        {
                            _currentReserveEscapewayRibs.Remove(rib.Id);
                        }
                    }
                }

                // New ribs go through AddRib, which appends path segments; the last of these is
                // read below.
                if (firstPassAdd)
                    SelectedPath.AddRib(rib, PathFilter, FirstRibEndNodeFilter);

                //Добавить на трассу выбранные за эту сессию
                var lastSelectedRibsSegment = SelectedPath.PathRibs.LastOrDefault();

                // In reserve mode every rib of the newest segment gets the reserve flag. It is
                // recorded as a session reserve only on a fresh add, so a removal click that
                // reaches here does not record the previous segment twice.
                if (lastSelectedRibsSegment != null)
                {
                    foreach (var ribFromSegment in lastSelectedRibsSegment.ToList())
                    {
                        if (ReserveEscapeway == true)
                        {
                            RibProperties.SetReserveEscapewayAlwaysShown(ribFromSegment, true);

                            if (firstPassAdd)
                                _currentReserveEscapewayRibs.Add(ribFromSegment.Id);
                        }
                    }
                }

                HighlightSelectedPath();
                HighlightEscapeWays();
                HighlightReserveEscapeway();

                // Notifies the scene that the position's escapeways may have changed.
                IoC.Scene.RaiseVisualObjectChanged(Position);

                return;
            }

            if (e.RightButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                // Right click: reserve flags and ids recorded for the newest segment are dropped
                // before that segment is removed from the path.
                var lastSelectedRibsSegment = SelectedPath.PathRibs.LastOrDefault();

                if (lastSelectedRibsSegment != null)
                {
                    foreach (var ribFromSegment in lastSelectedRibsSegment.ToList())
                    {
                        if (_currentReserveEscapewayRibs.Any(a => a.Equals(ribFromSegment.Id)))
                        {
                            RibProperties.SetReserveEscapewayAlwaysShown(ribFromSegment, false);
                            _currentReserveEscapewayRibs.Remove(ribFromSegment.Id);
                        }
                    }
                }

                UnhighlightSelectedPath();
                SelectedPath.RemoveLastRibPath();

                // After the last segment is removed the path may be empty, in which case there is
                // nothing to highlight.
                if (SelectedPath.Ribs.Any())
                    HighlightSelectedPath();

                HighlightEscapeWays();
                HighlightReserveEscapeway();
            }
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // Enter commits while ReserveEscapeway still holds the mode, because
                // AddSelectedRibsToPosition returns early on null; the mode is reset only after
                // Finish.
                AddSelectedRibsToPosition();
                _currentReserveEscapewayRibs = new List<Guid>();

                Finish();

                ReserveEscapeway = null;
                return true;
            }

            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // Esc drops the session reserve ids and the reserve flags on path ribs, then
                // passes the key on to the base handler.
                _currentReserveEscapewayRibs = new List<Guid>();

                UnhighlightEscapeWays();

                foreach (var selectedPathRib in SelectedPath.Ribs)
                {
                    RibProperties.SetReserveEscapewayAlwaysShown(selectedPathRib, false);
                }

                ReserveEscapeway = null;
            }
            else if (e.Key == System.Windows.Input.Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift)
            {
                // Holding Shift switches clicks to reserve mode until OnKeyUp restores the
                // starting mode.
                ReserveEscapeway = true;
            }

            return base.OnKeyDown(e);
        }

        public override void OnKeyUp(AlgorithmKeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.LeftShift || e.Key == System.Windows.Input.Key.RightShift)
            {
                ReserveEscapeway = _isStartReserve;
            }

            base.OnKeyUp(e);
        }

        private void RemoveReserveEscapewayHi()
        {
            foreach (var selectedPathRib in SelectedPath.Ribs)
            {
                if (_currentReserveEscapewayRibs.Any(a => a.Equals(selectedPathRib.Id)))
                {
                    RibProperties.SetReserveEscapewayAlwaysShown(selectedPathRib, false);
                }
            }
        }

        private void AddSelectedRibsToPosition()
        {
            // With no mode fixed (no click since Start or since the last Enter/Esc) nothing is
            // committed.
            if (ReserveEscapeway == null)
                return;

            foreach (var selectedPathRib in SelectedPath.Ribs)
            {
                // A rib is committed as reserve only if it was added while in reserve mode this
                // session.
                var isReserve = _currentReserveEscapewayRibs.Any(item => item.Equals(selectedPathRib.Id));

                var existedEscapeway = PositionProperties.Escapeways(Position).FirstOrDefault(l => l.RibId == selectedPathRib.Id);
                if (existedEscapeway != null)
                {
                    var requiredType = isReserve ? EscapewayTypes.Reserve : EscapewayTypes.Main;

                    // Type is tested as bit flags. A command runs only when the stored escapeway
                    // lacks the required type: a rib stored as Main and now picked in reserve mode
                    // gets an add command for Reserve, while one already Main and picked again as
                    // main is skipped.
                    if ((existedEscapeway.Type & requiredType) == 0)
                    {
                        new AddEscapewayCommand(Position, selectedPathRib)
                                { ReserveEscapeway = isReserve }
                            .Execute()
                            .Register();
                    }
                }
                else
                    new AddEscapewayCommand(Position, selectedPathRib)
                            { ReserveEscapeway = isReserve }
                        .Execute()
                        .Register();
            }
        }


        private void RemoveSelectedRibsFromPosition()
        {
            foreach (var rib in SelectedPath.Ribs)
            {
                var existedEscapeway = PositionProperties.Escapeways(Position).FirstOrDefault(l => l.RibId == rib.Id);
                if (existedEscapeway != null)
                {
                    var requiredType = ReserveEscapeway == true ? EscapewayTypes.Reserve : EscapewayTypes.Main;

                    if ((existedEscapeway.Type & requiredType) != 0)
                    {
                        new RemoveEscapewayCommand(existedEscapeway.Position, existedEscapeway.RibId, requiredType)
                            .Execute()
                            .Register();
                    }
                }
            }
        }


        /// <summary>
        /// Index loop over the current path ribs; called before each path change so that removed
        /// ribs lose their highlight.
        /// </summary>
        private void UnhighlightSelectedPath()
        {
            for (var i = 0; i < SelectedPath.Ribs.Count; i++)
            {
                var rib = SelectedPath.Ribs[i];
                rib.IsHighlighted = false;
                rib.Render(false);
            }
        }

        private void HighlightSelectedPath()
        {
            for (var i = 0; i < SelectedPath.Ribs.Count; i++)
            {
                var rib = SelectedPath.Ribs[i];
                rib.IsHighlighted = true;
                rib.Render(false);
            }
        }
    }

}
