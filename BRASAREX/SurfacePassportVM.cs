namespace BRASAREX
{
  using System;
  using BRASAREX.WelmeRen.Common;

  public class SurfacePassportVM : ViewModelBase
  {
    #region Constractor

    /// <summary>
    /// Initializes a new instance of the <see cref="SurfacePassportVM"/> class.
    /// </summary>
    /// <param name="section">The Mine Section.</param>
    /// <exception cref="ArgumentNullException"><paramref name="section"/> is <see langword="null"/>.</exception>
    public SurfacePassportVM(MineSection section)
    {
      // Rejecting null here lets DisplayName use Section without checks.
      if (section == null)
      {
        throw new ArgumentNullException("section");
      }

      this.Section = section;
    }
    #endregion

    #region Properties

    /// The Mine Section
    public MineSection Section { get; }

    public string DisplayName
    {
      get
      {
        var parentSection = this.Section.Parent();
        // With a parent the name reads "Parent -> Section", e.g. "A -> B"; a top-level section
        // shows only its own name.
        return parentSection != null ? parentSection.DisplayName + " -> " + this.Section.DisplayName : this.Section.DisplayName;
      }
    }
    #endregion
  }
}
