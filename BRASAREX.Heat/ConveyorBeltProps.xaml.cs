/*
 * Edits the drive power, heat-emission share and belt length of the selected rib items whose
 * template is a ConveyorBelt. Initialize copies the scene selection into _editedRibItems and binds
 * three text boxes to it. Save writes each box's value back to every item in that list, so
 * Initialize must run first.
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
  /// Interaction logic for ConveyorBeltProps.xaml
  /// </summary>
  internal partial class ConveyorBeltProps : UserControl, IVisualObjectPropertiesSection
  {
    readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

    public ConveyorBeltProps()
    {
      InitializeComponent();
    }

    public Guid Id
    {
      get { return new Guid("550e9f47-ef7a-4b0f-a980-9a0b9941b52a"); }
    }

    public double OrderIndex
    {
      get { return 1; }
    }

    public string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Conveyor Belt" : "Конвейерная лента"; }
    }

    public Guid TabId
    {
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

      return ribItem != null && ribItem.Template is ConveyorBelt;
    }

    IEnumerable<IRibItem> SelectedRibItems
    {
      get
      {
        // Filters the whole scene selection, not the object passed to Initialize, so several
        // selected belts are edited together.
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

      // Cleared first so a repeated Initialize does not add the same items twice.
      _editedRibItems.Clear();

      _editedRibItems.AddRange(SelectedRibItems);

      // With no applicable selection the boxes stay unconfigured and Save writes nothing.
      if (!_editedRibItems.Any())
        return;

      var firstRibItem = _editedRibItems.First();

      UIControlHelpers.Configure(_tbEnginePower, EnginePowerQuantity.IdValue, _editedRibItems,
        (IRibItem item) => item.ConveyorDrivePower(), 0.1);

      // Passes true to ConveyorHeatEmissionShare, while ConveyorDriveProps passes false for the
      // same field.
      UIControlHelpers.Configure(_tbHeatShare, ConveyorHeatShareQuantity.IdValue, _editedRibItems,
        (IRibItem item) => item.ConveyorHeatEmissionShare(true), 0.01);

      UIControlHelpers.Configure(_tbBeltLength, RibLengthQuantity.IdValue, _editedRibItems,
        (IRibItem item) => item.ConveyorBeltLength(), 1);
    }

    public ISceneCommand Save()
    {
      // Every item gets the values read from the same boxes, so after Save all selected belts
      // share one power, share and length. ribItem is declared inside the loop, so each lambda
      // targets its own item.
      for (int i = 0; i < _editedRibItems.Count; i++)
      {
        var ribItem = _editedRibItems[i];

        UIControlHelpers.ReadValue(_tbEnginePower, EnginePowerQuantity.IdValue, false,
          (double? value) => ribItem.SetConveyorDrivePower(value.Value));

        UIControlHelpers.ReadValue(_tbHeatShare, ConveyorHeatShareQuantity.IdValue, false,
          (double? value) => ribItem.SetConveyorHeatEmissionShare(value.Value));

        UIControlHelpers.ReadValue(_tbBeltLength, RibLengthQuantity.IdValue, false,
          (double? value) => ribItem.SetConveyorBeltLength(value.Value));
      }

      // No scene command is returned; the changes go through the setter calls above.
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
