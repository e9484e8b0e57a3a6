/*
 * Supplies the picker's list of rescue parties and its selection logic. Construction fills the
 * list with the party service's parties, sorted by display name. When creation is allowed, it also
 * adds a trailing blank row that appends a new blank row whenever it is turned into a party.
 * CheckRescuePartySelection, given a row whose IsSelected changed, keeps a single row selected and
 * refreshes the select command. SelectRescueParty then raises RescuePartySelected for the window.
 * Deletion asks for confirmation before running a registered delete command and dropping the row.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
  // VM окна выбора спасательного отделения
  // из него можно удалять спас.отд-ия
  internal class RescuePartyFormVM : ViewModelBase
  {
    bool _canCreate;
    bool _canRename;
    bool _canDelete;
    public RescuePartyFormVM(bool canCreate = true, bool canRename = true, bool canDelete = true)
    {
      _canCreate = canCreate;
      _canRename = canRename;
      _canDelete = canDelete;
      PopulateRescueParties();
    }
    public ReadOnlyObservableCollection<RescuePartyVM> RescueParties
    {
      // Each read wraps the live collection in a new read-only view, so bindings see later
      // additions and removals but cannot change the list.
      get { return new ReadOnlyObservableCollection<RescuePartyVM>(_rescueParties); }
    }
    private readonly SmartCollection<RescuePartyVM> _rescueParties = new SmartCollection<RescuePartyVM>();
    #region SelectedRescueParty

    private RescuePartyVM _selectedRescueParty;
    public RescuePartyVM SelectedRescueParty
    {
      get { return _selectedRescueParty; }
      set
      {
        if (_selectedRescueParty == value)
          return;

        _selectedRescueParty = value;
        RaisePropertyChanged("SelectedRescueParty");
      }
    }
    #endregion // SelectedRescueParty

    #region SelectRescuePartyCommand

    private RelayCommand _selectPartyCommand;
    public RelayCommand SelectRescuePartyCommand
    {
      get
      {
        return _selectPartyCommand ??
            (_selectPartyCommand = new RelayCommand((args) => SelectedRescueParty != null, (args) => SelectRescueParty()));
      }
    }
    #endregion // SelectRescuePartyCommand

    #region Implementation
    private void PopulateRescueParties()
    {
      _rescueParties.Clear();
      // Runs before the service's parties are read; the row list is rebuilt from scratch on each
      // call.
      RescuePartyService.EnsureLegacyDataLoaded();
      _rescueParties.AddRange(RescuePartyService.Default.RescueParties.OrderBy(p => p.DisplayName)
          .Select(p => new RescuePartyVM(this, _canRename, _canDelete, p)));
      if (_canCreate)
        AddEmptyRescueParty();
    }

    private void AddEmptyRescueParty()
    {
      RescuePartyVM emptyParty = new RescuePartyVM(this, _canRename, _canDelete, null);
      // Chaining the handler keeps a blank row at the end: when a blank row becomes a real party,
      // a fresh blank row is appended after it.
      emptyParty.RescuePartyCreated += (o, e) => AddEmptyRescueParty();
      _rescueParties.Add(emptyParty);
    }
    public void DeleteRescueParty(RescuePartyVM partyVM)
    {
      if (partyVM == null)
        throw new ArgumentNullException("partyVM");

      string message = string.Format(IoC.LanguageIsEnglish ? "When deleting a department '{0}', all information related to it will be deleted. Delete a department?" : "При удалении отделения '{0}' вся информация, связанная с ним, будет удалена. Удалить отделение?",
                                      partyVM.DisplayName);
      // Any answer other than Yes returns with the party and the list unchanged.
      if (IoC.MessageBox.ShowAskMessage(message) != MessageBoxResult.Yes)
      {
        return;
      }
      new DeleteRescuePartyCommand(partyVM.RescueParty).Execute().Register();
      if (SelectedRescueParty == partyVM)
        SelectedRescueParty.IsSelected = false;
      if (_rescueParties.Contains(partyVM))
        _rescueParties.Remove(partyVM);
    }
    public void CheckRescuePartySelection(RescuePartyVM partyVM)
    {
      if (partyVM.IsSelected)
      {
        // Rows are matched by party Id rather than by reference; the null-conditional lets rows
        // without a party be compared and cleared.
        foreach (RescuePartyVM tc in _rescueParties.Where(d => d.RescueParty?.Id != partyVM.RescueParty.Id))
        {
          tc.IsSelected = false;
        }
        SelectedRescueParty = partyVM;
      }
      else
        SelectedRescueParty = null;

      // The command's CanExecute depends on SelectedRescueParty, so it is re-queried after every
      // change.
      SelectRescuePartyCommand.RefreshCanExecute();
    }
    public void SelectRescueParty()
    {
      if (SelectedRescueParty == null)
        return;

      if (RescuePartySelected != null)
        RescuePartySelected(this, EventArgs.Empty);
    }
    #endregion // Implementation
    public event EventHandler RescuePartySelected;
  }
}
