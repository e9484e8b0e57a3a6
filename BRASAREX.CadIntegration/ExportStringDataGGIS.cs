/*
 * Holds which GGIS export fields are selected, as seven boolean flags, plus a layout-order object
 * that tracks their column positions. Each setter goes through the inherited SetProperty. Changes
 * are reported through the overridden OnPropertyChanged, which asks LayoutOrder to recompute its
 * indices from this instance before forwarding to the base. The constructor creates the layout
 * first and then switches on all seven flags.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  /// <summary>
  /// GGIS field selection. Changing any property rebuilds LayoutOrder.
  /// </summary>
  public sealed class ExportStringDataGGIS : ExportStringDataBase
  {
    private bool _hasGUID;
    public bool HasGUID
    {
      get { return _hasGUID; }
      set { SetProperty(ref _hasGUID, value, nameof(HasGUID)); }
    }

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
    private bool _hasRibItemType;
    public bool HasRibItemType
    {
      get { return _hasRibItemType; }
      set { SetProperty(ref _hasRibItemType, value, nameof(HasRibItemType)); }
    }

    private bool _hasRibItemDescription;
    public bool HasRibItemDescription
    {
      get { return _hasRibItemDescription; }
      set { SetProperty(ref _hasRibItemDescription, value, nameof(HasRibItemDescription)); }
    }

    private bool _hasAzimuth;
    public bool HasAzimuth
    {
      get { return _hasAzimuth; }
      set { SetProperty(ref _hasAzimuth, value, nameof(HasAzimuth)); }
    }

    /// <summary>
    /// Assigning null is allowed. The null-conditional call in OnPropertyChanged then skips
    /// recalculation until a layout is set again.
    /// </summary>
    private ExportCsvGGISLayoutOrder _layoutOrder;
    public ExportCsvGGISLayoutOrder LayoutOrder
    {
      get { return _layoutOrder; }
      set { SetProperty(ref _layoutOrder, value, nameof(LayoutOrder)); }
    }

    /// <summary>
    /// Ignores propertyName, so a change to LayoutOrder itself also triggers a recalculation
    /// against the new instance.
    /// </summary>
    public override void OnPropertyChanged(string propertyName)
    {
      // Runs before the base call, so handlers notified by the base see the already updated
      // positions.
      LayoutOrder?.RecalculateOrderIndex(this);
      base.OnPropertyChanged(propertyName);
    }

    public ExportStringDataGGIS()
    {
      // Created before the default flags so that each flag assignment updates the layout through
      // OnPropertyChanged.
      LayoutOrder = new ExportCsvGGISLayoutOrder();
      // All seven flags default to true, so a new instance selects every GGIS field.
      HasGUID = true;
      HasXCoordinate = true;
      HasYCoordinate = true;
      HasZCoordinate = true;
      HasRibItemDescription = true;
      HasAzimuth = true;
      HasRibItemType = true;
    }
  }
}
