/*
 * Removes only the reference mark of an object's indicators, leaving the indicators themselves, as
 * an undoable step. IsApplicable picks and stores the target, Delete saves and clears the mark's
 * coordinates, and Restore puts them back. The calls share the stored target on one instance, so
 * they must run in that order. CreateNew returns an empty instance.
 */
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class IndicatorsRefMarkDeleteHandler : IVisualObjectDeleteHandler
  {
    public IVisualObjectWithIndicators ObjectWithIndicators
    {
      get; private set;
    }

    private double? _initialIndicatorsRefMarkX;
    private double? _initialIndicatorsRefMarkY;

    public double Priority => 10;
    public bool IsForInnerSelection => true;

    public bool IsApplicable( IVisualObject visualObject )
    {
      // Only the concrete VisualObjectWithIndicators class passes, and it must have indicators.
      ObjectWithIndicators = visualObject as VisualObjectWithIndicators;
      if ( ObjectWithIndicators == null || !ObjectWithIndicators.HasIndicators() )
        return false;
      if ( ObjectWithIndicators.IndicatorsRefMarkIsSelected )
        return true;
      // When the object's own mark is not selected, a rib falls back to its first inner node whose
      // indicator mark is selected; any other object yields false.
      var rib = ObjectWithIndicators as IRib;
      if ( rib != null )
      {
        var nodes = rib.InnerNodes.ToList();
        for ( int i = 0; i < nodes.Count; i++ )
        {
          var node = nodes[i];
          if ( node.IndicatorsRefMarkIsSelected )
          {
            ObjectWithIndicators = node;
            return true;
          }
        }
      }
      return false;
    }

    public bool Delete( IVisualObject visualObject )
    {
      if ( ObjectWithIndicators == null )
        return false;
      _initialIndicatorsRefMarkX = ObjectWithIndicators.IndicatorsRefMarkX();
      _initialIndicatorsRefMarkY = ObjectWithIndicators.IndicatorsRefMarkY();
      ObjectWithIndicators.SetIndicatorsRefMarkX( null );
      ObjectWithIndicators.SetIndicatorsRefMarkY( null );
      // Restore writes the coordinates back but leaves this selection flag false.
      ObjectWithIndicators.IndicatorsRefMarkIsSelected = false;
      return true;
    }

    public void Restore()
    {
      if ( ObjectWithIndicators == null )
        return;
      ObjectWithIndicators.SetIndicatorsRefMarkX( _initialIndicatorsRefMarkX );
      ObjectWithIndicators.SetIndicatorsRefMarkY( _initialIndicatorsRefMarkY );
    }

    public IVisualObjectDeleteHandler CreateNew()
    {
      return new IndicatorsRefMarkDeleteHandler();
    }
  }
}
