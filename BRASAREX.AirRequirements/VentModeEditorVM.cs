/*
 * View model for editing the list of ventilation modes shown for a mine section. The constructor
 * loads the modes from AirService.Default, sorted by name, and preselects the mode whose id the
 * section stores. Creating and deleting a mode keeps the local collection and AirService.Default
 * in step. Deleting also clears that mode's id from every mine section that references it.
 * Recirculation controls are hidden when the configured air-calculation method is one of three
 * listed methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{

  internal class VentModeEditorVM : ViewModelBase
  {

    #region private fields

    private VentModeVM _selectedVentMode;
    private RelayCommand _createVentModeCommand;
    private Visibility _recyclingVisible;

    #endregion

    #region public commands

    /// <summary>
    /// The command is created on first access and then reused.
    /// </summary>
    public ICommand CreateVentModeCommand => _createVentModeCommand ?? ( _createVentModeCommand = new RelayCommand( args => CreateVentMode() ) );

    #endregion


    #region private constants

    private readonly SmartCollection<VentModeVM> _ventModes = new SmartCollection<VentModeVM>();
    /// <summary>
    /// When IoC.MethodCalculatingAmountAir is one of these methods, the recirculation UI is
    /// collapsed; any other method leaves it visible.
    /// </summary>
    private readonly List<Guid> _availableCalculationMethods = new List<Guid>
    {
      RenvitroMethod.IdValue,
      BranotixMethod.IdValue,
      Galravex1Method.IdValue
    };

    #endregion


    public VentModeEditorVM( MineSection section )
    {
      Section = section ?? throw new ArgumentNullException( nameof( section ) );
      PopulateVentModes();
      // The visibility is evaluated once, at construction.
      RecyclingVisible = _availableCalculationMethods.Contains( IoC.MethodCalculatingAmountAir ) ? Visibility.Collapsed : Visibility.Visible;
    }

    public Visibility RecyclingVisible
    {
      get { return _recyclingVisible; }
      set { _recyclingVisible = value; }
    }

    public MineSection Section { get; }

    /// <summary>
    /// Each read wraps the same backing collection, so every returned instance reflects later
    /// inserts and removals.
    /// </summary>
    public ReadOnlyObservableCollection<VentModeVM> VentModes
    {
      get { return new ReadOnlyObservableCollection<VentModeVM>( _ventModes ); }
    }

    public VentModeVM SelectedVentMode
    {
      get { return _selectedVentMode; }
      set
      {
        _selectedVentMode = value;
        // VentModeIsSelected is derived from this property, so it is notified here as well.
        RaisePropertyChanged( "SelectedVentMode" );
        RaisePropertyChanged( "VentModeIsSelected" );
      }
    }

    public bool VentModeIsSelected => SelectedVentMode != null;

    private void PopulateVentModes()
    {
      _ventModes.Clear();

      var vmColl = from m in AirService.Default.VentModes orderby m.Name select new VentModeVM( m, this );
      _ventModes.AddRange( vmColl );

      // The backing field is set directly, so no change notification fires during construction.
      // The field stays null if the section's stored id matches no loaded mode.
      _selectedVentMode = _ventModes.FirstOrDefault( m => m.VentMode.Id == MineSectionProps.VentModeId( Section ) );
    }

    private void CreateVentMode()
    {
      var newVentMode = new VentMode { Name = IoC.LanguageIsEnglish ? "New ventilation mode" : "Новый режим проветривания" };
      // The suffix is the count plus one. For example, with 3 existing modes the English name
      // becomes "New ventilation mode 4".
      newVentMode.Name += $" {_ventModes.Count + 1}";
      var ventModeVM = new VentModeVM( newVentMode, this );
      // The new mode goes to the top of the list rather than into its sorted position. It is
      // registered with the service before it is selected.
      _ventModes.Insert( 0, ventModeVM );
      AirService.Default.AddVentMode( newVentMode );
      SelectedVentMode = ventModeVM;
    }

    internal void DeleteVentMode( VentModeVM ventModeVM )
    {
      if ( ventModeVM == null ) throw new ArgumentNullException( nameof( ventModeVM ) );

      var format = IoC.LanguageIsEnglish ? "Delete the '{0}' ventilation mode?" : "Удалить режим проветривания '{0}'?";
      if ( IoC.MessageBox.ShowAskMessage( string.Format( format, ventModeVM.DisplayName ), false ) == MessageBoxResult.Yes )
      {
        // The id is captured first because the mode is then removed from the service.
        var id = ventModeVM.VentMode.Id;
        // Удаляем ссылки в секциях
        var sections = IoC.MineSections.Sections.ToList();
        for ( int i = 0; i < sections.Count; i++ )
        {
          var section = sections[i];
          // Sections that point to the deleted mode are reset to null before the mode leaves the
          // model, so no section keeps an id for a mode that no longer exists. After removal,
          // selection moves to the first remaining mode, or to null when the list is empty.
          if ( MineSectionProps.VentModeId( section ) == id )
            MineSectionProps.SetVentModeId( section, null );
        }
        // Удаляем из модели
        AirService.Default.RemoveVentMode( id );
        // Удаляем из списка
        if ( _ventModes.Contains( ventModeVM ) )
          _ventModes.Remove( ventModeVM );
        // выбираем первый из списка
        SelectedVentMode = _ventModes.FirstOrDefault();
      }
    }

  }

}
