/*
 * Quantity indicator for rib items, with display and applicability tests. The default Value
 * returns null, so ValueStr gives an empty string unless a subclass overrides Value.
 */
namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibItemQuantityIndicator : ObjectQuantityIndicatorBase<IRibItem>, IRibItemIndicator
    {
        public abstract bool IsDisplayed(IRibItem ribItem);
        
        public abstract bool IsApplicable(IRibItem ribItem);
        
        public override object Value(IRibItem ribItem)
        {
            return null;
        }
    }
}
