/*
 * Lets the user place an existing rib item onto an editable, visible rib by pointing at it. Each
 * mouse move snaps the item to the closest segment of the rib under the cursor and sets its offset
 * from that segment's start node. Away from a rib, the item keeps sliding along its last segment
 * while the cursor stays close enough. A left click finishes the placement, a right click cancels
 * it and deletes the item, and Left Shift flips its direction. Start must run first so the snap
 * state is reset.
 */
namespace BRASAREX.WelmeRen.Common
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Ninject.Infrastructure.Language;

    public class AddRibItemAlgorithm : ActionAlgorithm
    {
        #region Fields

        public Guid IdValue = new Guid("9489726d-59eb-4c4f-940e-9bf4b44e9b02");
        private IRibSegment _currentRibSegment;
        private IRibItem _ribItem;
        private IRibItem _copiedRibItem;
        private bool _lastRibItemWasReversed;
        private const int LegendCodeValue = 1003;
        #endregion
        #region Properties

        public override string Name => IoC.LanguageIsEnglish ? "Adding equipment" : "Добавление объекта на выработке";
        public override Guid Id => IdValue;

        #endregion //Properties

        #region Construct

        /// <summary>
        /// The item must not be null, since every handler reads or renders it without checking.
        /// </summary>
        public AddRibItemAlgorithm(IRibItem ribItem, IRibItem copiedRibItem = null)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            _ribItem = ribItem;
            _copiedRibItem = copiedRibItem;
        }

        #endregion //Construct

        #region Methods

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mouseLocation = CorrectedMouseLocation;
            var hitRib = IoC.Navigator.HitTestVisibleRib(e);
            if (hitRib != null && hitRib.Layer.IsEditable)
            {
                var ribSegment = hitRib.ClosestSegment(mouseLocation, out Point p);
                if (ribSegment != null && ribSegment.Rib != null && ribSegment.Rib.IsVisible)
                {
                    // The offset is measured from the segment's FromNode to the projected point,
                    // so a point 30 units along the segment gives an offset of 30.
                    _ribItem.RibSegmentOffset = p.DistanceTo(ribSegment.FromNode.Location);
                    // The segment is assigned only when it changes, while the offset is updated on
                    // every move.
                    if (_currentRibSegment != ribSegment)
                    {
                        _currentRibSegment = ribSegment;
                        _ribItem.RibSegment = ribSegment;
                    }

                    _ribItem.Render();
                }
            }
            else
            {
                if (_ribItem.RibSegment != null)
                {
                    var p2 = _ribItem.RibSegment.ClosestPoint(mouseLocation);
                    // With a rib thickness of 2, a cursor more than 10 units from the segment
                    // leaves the item where it was.
                    if (p2.DistanceTo(mouseLocation) > _ribItem.Rib.Thickness * 5)
                        return;
                    _ribItem.RibSegmentOffset = _ribItem.RibSegment.FromNode.Location.DistanceTo(p2);
                    _ribItem.Render();
                }
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Clicks do nothing until the item has snapped to a segment since Start, so it is
            // never finished or cancelled unattached.
            if (_currentRibSegment == null)
                return;
            
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Finish();
            }
            else
            {
                if (e.RightButton == MouseButtonState.Pressed)
                {
                    Cancel();
                }
            }
        }

        public override bool OnKeyDown(AlgorithmKeyEventArgs e)
        {
            if (e.Key == Key.LeftShift && _ribItem != null)
            {
                // Each press flips the direction, so two presses restore it.
                _ribItem.IsReversed = !_ribItem.IsReversed;
                _lastRibItemWasReversed = _ribItem.IsReversed;
                _ribItem.Render();
            }

            return base.OnKeyDown(e);
        }

        public override void Start()
        {
            base.Start();
            
            // Clearing the segment makes clicks inert until the first successful snap.
            _currentRibSegment = null;
            if (_ribItem.Template.CreationModeId.HasValue)
            {
                IoC.Scene.EnableDisplayMode(_ribItem.Template.CreationModeId.Value);
            }

            if (IoC.StatusBar != null)
            {
                IoC.StatusBar.Message = IoC.LanguageIsEnglish
                    ? "Click at a place on an airway where the equipment should be placed, right-click to cancel"
                    : "Щелкните в том месте выработки, где нужно добавить условное обозначение (правая кнопка - отмена)";
            }
        }

        public override void Cancel(IAlgorithm newAlgo = null)
        {
            base.Cancel(newAlgo);
            // The item was already in the scene while being dragged, so cancelling has to delete
            // it.
            DeleteCommand.DeleteVisualObject(_ribItem);
        }

        public override void Finish()
        {
            // Nodes with this legend code are re-rendered before the addition is announced, and
            // base.Finish runs last.
            IoC.Scene.Nodes(LegendCodeValue).Map(l => l.Render());
            IoC.Scene.RaiseVisualObjectAdded(_ribItem);
            base.Finish();
        }

        #endregion //Methods

    }
}
