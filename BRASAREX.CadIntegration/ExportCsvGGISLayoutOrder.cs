/*
 * Computes 1-based CSV column positions for a GGIS export from the flags of an
 * ExportStringDataGGIS. RecalculateOrderIndex walks the columns in one fixed order and gives each
 * enabled column the next number, so the enabled columns get consecutive positions starting at 1.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  public sealed class ExportCsvGGISLayoutOrder : ExportCsvLayoutOrderBase
  {
    private int _guidIndex;
    public int GUIDIndex
    {
      get { return _guidIndex; }
      set { SetProperty(ref _guidIndex, value, nameof(GUIDIndex)); }
    }

    private int _typeIndex;
    public int TypeIndex
    {
      get { return _typeIndex; }
      set { SetProperty(ref _typeIndex, value, nameof(TypeIndex)); }
    }

    private int _xCoordinateIndex;
    public int XCoordinateIndex
    {
      get { return _xCoordinateIndex; }
      set { SetProperty(ref _xCoordinateIndex, value, nameof(XCoordinateIndex)); }
    }

    private int _yCoordinateIndex;
    public int YCoordinateIndex
    {
      get { return _yCoordinateIndex; }
      set { SetProperty(ref _yCoordinateIndex, value, nameof(YCoordinateIndex)); }
    }

    private int _zCoordinateIndex;
    public int ZCoordinateIndex
    {
      get { return _zCoordinateIndex; }
      set { SetProperty(ref _zCoordinateIndex, value, nameof(ZCoordinateIndex)); }
    }

    private int _azimuthIndex;
    public int AzimuthIndex
    {
      get { return _azimuthIndex; }
      set { SetProperty(ref _azimuthIndex, value, nameof(AzimuthIndex)); }
    }

    private int _layerIndex;
    public int LayerIndex
    {
      get { return _layerIndex; }
      set { SetProperty(ref _layerIndex, value, nameof(LayerIndex)); }
    }

    private int _descriptionIndex;
    public int DescriptionIndex
    {
      get { return _descriptionIndex; }
      set { SetProperty(ref _descriptionIndex, value, nameof(DescriptionIndex)); }
    }

    private int _crossAreaIndex;
    public int CrossAreaIndex
    {
      get { return _crossAreaIndex; }
      set { SetProperty(ref _crossAreaIndex, value, nameof(CrossAreaIndex)); }
    }

    private int _qIndex;
    public int QIndex
    {
      get { return _qIndex; }
      set { SetProperty(ref _qIndex, value, nameof(QIndex)); }
    }

    /// <summary>
    /// Pre-increment makes the first enabled column 1, not 0. For example, with HasGUID off and
    /// HasRibItemType and HasXCoordinate on, TypeIndex becomes 1 and XCoordinateIndex becomes 2. A
    /// disabled column's index is not written, so it keeps whatever value it had before; check the
    /// matching flag rather than trusting the index. The order of the if blocks is the output
    /// order, so moving one shifts every later position. This method does not assign the jumper and
    /// traction-source indices of the base class.
    /// </summary>
    public void RecalculateOrderIndex(ExportStringDataGGIS data)
    {
      int index = 0;

      if (data.HasGUID)
      {
        GUIDIndex = ++index;
      }
      if (data.HasRibItemType)
      {
        TypeIndex = ++index;
      }
      if (data.HasXCoordinate)
      {
        XCoordinateIndex = ++index;
      }
      if (data.HasYCoordinate)
      {
        YCoordinateIndex = ++index;
      }
      if (data.HasZCoordinate)
      {
        ZCoordinateIndex = ++index;
      }
      if (data.HasAzimuth)
      {
        AzimuthIndex = ++index;
      }
      if (data.HasRibLayer)
      {
        LayerIndex = ++index;
      }
      if (data.HasRibItemDescription)
      {
        DescriptionIndex = ++index;
      }
      if (data.HasRibCrossArea)
      {
        CrossAreaIndex = ++index;
      }
      if (data.HasRibQ)
      {
        QIndex = ++index;
      }
    }
  }
}
