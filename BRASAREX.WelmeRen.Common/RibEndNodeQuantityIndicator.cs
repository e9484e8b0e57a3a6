/*
 * Quantity indicator for rib end nodes. The default Value returns null, so ValueStr gives an empty
 * string unless a subclass overrides Value.
 */
namespace BRASAREX.WelmeRen.Common
{
    public abstract class RibEndNodeQuantityIndicator : ObjectQuantityIndicatorBase<IRibEndNode>, IRibEndNodeIndicator
    {
        public abstract bool IsDisplayed(IRibEndNode ribEndNode);
        
        public override object Value(IRibEndNode ribEndNode)
        {
            return null;
        }
    }
}
