/*
 * Deletes a rib item's reference line by clearing its floating location; Restore writes that
 * location back and recalculates the item. IsApplicable stores the item when its reference line is
 * selected, and Delete and Restore act on that stored item.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
  internal class RibItemRefLineDeleteHandler : IVisualObjectDeleteHandler
  {
    public IRibItem RibItem
    {
      get; private set;
    }

    private System.Windows.Point? _initialFloatingLocation;

    public double Priority => 5;
    public bool IsForInnerSelection => true;

    public bool IsApplicable( IVisualObject visualObject )
    {
      RibItem = visualObject as IRibItem;
      if ( RibItem == null )
        return false;
      // Applies only while the reference line is selected; the stored item stays set even when
      // false is returned.
      if ( RibItem.RefLineIsSelected )
        return true;
      return false;
    }

    public bool Delete( IVisualObject visualObject )
    {
      if ( RibItem == null )
        return false;
      _initialFloatingLocation = RibItem.FloatingLocation;
      RibItem.FloatingLocation = null;
      RibItem.RefLineIsSelected = false;
      return true;
    }

    public void Restore()
    {
      if ( RibItem == null )
        return;
      RibItem.FloatingLocation = _initialFloatingLocation;
      // Recalculated after the floating location is written back, so the item's position follows
      // the restored value.
      RibItem.RecalculateLocation();
    }

    public IVisualObjectDeleteHandler CreateNew()
    {
      return new RibItemRefLineDeleteHandler();
    }
  }
}
