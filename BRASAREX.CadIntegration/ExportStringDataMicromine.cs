/*
 * Holds the coordinate and join column choices for a Micromine CSV export and keeps an
 * ExportCsvMicromineLayoutOrder renumbered. Each notification that reaches OnPropertyChanged
 * recalculates the layout's column positions before the base notification runs.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  public sealed class ExportStringDataMicromine : ExportStringDataBase
  {
    private bool _hasXCoordinate;
    public bool HasXCoordinate
    {
      get { return _hasXCoordinate; }
      set { SetProperty(ref _hasXCoordinate, value, nameof(HasXCoordinate)); }
    }

    private bool _hasYCoordinate;
    public bool HasYCoordinate
    {
      get { return _hasYCoordinate; }
      set { SetProperty(ref _hasYCoordinate, value, nameof(HasYCoordinate)); }
    }

    private bool _hasZCoordinate;
    public bool HasZCoordinate
    {
      get { return _hasZCoordinate; }
      set { SetProperty(ref _hasZCoordinate, value, nameof(HasZCoordinate)); }
    }

    private bool _hasJoin;
    public bool HasJoin
    {
      get { return _hasJoin; }
      set { SetProperty(ref _hasJoin, value, nameof(HasJoin)); }
    }

    private ExportCsvMicromineLayoutOrder _layoutOrder;
    public ExportCsvMicromineLayoutOrder LayoutOrder
    {
      get { return _layoutOrder; }
      set { SetProperty(ref _layoutOrder, value, nameof(LayoutOrder)); }
    }

    public override void OnPropertyChanged(string propertyName)
    {
      LayoutOrder?.RecalculateOrderIndex(this);
      base.OnPropertyChanged(propertyName);
    }

    public ExportStringDataMicromine()
    {
      // Created before the flags are set so that their notifications can renumber it. The order of
      // the four assignments below does not affect the result, since renumbering always walks X,
      // Y, Z and then Join.
      LayoutOrder = new ExportCsvMicromineLayoutOrder();
      HasJoin = true;
      HasXCoordinate = true;
      HasYCoordinate = true;
      HasZCoordinate = true;
    }
  }
}
