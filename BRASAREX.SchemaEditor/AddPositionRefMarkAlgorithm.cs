/*
 * Lets the user attach a reference mark for a given node to a rib segment with the mouse. The
 * constructor creates the mark at the origin and adds it to the scene right away, so it exists
 * before Start runs. Mouse moves snap the mark to the closest segment of an editable, visible rib
 * under the cursor and set its offset along that segment, or detach it when the cursor strays too
 * far. A left click while a segment is held calls Finish, which reports the mark as added and
 * re-renders the node. A right click, or Finish with no segment, calls Cancel, which clears the
 * mark away again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;

namespace BRASAREX.SchemaEditor
{
    internal class AddPositionRefMarkAlgorithm : ActionAlgorithm
    {
        /// <summary>
        /// Segment the mark is snapped to. Null means the mark is detached, and mouse clicks are
        /// ignored while it is.
        /// </summary>
        private IRibSegment _currentRibSegment;
        private readonly INode _position;
        private readonly INodeRefMark _refMark;

        public override string Name => 
            IoC.LanguageIsEnglish ? "Adding a position reference line" : "Добавление выноски позиции";
        public override Guid Id => IdValue;
        public Guid IdValue = new Guid("91287c8e-b7db-473e-8882-e3846eff3500");

        public AddPositionRefMarkAlgorithm(INode position)
        {
            _position = position ?? throw new ArgumentNullException(nameof(position));
            _refMark = new NodeRefMark(_position)
            {
                Location = new Point(0, 0),
                Elevation = 0
            };
            // The mark is added before the user places it so it can be rendered while it follows
            // the mouse. Cancel therefore has to dispose of it if the user gives up.
            IoC.Scene.AddVisualObject(_refMark);
        }

        public override void Start()
        {
            base.Start();
            // Reset so that a restarted algorithm begins detached and ignores clicks until the
            // cursor reaches a rib.
            _currentRibSegment = null;
            _refMark.Render(false);
            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = IoC.LanguageIsEnglish 
                    ? "Click at a place on an airway where the position reference line should be placed, right-click to cancel" 
                    : "Щелкните в том месте выработки, где нужно добавить выноску позиции (правая кнопка - отмена)";
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            var mousePos = CorrectedMouseLocation;
            var rib = IoC.Navigator.HitTestVisibleRib(e);
            if (rib != null && rib.Layer.IsEditable)
            {
                var coordinates = rib.ClosestSegment(mousePos, out Point p);
                if (coordinates?.Rib == null || !coordinates.Rib.IsVisible)
                    return;

                // The segment is replaced only when the rib id or the segment index changes, so
                // moving along one segment only updates the offset.
                if (_currentRibSegment == null || (_currentRibSegment.Rib.Id != coordinates.Rib.Id
                                                   || _currentRibSegment.Index != coordinates.Index))
                {
                    _currentRibSegment = coordinates;
                    _refMark.RibSegment = coordinates;
                }

                // The offset is the distance from the segment's start node to the closest point p.
                // For example, a p that lies 3 units from FromNode gives an offset of 3.
                _refMark.RibSegmentOffset = p.DistanceTo(coordinates.FromNode.Location);
                _refMark.Render(false);
            }
            else
            {
                // Away from any editable rib, the mark keeps its last segment and slides along it
                // while the cursor stays near.
                if (_refMark.RibSegment != null)
                {
                    var pc = _refMark.RibSegment.ClosestPoint(mousePos);
                    // Beyond five rib thicknesses from the segment the mark detaches; for a
                    // thickness of 2 the limit is 10 units. After that, clicks do nothing until a
                    // rib is hit again.
                    if (pc.DistanceTo(mousePos) > _refMark.Rib.Thickness * 5)
                    {
                        _currentRibSegment = null;
                        _refMark.RibSegment = null;
                        _refMark.Render(false);
                        return;
                    }

                    _refMark.RibSegmentOffset = _refMark.RibSegment.FromNode.Location.DistanceTo(pc);
                    _refMark.Render(false);
                }
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicks while detached are ignored, so a right click cancels only while the mark is
            // attached to a segment.
            if (_currentRibSegment == null)
                return;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Finish();
                return;
            }

            if (e.RightButton == MouseButtonState.Pressed)
            {
                Cancel();
            }
        }

        public override void Cancel(IAlgorithm newAlgo = null)
        {
            base.Cancel(newAlgo);
            // Both delete helpers are run on the mark, because it was put into the scene in the
            // constructor whatever the outcome.
            NodeRefMarkDeleteHandler.DeleteRefMark(_refMark);
            DeleteCommand.DeleteVisualObject(_refMark);
        }

        public override void Finish()
        {
            // Finishing without a segment falls back to Cancel, so an unplaced mark is not kept.
            if (_refMark.RibSegment == null)
            {
                Cancel();
            }
            else
            {
                // The success path reports the mark as added and re-renders the owning node before
                // the base finish runs.
                IoC.Scene.RaiseVisualObjectAdded(new[] { _refMark });
                _position.Render(false);
                base.Finish();
            }
        }
    }
}
