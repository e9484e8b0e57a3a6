/*
 * Quantity indicator for inner rib nodes. The default Value returns null, so ValueStr gives an
 * empty string unless a subclass overrides Value.
 */
namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibInnerNodeQuantityIndicator : ObjectQuantityIndicatorBase<IRibInnerNode>, IRibInnerNodeIndicator
    {
        public abstract bool IsDisplayed(IRibInnerNode ribInnerNode);
        
        public override object Value(IRibInnerNode ribInnerNode)
        {
            return null;
        }
    }
}
