/*
 * Base for the per-format layout objects. It holds the 1-based CSV column positions of the jumper
 * and traction-source column groups, with change notification inherited from NotifyObject. The
 * numbers are written by the derived types' RecalculateOrderIndex methods; this type computes
 * nothing itself.
 */
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
  public abstract class ExportCsvLayoutOrderBase : NotifyObject
  {
    /// <summary>
    /// The Micromine and Ventsim layouts assign this position and the offset, type and resistance
    /// positions as four consecutive numbers, in that order, whenever ConsiderJumpers is on.
    /// </summary>
    private int _considerJumpersIndex;
    public int ConsiderJumpersIndex
    {
      get { return _considerJumpersIndex; }
      set { SetProperty(ref _considerJumpersIndex, value, nameof(ConsiderJumpersIndex)); }
    }

    private int _considerJumpersOffsetIndex;
    public int ConsiderJumpersOffsetIndex
    {
      get { return _considerJumpersOffsetIndex; }
      set { SetProperty(ref _considerJumpersOffsetIndex, value, nameof(ConsiderJumpersOffsetIndex)); }
    }
    private int _considerJumpersRibIdIndex;
    public int ConsiderJumpersRibIdIndex
    {
      get { return _considerJumpersRibIdIndex; }
      set { SetProperty(ref _considerJumpersRibIdIndex, value, nameof(ConsiderJumpersRibIdIndex)); }
    }

    private int _considerTractionSourcesRibIdIndex;
    public int ConsiderTractionSourcesRibIdIndex
    {
      get { return _considerTractionSourcesRibIdIndex; }
      set { SetProperty(ref _considerTractionSourcesRibIdIndex, value, nameof(ConsiderTractionSourcesRibIdIndex)); }
    }

    private int _considerJumpersTypeIndex;
    public int ConsiderJumpersTypeIndex
    {
      get { return _considerJumpersTypeIndex; }
      set { SetProperty(ref _considerJumpersTypeIndex, value, nameof(ConsiderJumpersTypeIndex)); }
    }
    private int _considerJumpersResistanceIndex;
    public int ConsiderJumpersResistanceIndex
    {
      get { return _considerJumpersResistanceIndex; }
      set { SetProperty(ref _considerJumpersResistanceIndex, value, nameof(ConsiderJumpersResistanceIndex)); }
    }

    /// <summary>
    /// The Micromine and Ventsim layouts assign this position when ConsiderTractionSource is on,
    /// followed by offset, then type, then pressure. The output order is that assignment order, not
    /// the order the properties are declared here, where pressure comes before type.
    /// </summary>
    private int _considerTractionSourceIndex;
    public int ConsiderTractionSourceIndex
    {
      get { return _considerTractionSourceIndex; }
      set { SetProperty(ref _considerTractionSourceIndex, value, nameof(ConsiderTractionSourceIndex)); }
    }

    private int _considerTractionSourceOffsetIndex;
    public int ConsiderTractionSourceOffsetIndex
    {
      get { return _considerTractionSourceOffsetIndex; }
      set { SetProperty(ref _considerTractionSourceOffsetIndex, value, nameof(ConsiderTractionSourceOffsetIndex)); }
    }

    private int _considerTractionSourcePressureIndex;
    public int ConsiderTractionSourcePressureIndex
    {
      get { return _considerTractionSourcePressureIndex; }
      set { SetProperty(ref _considerTractionSourcePressureIndex, value, nameof(ConsiderTractionSourcePressureIndex)); }
    }

    private int _considerTractionSourceTypeIndex;
    public int ConsiderTractionSourceTypeIndex
    {
      get { return _considerTractionSourceTypeIndex; }
      set { SetProperty(ref _considerTractionSourceTypeIndex, value, nameof(ConsiderTractionSourceTypeIndex)); }
    }
  }
}
