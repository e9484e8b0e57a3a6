using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirRequirements
{
  /// <summary>
  /// Models a visual model for the ventilation mode settings section.
  /// </summary>
  internal class VentilationModeVM : ViewModelBase
  {
    //-- Fields --

    private readonly SmartCollection<SelectableVentModeVM> _ventModes =
      new SmartCollection<SelectableVentModeVM>();

    private RelayCommand _editVentModesCommand;

    /// <summary>
    /// Set while the list is rebuilt so that bindings pushing a transient selection do not
    /// overwrite the section's stored vent mode.
    /// </summary>
    private bool _suspendUpdatingSelectedVentMode;

    private bool _refreshSchema;

    private List<DisabledComponentTypeVM> _components = new List<DisabledComponentTypeVM>();

    private object _parentDataContext;

    //-- События --
    /// <summary>
    /// Событие изменения вент режима
    /// </summary>
    public event VentilationModeHandler VentilationModeChange;

    //-- Construction --
    public VentilationModeVM(MineSection section, Window ownerWindow, object parentDataContext)
    {
      Section = section
        ?? throw new ArgumentNullException(nameof(section));

      OwnerWindow = ownerWindow
        ?? throw new ArgumentNullException(nameof(ownerWindow));
      ParentDataContext = parentDataContext;
      PopulateVentModes();
    }

    //-- Properties --

    /// <summary>
    /// Gets the command that edits vent modes.
    /// </summary>
    public ICommand EditVentModesCommand =>
      _editVentModesCommand
      ?? (_editVentModesCommand = new RelayCommand(args => EditVentModes()));

    /// <summary>
    /// Gets the ventilated mine section.
    /// </summary>
    public MineSection Section
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the owner window for pop ups.
    /// </summary>
    public Window OwnerWindow
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the list of vent modes that could be selected.
    /// </summary>
    public ReadOnlyObservableCollection<SelectableVentModeVM> VentModes =>
      new ReadOnlyObservableCollection<SelectableVentModeVM>(_ventModes);

    /// <summary>
    /// Видимость заголовка надписи
    /// </summary>
    public Visibility VentModeIsInheritedVisibility
    {
      get
      {
        // The inherited option only makes sense for a section that has a parent.
        if (Section.ParentId != null)
        {
          // Видимость заголовка надписи
          return Visibility.Visible;
        }

        return Visibility.Collapsed;
      }
    }
    /// <summary>
    /// True if the vent mode for the current section is inherited from the parent section.
    /// </summary>
    public bool VentModeIsInherited
    {
      get => MineSectionProps.VentModeIsInherited(Section);

      set
      {
        MineSectionProps.SetVentModeIsInherited(Section, value);
        RaisePropertyChanged(nameof(VentModeIsInherited));
        // Inheritance also changes whether the field is editable, whether the edit button shows
        // and which mode is effective, so all of these are raised together.
        RaisePropertyChanged(nameof(VentModeFieldIsEnabled));
        RaisePropertyChanged(nameof(EditButtonVisibility));
        RaisePropertyChanged(nameof(SelectedVentMode));
      }
    }

    /// <summary>
    /// Gets or sets the selected vent mode.
    /// </summary>
    public SelectableVentModeVM SelectedVentMode
    {
      get
      {
        // The selection is read from the section each time, so it reflects inheritance; a null id
        // matches the "Default" entry.
        var selectedVentModeId = MineSectionProps.VentMode(Section)?.Id;
        return _ventModes.FirstOrDefault(m => m.Id == selectedVentModeId);
      }

      set
      {
        // The change event fires even while updates are suspended, so listeners also see
        // selections made during a list rebuild.
        VentilationModeChange?.Invoke();

        if (_suspendUpdatingSelectedVentMode)
        {
          return;
        }

        // A null value stores a null id, which selects the default mode.
        MineSectionProps.SetVentModeId(Section, value?.Id);

        _refreshSchema = true;

        // Other air property fields depend on the vent mode and are refreshed right after it is
        // stored.
        MineSectionAirPropsVM.Default.UpdateFields();

        RaisePropertyChanged(nameof(SelectedVentMode));
      }
    }

    /// <summary>
    /// Gets a value indicating whether the vent mode field can be updated.
    /// </summary>
    public bool VentModeFieldIsEnabled =>
      VentModeIsInheritedVisibility == Visibility.Collapsed ||
      !VentModeIsInherited;

    /// <summary>
    /// Gets a visibility status of the edit button in the UI.
    /// </summary>
    public Visibility EditButtonVisibility =>
      VentModeFieldIsEnabled
      ? Visibility.Visible
      : Visibility.Collapsed;

    /// <summary>
    /// Получить или установить выбраннные виды деятельности
    /// </summary>
    public IEnumerable<DisabledComponentTypeVM> Components
    {
      get => _components;

      // The incoming sequence is copied, so later changes to the source do not affect this list; a
      // null value throws.
      set => _components = value.ToList();
    }

    /// <summary>
    /// Получить  или установить DataContext родителя
    /// </summary>
    public object ParentDataContext
    {
      get => _parentDataContext;

      set => _parentDataContext = value;
    }

    //-- Other Methods --

    private void EditVentModes()
    {
      var mode = new VentModeEditor(Section)
      {
        Owner = OwnerWindow
      };

      var result = mode.ShowDialog();
      // Cancelling the editor leaves the section's selection and the list unchanged.
      if (result != true) return;

      _refreshSchema = true;

      var selectedMode = mode.ViewMode.SelectedVentMode;
      if (selectedMode != null)
      {
        // The mode chosen in the editor is written directly to the section, bypassing
        // SelectedVentMode and its change event.
        MineSectionProps.SetVentModeId(Section, selectedMode.VentMode.Id);
      }

      // The list is rebuilt because the editor may have added, renamed or removed modes.
      PopulateVentModes();
    }

    private void PopulateVentModes()
    {
      _suspendUpdatingSelectedVentMode = true;
      _ventModes.Clear();

      var items = AirService.Default.VentModes
        .OrderBy(m => m.Name)
        .Select(m => new SelectableVentModeVM(m))
        .ToList();

      // The "Default" entry is always first, ahead of the named modes sorted by name.
      items.Insert(0, new SelectableVentModeVM(null));

      _ventModes.AddRange(items);

      _suspendUpdatingSelectedVentMode = false;

      RaisePropertyChanged(nameof(VentModes));
      // Raised after the suspension ends so the binding re-reads the stored selection against the
      // new items.
      RaisePropertyChanged(nameof(SelectedVentMode));
    }

    /// <summary>
    /// Делегат события изменения вент режима
    /// </summary>
    public delegate void VentilationModeHandler();
  }
}
