/*
 * Edits the drive power and heat-emission share of the selected rib items whose template is a
 * ConveyorDrive. Initialize copies the matching scene selection into _editedRibItems and binds two
 * text boxes to it. Save writes both boxes back to every item in that list. It follows
 * ConveyorBeltProps step for step but has no belt length field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;


namespace BRASAREX.Heat
{
  /// <summary>
  /// Interaction logic for ConveyorDriveProps.xaml
  /// </summary>
  internal partial class ConveyorDriveProps : UserControl, IVisualObjectPropertiesSection
  {
    readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

    public ConveyorDriveProps()
    {
      InitializeComponent();
    }

    public Guid Id
    {
      get { return new Guid("f114e1a7-b723-470d-8b9a-5da0cc662836"); }
    }

    public double OrderIndex
    {
      get { return 1; }
    }

    public string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Conveyor Drive" : "Привод конвейера"; }
    }

    public Guid TabId
    {
      // ConveyorBeltProps and CoolerProps return this same tab id, so the three sections share one
      // tab.
      get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
    }

    public string TabDisplayName
    {
      get { return IoC.Language.Text(CommonUITextModule.CommonId); }
    }

    public double TabOrderIndex
    {
      get { return 1; }
    }

    public FrameworkElement UI
    {
      get { return this; }
    }

    public bool IsApplicable(IVisualObject visualObject)
    {
      var ribItem = visualObject as IRibItem;

      return ribItem != null && ribItem.Template is ConveyorDrive;
    }

    IEnumerable<IRibItem> SelectedRibItems
    {
      get
      {
        // Reads the scene selection rather than Initialize's argument, which is only null-checked.
        return IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>();
      }
    }

    public void RegisterEventHandlers()
    {
    }

    public void Initialize(IVisualObject visualObject)
    {
      if (visualObject == null)
        throw new ArgumentNullException("visualObject");

      _editedRibItems.Clear();

      _editedRibItems.AddRange(SelectedRibItems);

      // An empty selection leaves the boxes unconfigured and makes Save do nothing.
      if (!_editedRibItems.Any())
        return;

      var firstRibItem = _editedRibItems.First();

      UIControlHelpers.Configure(_tbEnginePower, EnginePowerQuantity.IdValue, _editedRibItems,
        (IRibItem item) => item.ConveyorDrivePower(), 0.1);

      // Passes false here, while the belt section passes true for the same share.
      UIControlHelpers.Configure(_tbHeatShare, ConveyorHeatShareQuantity.IdValue, _editedRibItems,
        (IRibItem item) => item.ConveyorHeatEmissionShare(false), 0.01);
    }

    public ISceneCommand Save()
    {
      // Each selected drive gets the same two values from the boxes. The ribItem local is declared
      // per iteration, so each lambda stays bound to its own item.
      for (int i = 0; i < _editedRibItems.Count; i++)
      {
        var ribItem = _editedRibItems[i];

        UIControlHelpers.ReadValue(_tbEnginePower, EnginePowerQuantity.IdValue, false,
          (double? value) => ribItem.SetConveyorDrivePower(value.Value));

        UIControlHelpers.ReadValue(_tbHeatShare, ConveyorHeatShareQuantity.IdValue, false,
          (double? value) => ribItem.SetConveyorHeatEmissionShare(value.Value));
      }

      // Returns no scene command; the edits are made through the setters.
      return null;
    }

    public bool PanelIsVisible
    {
      get; set;
    }

    public bool IsResizable
    {
      get { return false; }
    }
  }
}
