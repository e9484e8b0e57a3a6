/*
 * Quantity indicator for ribs. The default Value returns null, so ValueStr gives an empty string
 * unless overridden; separators are shown unless a subclass turns them off.
 */
namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibQuantityIndicator : ObjectQuantityIndicatorBase<IRib>, IRibIndicator
    {
        public abstract bool IsDisplayed(IRib rib);
        
        public override object Value(IRib rib)
        {
            return null;
        }
        
        public virtual bool IsSeparatorVisible()
        {
            return true;
        }
    }
}
