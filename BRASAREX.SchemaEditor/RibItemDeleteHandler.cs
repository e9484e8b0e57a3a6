/*
 * Deletes a piece of equipment mounted on a rib by removing it from its segment and re-rendering
 * the rib. Restore adds it back to the segment it still references.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Удаление оборудования, установленного на выработке  
    /// </summary>
    class RibItemDeleteHandler : IVisualObjectDeleteHandler
    {
        public double Priority { get { return 1.0; } }
        public bool IsForInnerSelection { get { return false; } }
        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRibItem;
        }
        public bool Delete(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            _ribItem = visualObject as IRibItem;
            if (_ribItem == null)
                return false;

            // Equipment not on a segment is left alone, and deletion reports failure.
            if (_ribItem.RibSegment != null)
            {
                _ribItem.RibSegment.RemoveItem(_ribItem, true);
                _ribItem.Rib.Render();
                return true;
            }
            return false;
        }
        public void Restore()
        {
            if (_ribItem == null)
                return;
            // Restore depends on the item still referring to its segment after removal; if it does
            // not, nothing is added back.
            if (_ribItem.RibSegment != null)
            {
                _ribItem.RibSegment.AddItem(_ribItem, true);
                _ribItem.Rib.Render();
            }
        }
        public IVisualObjectDeleteHandler CreateNew()
        {
            return new RibItemDeleteHandler();
        }
        //-
        IRibItem _ribItem;
    }
}
