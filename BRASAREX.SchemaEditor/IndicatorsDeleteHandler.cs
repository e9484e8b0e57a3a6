/*
 * Removes the indicator placement from a visual object as one undoable step. IsApplicable chooses
 * the target object and stores it. Delete saves the indicator position, the reference-mark
 * position and, for ribs, the segment index, and then clears them. Restore writes the saved values
 * back. All three calls use the state stored on one instance, so they must run in that order;
 * CreateNew returns a fresh instance with nothing stored.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class IndicatorsDeleteHandler : IVisualObjectDeleteHandler
  {
    /// <summary>
    /// Target chosen by IsApplicable; it may be an inner node of the rib passed in rather than that
    /// rib itself.
    /// </summary>
    public IVisualObjectWithIndicators ObjectWithIndicators
    {
      get; private set;
    }

    private double? _initialX;
    private double? _initialY;
    private double? _initialRefMarkX;
    private double? _initialRefMarkY;
    /// <summary>
    /// Filled only when the target is a rib.
    /// </summary>
    private int _initialSegmentIndex;

    public double Priority => 10;
    public bool IsForInnerSelection => true;

    public bool IsApplicable( IVisualObject visualObject )
    {
      // Only objects of the class VisualObjectWithIndicators pass this cast, and they must also
      // have indicators.
      ObjectWithIndicators = visualObject as VisualObjectWithIndicators;
      if ( ObjectWithIndicators == null || !ObjectWithIndicators.HasIndicators() )
        return false;
      // When the object's own indicators are not selected, a rib falls back to its first inner
      // node whose indicators are selected. For example, a rib with inner nodes A and B, where
      // only B's indicators are selected, makes B the target.
      if ( !ObjectWithIndicators.IndicatorsAreSelected )
      {
        var rib = ObjectWithIndicators as IRib;
        if ( rib != null ) 
        {
          var nodes = rib.InnerNodes.ToList();
          for ( int i = 0; i < nodes.Count; i++ )
          {
            var node = nodes[i];
            if ( node.IndicatorsAreSelected )
            {
              ObjectWithIndicators = node;
              return true;
            }
          }
        }
        return false;
      }
      return true;
    }

    public bool Delete( IVisualObject visualObject )
    {
      // Depends on IsApplicable having set the target; the visualObject argument is not used.
      if ( ObjectWithIndicators == null )
        return false;
      // Values are captured before they are reset, since Restore needs them to rebuild the
      // placement.
      _initialX = ObjectWithIndicators.IndicatorsX();
      _initialY = ObjectWithIndicators.IndicatorsY();
      _initialRefMarkX = ObjectWithIndicators.IndicatorsRefMarkX();
      _initialRefMarkY = ObjectWithIndicators.IndicatorsRefMarkY();
      if ( ObjectWithIndicators is IRib )
      {
        var rib = (IRib) ObjectWithIndicators;
        _initialSegmentIndex = rib.IndicatorsSegmentIndex();
        rib.SetIndicatorsSegmentIndex( -1 );
      }
      ObjectWithIndicators.SetIndicatorsX( null );
      ObjectWithIndicators.SetIndicatorsY( null );
      ObjectWithIndicators.SetIndicatorsRefMarkX( null );
      ObjectWithIndicators.SetIndicatorsRefMarkY( null );
      ObjectWithIndicators.IndicatorsAreSelected = false;
      return true;
    }

    public void Restore()
    {
      // Only positions and the segment index come back; the indicators are not selected again.
      if ( ObjectWithIndicators == null )
        return;
      ObjectWithIndicators.SetIndicatorsX( _initialX );
      ObjectWithIndicators.SetIndicatorsY( _initialY );
      ObjectWithIndicators.SetIndicatorsRefMarkX( _initialRefMarkX );
      ObjectWithIndicators.SetIndicatorsRefMarkY( _initialRefMarkY );
      if ( ObjectWithIndicators is IRib )
        ( (IRib) ObjectWithIndicators ).SetIndicatorsSegmentIndex( _initialSegmentIndex );
    }

    public IVisualObjectDeleteHandler CreateNew()
    {
      return new IndicatorsDeleteHandler();
    }
  }
}
