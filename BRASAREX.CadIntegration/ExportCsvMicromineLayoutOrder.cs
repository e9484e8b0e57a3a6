/*
 * Computes 1-based CSV column positions for a Micromine export from the flags of an
 * ExportStringDataMicromine. RecalculateOrderIndex visits the single columns in a fixed order,
 * then the four-column jumper group, then the four-column traction-source group, giving each
 * enabled column the next number. ExportStringDataMicromine calls it from its OnPropertyChanged
 * override, so these values track the flags.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  public sealed class ExportCsvMicromineLayoutOrder : ExportCsvLayoutOrderBase
  {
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

    private int _joinIndex;
    public int JoinIndex
    {
      get { return _joinIndex; }
      set { SetProperty(ref _joinIndex, value, nameof(JoinIndex)); }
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
    /// The running counter starts at 0 and is incremented before each assignment, so the first
    /// enabled column is 1 and no number is skipped or repeated within one pass. Disabled columns
    /// are not written and keep their earlier index. For example, the ExportStringDataMicromine
    /// defaults turn on X, Y, Z and Join; if nothing else is enabled, these become 1, 2, 3 and 4.
    /// </summary>
    public void RecalculateOrderIndex(ExportStringDataMicromine data)
    {
      int index = 0;

      // The order of the if blocks is the column order of the output, so moving one renumbers
      // every column after it.
      if (data.HasXCoordinate)
      {
        index++;
        XCoordinateIndex = index;
      }
      if (data.HasYCoordinate)
      {
        index++;
        YCoordinateIndex = index;
      }
      if (data.HasZCoordinate)
      {
        index++;
        ZCoordinateIndex = index;
      }
      if (data.HasJoin)
      {
        index++;
        JoinIndex = index;
      }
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
      // One flag enables four columns at once. Continuing the example, turning ConsiderJumpers on
      // puts the jumper, offset, type and resistance columns at 5 through 8.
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
      // This group comes last, so its four columns take the numbers after everything else.
      // Continuing the jumper example, they would be 9 through 12, with pressure after type.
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
