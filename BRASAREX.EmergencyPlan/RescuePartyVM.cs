/*
 * View model for one row of the rescue-party selection list, wrapping a RescueParty or, in the
 * blank row, none. Typing a name into the blank row creates and registers a party, rebuilds the
 * ribbon modes and raises RescuePartyCreated. On a filled row, the name goes through a rename
 * command only when renaming is allowed. Selection and deletion are passed back to the parent form
 * view model.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
  // строка окна выбора спасательного отделения; пустая строка (без отделения) служит для
  // создания нового
  internal class RescuePartyVM : ViewModelBase
  {
    readonly RescuePartyFormVM _parentVM;
    readonly bool _canRename;
    readonly bool _canDelete;
    bool _isSelected;
    RelayCommand _deleteCommand;

    public RescuePartyVM(RescuePartyFormVM parentVM, bool canRename, bool canDelete, RescueParty rescueParty)
    {
      _parentVM = parentVM ?? throw new ArgumentNullException(nameof(parentVM));
      _canRename = canRename;
      _canDelete = canDelete;
      RescueParty = rescueParty;
    }

    public event EventHandler RescuePartyCreated;

    public RescueParty RescueParty { get; private set; }

    public string DisplayName
    {
      get { return RescueParty?.DisplayName ?? string.Empty; }
      set
      {
        // Blank or whitespace names are ignored, so nothing is created or renamed and no change
        // notification is raised.
        if (string.IsNullOrWhiteSpace(value)) return;
        if (RescueParty == null)
        {
          // Ввод имени в пустой строке создаёт отделение.
          RescueParty = new RescueParty { DisplayName = value };
          RescuePartyService.Default.AddRescueParty(RescueParty);
          // The ribbon has one mode per party, so its modes are rebuilt before listeners hear of
          // the new party; if no ribbon tab model exists, this does nothing.
          RescueRouteModesChanged();
          RescuePartyCreated?.Invoke(this, EventArgs.Empty);
        }
        else if (_canRename)
        {
          new RenameRescuePartyCommand(RescueParty, value.Trim()).Execute().Register();
        }
        RaisePropertyChanged();
      }
    }

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        if (_isSelected == value) return;
        // Строку без отделения выбрать нельзя.
        if (value && RescueParty == null) return;
        _isSelected = value;
        RaisePropertyChanged();
        _parentVM.CheckRescuePartySelection(this);
      }
    }

    public ICommand DeleteCommand
    {
      get
      {
        return _deleteCommand ?? (_deleteCommand = new RelayCommand(_ => _canDelete && RescueParty != null, _ => _parentVM.DeleteRescueParty(this)));
      }
    }

    static void RescueRouteModesChanged()
    {
      RibbonBrasarexTabVM.Default?.PopulateModes();
    }
  }
}
