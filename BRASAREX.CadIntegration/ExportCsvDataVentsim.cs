/*
 * Holds the on/off choices for the rib-id and coordinate columns of a Ventsim CSV export and keeps
 * an ExportCsvVentsimLayoutOrder in step with them. Every change notification that reaches
 * OnPropertyChanged first asks the layout to renumber its columns from the current flags and only
 * then passes the notification on. Column positions therefore follow the flags without a separate
 * call from the caller.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  public sealed class ExportCsvDataVentsim : ExportStringDataBase
  {
    private bool _hasRibId;
    public bool HasRibId
    {
      get { return _hasRibId; }
      set { SetProperty(ref _hasRibId, value, nameof(HasRibId)); }
    }

    private bool _hasStartXCoordinate;
    public bool HasStartXCoordinate
    {
      get { return _hasStartXCoordinate; }
      set { SetProperty(ref _hasStartXCoordinate, value, nameof(HasStartXCoordinate)); }
    }

    private bool _hasStartYCoordinate;
    public bool HasStartYCoordinate
    {
      get { return _hasStartYCoordinate; }
      set { SetProperty(ref _hasStartYCoordinate, value, nameof(HasStartYCoordinate)); }
    }

    private bool _hasStartZCoordinate;
    public bool HasStartZCoordinate
    {
      get { return _hasStartZCoordinate; }
      set { SetProperty(ref _hasStartZCoordinate, value, nameof(HasStartZCoordinate)); }
    }

    private bool _hasStartX2Coordinate;
    public bool HasStartX2Coordinate
    {
      get { return _hasStartX2Coordinate; }
      set { SetProperty(ref _hasStartX2Coordinate, value, nameof(HasStartX2Coordinate)); }
    }

    private bool _hasStartY2Coordinate;
    public bool HasStartY2Coordinate
    {
      get { return _hasStartY2Coordinate; }
      set { SetProperty(ref _hasStartY2Coordinate, value, nameof(HasStartY2Coordinate)); }
    }

    private bool _hasStartZ2Coordinate;
    public bool HasStartZ2Coordinate
    {
      get { return _hasStartZ2Coordinate; }
      set { SetProperty(ref _hasStartZ2Coordinate, value, nameof(HasStartZ2Coordinate)); }
    }
    private ExportCsvVentsimLayoutOrder _layoutOrder;
    public ExportCsvVentsimLayoutOrder LayoutOrder
    {
      get { return _layoutOrder; }
      set { SetProperty(ref _layoutOrder, value, nameof(LayoutOrder)); }
    }

    public override void OnPropertyChanged(string propertyName)
    {
      // The null check skips renumbering while LayoutOrder is unset. Renumbering runs before the
      // base notification, so listeners already see indices that match the new flag value.
      LayoutOrder?.RecalculateOrderIndex(this);
      base.OnPropertyChanged(propertyName);
    }

    public ExportCsvDataVentsim()
    {
      // Assigned before the flags so that notifications raised by the following assignments find a
      // layout to renumber. All seven flags start on, so if nothing else is enabled the layout
      // numbers them 1 to 7.
      LayoutOrder = new ExportCsvVentsimLayoutOrder();
      HasRibId = true;
      HasStartXCoordinate = true;
      HasStartYCoordinate = true;
      HasStartZCoordinate = true;
      HasStartX2Coordinate = true;
      HasStartY2Coordinate = true;
      HasStartZ2Coordinate = true;
    }
  }
}
