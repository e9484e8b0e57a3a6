/*
 * Moves a piece of equipment backward along its rib by a tenth of its current segment's screen
 * length. When the offset would become negative, the item moves to the end of the previous
 * segment, or to offset zero on the first segment. The starting segment and offset are saved so
 * undo can put the item back.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Перемещение оборудования назад по выработке  
    /// </summary>
    class MoveRibItemBackwardCommand : SceneCommandBase
    {
        public MoveRibItemBackwardCommand(IRibItem ribItem)
        {
            if (ribItem == null)
                throw new ArgumentNullException("ribItem");
            _ribItem = ribItem;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Moving equipment backward" : "Перемещение назад по выработке"; }
        }

        protected override bool ExecuteInternal()
        {
            // Equipment not attached to any segment cannot move.
            if (_ribItem.RibSegment == null)
                return false;

            _initialSegmentOffset = _ribItem.RibSegmentOffset;
            _initialSegment = _ribItem.RibSegment;
            // For example, offset 30 on a segment whose screen length is 200 gives 30 - 20 = 10.
            double newOffset = _ribItem.RibSegmentOffset - _ribItem.RibSegment.ScreenLength()/10;
            IRibSegment targetSegment = _initialSegment;

            // With offset 5 on the same segment the result is -15; the remainder is not carried
            // over, and the item lands at the previous segment's end, at that segment's Length.
            if (newOffset < 0)
            {
                if (!_initialSegment.IsFirst)
                {
                    targetSegment = _initialSegment.PreviousSegment();
                    newOffset = targetSegment.Length;
                }
                else
                {
                    // On the first segment, an item not yet at 0 is clamped to 0; an item already
                    // at 0 cannot go back, and execution reports failure.
                    if (_initialSegmentOffset > 0)
                        newOffset = 0;
                    else
                        return false;
                }
            }
            _ribItem.RibSegment = targetSegment;
            _ribItem.RibSegmentOffset = newOffset;
            _ribItem.Render();
            return true;
        }

        protected override void UndoInternal()
        {
            // Undo is skipped when the item is no longer on any segment.
            if (_ribItem.RibSegment == null)
                return;
            _ribItem.RibSegment = _initialSegment;
            _ribItem.RibSegmentOffset = _initialSegmentOffset;
            _ribItem.Render();
        }
        //-
        readonly IRibItem _ribItem;
        IRibSegment _initialSegment;
        double _initialSegmentOffset;
    }
}
