/*
 * Defines ventilation modes: each mode maps an airway (IRib) to an air quantity and an airflow
 * type, and carries a display name, a color and two flags. Three built-in modes have fixed Ids and
 * ignore assignments to their name and color. One of them returns each rib's current Q; the other
 * two return a constant 1 or -1 for every rib. UserVentMode instead keeps per-rib values in
 * RibProperties under its own Id, filled by snapshotting the scene's ribs with SaveCurrentQs and
 * SaveCurrentAirflowType and cleared by the Remove methods. Every mode looks up the airflow type
 * in RibProperties by its Id.
 */
using System;
using System.Linq;
using System.Windows.Media;
using System.Collections.Generic;
using System.Xml;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
  /// <summary>
  /// Режим проветривания "Текущие модельные расходы".
  /// </summary>
  public class CurrentQsVentMode : VentMode
  {
    /// <summary>
    /// Fixed Id shared by every instance, so the airflow types stored in RibProperties for this
    /// mode stay tied to this value.
    /// </summary>
    public static readonly Guid IdValue = new Guid("665cee65-5ace-4d6d-adbf-bdff7b15e4bf");

    public override Guid Id { get { return IdValue; } }

    public override string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Current air quantities" : "Текущие модельные расходы"; }
      // Assignments are discarded; the name depends only on the language flag.
      set { }
    }

    public override Color Color
    {
      get { return Color.FromRgb(125, 208, 228); }
      set { }
    }

    public override double RibQ(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      // Uses the rib's live quantity, so the result follows the current calculation and not a
      // stored snapshot.
      return rib.Q;
    }

    public override AirflowTypes? RibAirflowType(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      return RibProperties.VentModeAirflowType(rib, Id);
    }

    public override bool OnlyStaticSmoke { get { return false; } }

    public override bool OnlyStaticExplosionWave { get { return true; } }
  }

  /// <summary>
  /// Режим проветривания "Против направлений выработок".
  /// </summary>
  public class RibAntiDirectionVentMode : VentMode
  {
    public static readonly Guid IdValue = new Guid("7f3ad58a-94dc-4fbc-9fbb-4534a59da784");

    public override Guid Id { get { return IdValue; } }

    public override string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Against airway directions" : "Против направлений выработок"; }
      set { }
    }

    public override Color Color
    {
      get { return Color.FromRgb(210, 70, 40); }
      set { }
    }

    public override double RibQ(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      // Every rib gets -1, a unit flow against its direction, whatever its actual quantity.
      return -1;
    }

    public override AirflowTypes? RibAirflowType(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      return RibProperties.VentModeAirflowType(rib, Id);
    }

    public override bool OnlyStaticSmoke { get { return true; } }

    public override bool OnlyStaticExplosionWave { get { return true; } }
  }

  /// <summary>
  /// Режим проветривания "По направлениям выработок".
  /// </summary>
  public class RibDirectionVentMode : VentMode
  {
    public static readonly Guid IdValue = new Guid("597c900a-a74b-4f34-8d23-bd97c3b8983d");

    public override Guid Id { get { return IdValue; } }

    public override string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Along airway directions" : "По направлениям выработок"; }
      set { }
    }

    public override Color Color
    {
      get { return Color.FromRgb(88, 98, 100); }
      set { }
    }
    public override double RibQ(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      // Every rib gets 1, a unit flow along its direction.
      return 1;
    }

    public override AirflowTypes? RibAirflowType(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      return RibProperties.VentModeAirflowType(rib, Id);
    }

    public override bool OnlyStaticSmoke { get { return true; } }

    public override bool OnlyStaticExplosionWave { get { return true; } }
  }

  public class UserVentMode : VentMode
  {
    /// <summary>
    /// Shared by all user modes through the static index, which cycles the palette: the first,
    /// second, third and fourth modes created get LightGreen, LightSkyBlue, LightPink and then
    /// LightGreen again.
    /// </summary>
    private static Color[] _defaultColors = new Color[] { Colors.LightGreen, Colors.LightSkyBlue, Colors.LightPink };
    private static int _ventModeIndex = 0;

    private Guid _id;
    private string _displayName;
    private Color _color;

    public UserVentMode(Guid? id = null)
    {
      // A null id gives a fresh Guid; passing an id makes the mode read the values already stored
      // in RibProperties under that id.
      _id = id.HasValue ? id.Value : Guid.NewGuid();
      // Advances the shared color index even when LoadFromXml later replaces the color.
      Color = DefaultColor();
    }

    public override Guid Id { get { return _id; } }

    public override string DisplayName
    {
      get { return _displayName != null ? _displayName : ""; }
      set
      {
        if (value == null)
          return;

        // Null is ignored and the previous name is kept; other values are trimmed, so "  Winter "
        // is stored as "Winter".
        _displayName = value.Trim();
      }
    }

    public override Color Color
    {
      get { return _color; }
      set { _color = value; }
    }

    public bool IsNewFormat { get; set; }

    private Color DefaultColor()
    {
      var result = _defaultColors[_ventModeIndex % _defaultColors.Length];
      _ventModeIndex++;
      return result;
    }

    public override double RibQ(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      // A rib with no value stored for this mode yields 0.
      return RibProperties.VentModeQ(rib, Id).GetValueOrDefault();
    }

    public override AirflowTypes? RibAirflowType(IRib rib)
    {
      if (rib == null)
        throw new ArgumentNullException("rib");

      return RibProperties.VentModeAirflowType(rib, Id);
    }

    #region Load/Save
    public void LoadFromXml(XmlReader reader)
    {
      if (reader == null)
        throw new ArgumentNullException("reader");

      XmlHelper.ReadXmlTag(reader, delegate
      {
        // A missing id becomes Guid.Empty, and every later RibProperties lookup for this mode uses
        // that Id.
        _id = XmlHelper.ReadGuidAttribute(reader, IdAttribute, true).GetValueOrDefault();
        // A null name leaves the current name unchanged, through the DisplayName setter.
        DisplayName = XmlHelper.ReadStringAttribute(reader, DisplayNameAttribute, true);
        // If the helper returns null for the color, Nullable.Value throws
        // InvalidOperationException. The integer goes through FromArgb, the counterpart of the
        // ToArgb that SaveToXml uses.
        Color = XmlHelper.ReadIntAttribute(reader, ColorAttribute, true).Value.FromArgb();
        IsNewFormat = XmlHelper.ReadBoolAttribute(reader, IsNewFormatAttribute, false).GetValueOrDefault();
      }, null);
    }

    public void SaveToXml(XmlWriter writer)
    {
      if (writer == null)
        throw new ArgumentNullException("writer");

      XmlHelper.WriteXmlTag(writer, XmlTag, delegate
      {
        writer.WriteAttributeString(IdAttribute, Id.ToString());
        writer.WriteAttributeString(DisplayNameAttribute, DisplayName);
        writer.WriteAttributeString(ColorAttribute, Color.ToArgb().ToString());
        writer.WriteAttributeString(IsNewFormatAttribute, IsNewFormat.ToString());
      });
    }

    public void SaveCurrentQs()
    {
      var id = Id;
      // The ribs are copied to a list before the loop that writes properties on them.
      var ribs = IoC.Scene.Ribs().ToList();

      for (var i = 0; i < ribs.Count; i++)
      {
        var rib = ribs[i];
        // Add is used when no value exists yet and Set otherwise, so a repeated call overwrites
        // the earlier snapshot.
        if (RibProperties.VentModeQ(rib, id) == null)
          RibProperties.AddVentModeQ(rib, id, rib.Q);
        else
          RibProperties.SetVentModeQ(rib, id, rib.Q);
      }
    }

    public void SaveCurrentAirflowType()
    {
      var id = Id;
      var ribs = IoC.Scene.Ribs().ToList();

      for (var i = 0; i < ribs.Count; i++)
      {
        var rib = ribs[i];
        if (RibProperties.VentModeAirflowType(rib, id) == null)
          RibProperties.AddVentModeAirflowType(rib, id, RibProperties.AirflowType(rib));
        else
          RibProperties.SetVentModeAirflowType(rib, id, RibProperties.AirflowType(rib));
      }
    }

    public void RemoveDicharges()
    {
      var id = Id;
      var ribs = IoC.Scene.Ribs().ToList();

      for (var i = 0; i < ribs.Count; i++)
      {
        var rib = ribs[i];
        // Clears only the quantities; stored airflow types stay until RemoveAirflowTypes is
        // called.
        RibProperties.RemoveVentModeQ(rib, id);
      }
    }

    public void RemoveAirflowTypes()
    {
      var id = Id;
      var ribs = IoC.Scene.Ribs().ToList();

      for (var i = 0; i < ribs.Count; i++)
      {
        var rib = ribs[i];
        RibProperties.RemoveVentModeAirflowType(rib, id);
      }
    }

    /// <summary>
    /// User modes return false for both flags, unlike the three built-in modes.
    /// </summary>
    public override bool OnlyStaticSmoke { get { return false; } }

    public override bool OnlyStaticExplosionWave { get { return false; } }

    public const string XmlTag = "ventMode";
    public const string IdAttribute = "id";
    public const string DisplayNameAttribute = "name";
    public const string ColorAttribute = "color";
    public const string IsNewFormatAttribute = "isNewFormat";
    #endregion
  }
  
  /// <summary>
	/// Режим проветривания с установившимися воздухораспределением.
	/// </summary>
	public abstract class VentMode
	{
    public abstract Guid Id { get; }

    public abstract string DisplayName { get; set; }

    public abstract Color Color { get; set; }

    public abstract double RibQ(IRib rib);

    /// <summary>
    /// Режим проветривания выработки.
    /// </summary>
    public abstract AirflowTypes? RibAirflowType(IRib rib);

    /// <summary>
    /// Нужно ли сохранять только при статическом распространении дыма.
    /// </summary>
    public abstract bool OnlyStaticSmoke { get; }

    /// <summary>
    /// Нужно ли сохранять только при статическом распространении ударной волны.
    /// </summary>
    public abstract bool OnlyStaticExplosionWave { get; }
  }
}
