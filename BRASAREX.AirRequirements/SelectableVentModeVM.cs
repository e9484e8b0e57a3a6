using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
  /// <summary>
  /// A selectable vent mode visual model.
  /// </summary>
  internal class SelectableVentModeVM : ViewModelBase
  {
    /// <summary>
    /// A null vent mode stands for the "Default" entry, whose Id is then null.
    /// </summary>
    public SelectableVentModeVM(VentMode ventMode = null)
    {
      VentMode = ventMode;
    }

    /// <summary>
    /// A vent mode.
    /// </summary>
    public VentMode VentMode
    {
      get;
      private set;
    }

    /// <summary>
    /// An ID.
    /// </summary>
    public Guid? Id => VentMode?.Id;

    /// <summary>
    /// An item display name.
    /// </summary>
    public string DisplayName => VentMode?.Name ?? (IoC.LanguageIsEnglish ? "Default" : "По умолчанию");

    /// <inheritdoc />
    public override string ToString()
    {
      return DisplayName;
    }
  }
}
