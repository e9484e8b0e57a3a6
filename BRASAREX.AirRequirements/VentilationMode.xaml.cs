/*
 * Ventilation-mode section of a mine section's properties. It builds no view model in its
 * constructor. It waits until it is loaded, then reads its parent Grid's DataContext; when that is
 * one of two known parent view models, it creates a VentilationModeVM for that model's Section and
 * OwnerWindow. The parent context is also passed on. Save is empty, because edits take effect
 * through VentilationModeVM's setters.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
  using Grid = System.Windows.Controls.Grid;

  /// <summary>
  /// Interaction logic for VentilationMode.xaml
  /// </summary>
  internal partial class VentilationMode : UserControl, IMineSectionPropertiesSection
  {
    //-- Fields --
    private object _parentDataContext;

    //-- Construction --
    public VentilationMode()
    {
      InitializeComponent();

      // Loaded can fire again when the control is re-added to the tree, which builds a fresh view
      // model each time.
      Loaded += OnLoaded;
    }

    //-- Properties --

    public Guid TadId => new Guid("5d287a70-8cc0-4204-b9e7-a3987dd9e6d4");

    public double TabOrderIndex => 0;
    public string TabDisplayName => "";

    public double OrderIndex => 0;

    public string DisplayName => "";

    public FrameworkElement UI => this;

    //-- Event handlers --
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      // The control must sit directly inside a Grid; any other parent makes this cast throw
      // InvalidCastException.
      _parentDataContext = ((Grid)Parent).DataContext;

      // For any other parent context no view model is created, and DataContext keeps its inherited
      // value.
      switch (_parentDataContext)
      {
        case MineSectionComponentsPropsVM parentVm:
          Initialize(parentVm.Section, parentVm.OwnerWindow, true);
          break;

        case BRASAREX.AirRequirements.UI.Properties.MineSection.General.ViewModels.MineSectionGeneralPropsViewModel parentVm:
          Initialize(parentVm.Section, parentVm.OwnerWindow, true);
          break;
      }
    }

    //-- Other Methods --
    private VentilationModeVM ViewModel
    {
      get => DataContext as VentilationModeVM;
      set => DataContext = value;
    }

    public void Initialize(MineSection mineSection, Window ownerWindow, bool focus)
    {
      DataContext = new VentilationModeVM(mineSection, ownerWindow, _parentDataContext);
    }

    public void Save()
    {
    }
  }
}
