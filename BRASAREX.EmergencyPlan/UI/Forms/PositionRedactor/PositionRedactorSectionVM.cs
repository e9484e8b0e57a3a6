/*
 * Wraps one IPositionRedactorSection for binding. IsValidate queries the section on each read, so
 * Refresh notifies bindings to read it again.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
  public class PositionRedactorSectionVM : ViewModelBase
  {
    public PositionRedactorSectionVM(IPositionRedactorSection section)
    {
      Section = section ?? throw new ArgumentNullException(nameof (section));
    }

    public IPositionRedactorSection Section { get; private set; }

    public string DisplayName => Section.DisplayName;

    public bool IsValidate => Section.IsValidate();

    public void Refresh() => RaisePropertyChanged("IsValidate");
  }
}
