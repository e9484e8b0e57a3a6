/*
 * Runs the rescue-party picker dialog. It restores its size from application settings and sets a
 * RescuePartyFormVM, built with the create, rename and delete flags, as its DataContext. It closes
 * with a true result when that view model raises RescuePartySelected. On closing it writes the
 * size back, and callers read the chosen party from RescueParty.
 */
using System.Windows;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
  // окно выбора спасательного отделения
  // из него можно удалять спас.отд-ия
  internal partial class RescuePartyForm : Window
  {
    public RescuePartyForm(bool canCreate = true, bool canRename = true, bool canDelete = true)
    {
      InitializeComponent();

      ErrorHandler.TryReadSettings(() =>
      {
        Properties.Settings settings = Properties.Settings.Default;
        this.Width = settings.RescueWaysManagementFormWidth;
        this.Height = settings.RescueWaysManagementFormHeight;
      });

      ViewModel = new RescuePartyFormVM(canCreate, canRename, canDelete);
      // Setting DialogResult on a modal window closes it, so a confirmed selection ends the
      // dialog.
      ViewModel.RescuePartySelected += (o, e) => DialogResult = true;
    }
    private RescuePartyFormVM ViewModel
    {
      get { return DataContext as RescuePartyFormVM; }
      set { DataContext = value; }
    }
    /// <summary>
    /// Null when no row is selected.
    /// </summary>
    public RescueParty RescueParty { get { return ViewModel.SelectedRescueParty?.RescueParty; } }
    #region Implementation

    private void WindowClosing(object sender, CancelEventArgs e)
    {
      ErrorHandler.TrySaveSettings(() =>
      {
        Properties.Settings settings = Properties.Settings.Default;
        settings.RescueWaysManagementFormWidth = this.Width;
        settings.RescueWaysManagementFormHeight = this.Height;
        settings.Save();
      });
      DialogResult = true;
    }
    #endregion // Implementation
  }
}
