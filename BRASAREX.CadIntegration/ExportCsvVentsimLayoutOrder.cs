/*
 * Computes 1-based CSV column positions for a Ventsim export from the flags of an
 * ExportCsvDataVentsim, which calls RecalculateOrderIndex from its OnPropertyChanged override.
 * Besides its own fifteen single-column positions, it fills the jumper and traction-source groups
 * declared in ExportCsvLayoutOrderBase. Enabled columns receive consecutive numbers in the fixed
 * order of the if blocks, which is also the order the columns take in the output.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  public sealed class ExportCsvVentsimLayoutOrder : ExportCsvLayoutOrderBase
  {
    private int _ribIdIndex;
    public int RibIdIndex
    {
      get { return _ribIdIndex; }
      set { SetProperty(ref _ribIdIndex, value, nameof(RibIdIndex)); }
    }

    private int _startXCoordinateIndex;
    public int StartXCoordinateIndex
    {
      get { return _startXCoordinateIndex; }
      set { SetProperty(ref _startXCoordinateIndex, value, nameof(StartXCoordinateIndex)); }
    }

    private int _startYCoordinateIndex;
    public int StartYCoordinateIndex
    {
      get { return _startYCoordinateIndex; }
      set { SetProperty(ref _startYCoordinateIndex, value, nameof(StartYCoordinateIndex)); }
    }

    private int _startZCoordinateIndex;
    public int StartZCoordinateIndex
    {
      get { return _startZCoordinateIndex; }
      set { SetProperty(ref _startZCoordinateIndex, value, nameof(StartZCoordinateIndex)); }
    }

    private int _startX2CoordinateIndex;
    public int StartX2CoordinateIndex
    {
      get { return _startX2CoordinateIndex; }
      set { SetProperty(ref _startX2CoordinateIndex, value, nameof(StartX2CoordinateIndex)); }
    }

    private int _startY2CoordinateIndex;
    public int StartY2CoordinateIndex
    {
      get { return _startY2CoordinateIndex; }
      set { SetProperty(ref _startY2CoordinateIndex, value, nameof(StartY2CoordinateIndex)); }
    }

    private int _startZ2CoordinateIndex;
    public int StartZ2CoordinateIndex
    {
      get { return _startZ2CoordinateIndex; }
      set { SetProperty(ref _startZ2CoordinateIndex, value, nameof(StartZ2CoordinateIndex)); }
    }

    private int _nameIndex;
    public int NameIndex
    {
      get { return _nameIndex; }
      set { SetProperty(ref _nameIndex, value, nameof(NameIndex)); }
    }

    private int _lengthIndex;
    public int LengthIndex
    {
      get { return _lengthIndex; }
      set { SetProperty(ref _lengthIndex, value, nameof(LengthIndex)); }
    }

    private int _typeIndex;
    public int TypeIndex
    {
      get { return _typeIndex; }
      set { SetProperty(ref _typeIndex, value, nameof(TypeIndex)); }
    }

    private int _crossAreaIndex;
    public int CrossAreaIndex
    {
      get { return _crossAreaIndex; }
      set { SetProperty(ref _crossAreaIndex, value, nameof(CrossAreaIndex)); }
    }

    private int _perimeterIndex;
    public int PerimeterIndex
    {
      get { return _perimeterIndex; }
      set { SetProperty(ref _perimeterIndex, value, nameof(PerimeterIndex)); }
    }

    private int _qIndex;
    public int QIndex
    {
      get { return _qIndex; }
      set { SetProperty(ref _qIndex, value, nameof(QIndex)); }
    }

    private int _resistanceIndex;

    public int ResistanceIndex
    {
      get { return _resistanceIndex; }
      set { SetProperty(ref _resistanceIndex, value, nameof(ResistanceIndex)); }
    }

    private int _layerIndex;
    public int LayerIndex
    {
      get { return _layerIndex; }
      set { SetProperty(ref _layerIndex, value, nameof(LayerIndex)); }
    }

    /// <summary>
    /// For example, the ExportCsvDataVentsim constructor enables the rib id and all six
    /// coordinates. If nothing else is on, RibIdIndex is 1, the Start X, Y and Z columns are 2 to
    /// 4, and the X2, Y2 and Z2 columns are 5 to 7; turning HasRibName on as well makes NameIndex
    /// 8. A column switched off is skipped without resetting its index, so its old number stays and
    /// may equal a live column's number.
    /// </summary>
    public void RecalculateOrderIndex(ExportCsvDataVentsim data)
    {
      int index = 0;

      // Counting starts from the rib id, so hiding it shifts every later column down by one.
      if (data.HasRibId)
      {
        index++;
        RibIdIndex = index;
      }
      if (data.HasStartXCoordinate)
      {
        index++;
        StartXCoordinateIndex = index;
      }
      if (data.HasStartYCoordinate)
      {
        index++;
        StartYCoordinateIndex = index;
      }
      if (data.HasStartZCoordinate)
      {
        index++;
        StartZCoordinateIndex = index;
      }
      if (data.HasStartX2Coordinate)
      {
        index++;
        StartX2CoordinateIndex = index;
      }
      if (data.HasStartY2Coordinate)
      {
        index++;
        StartY2CoordinateIndex = index;
      }
      if (data.HasStartZ2Coordinate)
      {
        index++;
        StartZ2CoordinateIndex = index;
      }
      // HasRibName through HasRibLayer and the two Consider flags are not declared on
      // ExportCsvDataVentsim; they come from its base types.
      if (data.HasRibName)
      {
        index++;
        NameIndex = index;
      }
      if (data.HasRibLength)
      {
        index++;
        LengthIndex = index;
      }
      if (data.HasRibType)
      {
        index++;
        TypeIndex = index;
      }
      if (data.HasRibCrossArea)
      {
        index++;
        CrossAreaIndex = index;
      }
      if (data.HasRibPerimeter)
      {
        index++;
        PerimeterIndex = index;
      }
      if (data.HasRibQ)
      {
        index++;
        QIndex = index;
      }
      if (data.HasRibResistance)
      {
        index++;
        ResistanceIndex = index;
      }
      if (data.HasRibLayer)
      {
        index++;
        LayerIndex = index;
      }
      // With every flag on, the fifteen single columns take 1 to 15, so the jumper, offset, type
      // and resistance columns become 16 to 19.
      if (data.ConsiderJumpers)
      {
        index++;
        ConsiderJumpersIndex = index;
        index++;
        ConsiderJumpersOffsetIndex = index;
        index++;
        ConsiderJumpersTypeIndex = index;
        index++;
        ConsiderJumpersResistanceIndex = index;
      }
      // This is the last group. With every flag on, the traction-source, offset, type and pressure
      // columns take 20 to 23, the highest index this method can produce.
      if (data.ConsiderTractionSource)
      {
        index++;
        ConsiderTractionSourceIndex = index;
        index++;
        ConsiderTractionSourceOffsetIndex = index;
        index++;
        ConsiderTractionSourceTypeIndex = index;
        index++;
        ConsiderTractionSourcePressureIndex = index;
      }
    }
  }
}
