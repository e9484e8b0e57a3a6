/*
 * Moves an item placed on a rib one step toward the rib's end, saving its segment and offset first
 * so that undo can put it back exactly.
 */
namespace BRASAREX.SchemaEditor
{
    using BRASAREX.WelmeRen.Common;

    internal class MoveRibItemForwardCommand : SceneCommandBase
    {
        private readonly IRibItem _ribItem;

        private IRibSegment _initialSegment;
        private double _initialSegmentOffset;

        public MoveRibItemForwardCommand(IRibItem ribItem)
        {
            if (ribItem is null)
            {
                throw new System.ArgumentNullException("ribItem");
            }

            _ribItem = ribItem;
        }

        public override string DisplayName =>
            IoC.LanguageIsEnglish ? "Moving equipment forward" : "Перемещение вперед по выработке";

        protected override bool ExecuteInternal()
        {
            // An item that is not on a segment cannot move, so false is returned before anything
            // is saved.
            if (_ribItem.RibSegment is null)
            {
                return false;
            }

            _initialSegmentOffset = _ribItem.RibSegmentOffset;
            _initialSegment = _ribItem.RibSegment;

            // The step is a tenth of the segment's ScreenLength; e.g. offset 5 on a segment whose
            // screen length is 40 gives 5 + 4 = 9.
            double ribSegmentOffset = _ribItem.RibSegmentOffset + _ribItem.RibSegment.ScreenLength() / 10d;

            IRibSegment newSegment = _initialSegment;

            // Overshooting the segment's Length: if a later segment exists, the item moves to its
            // start at offset 0 and the excess is not carried over. On the last segment it stops
            // at Length, e.g. 9 on Length 8 becomes 8. If it was already at 8, false is returned.
            if (ribSegmentOffset > _initialSegment.Length)
            {
                if (!_initialSegment.IsLast)
                {
                    newSegment = _initialSegment.NextSegment();
                    ribSegmentOffset = 0d;
                }
                else
                {
                    if (_initialSegmentOffset < _initialSegment.Length)
                    {
                        ribSegmentOffset = _initialSegment.Length;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            _ribItem.RibSegment = newSegment;
            _ribItem.RibSegmentOffset = ribSegmentOffset;
            _ribItem.Render(false);

            return true;
        }

        protected override void UndoInternal()
        {
            // An item that has since left every segment is left alone.
            if (_ribItem.RibSegment is null)
            {
                return;
            }

            _ribItem.RibSegment = _initialSegment;
            _ribItem.RibSegmentOffset = _initialSegmentOffset;
            _ribItem.Render(false);
        }
    }
}
