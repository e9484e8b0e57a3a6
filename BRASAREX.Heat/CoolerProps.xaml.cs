/*
 * Edits the power of the selected rib items whose template is an AirCooler. Initialize collects
 * the matching scene selection into _editedRibItems and binds the single power box to it. Save
 * applies the box's value to every collected item, so all selected coolers end with the same
 * power.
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
  /// Interaction logic for CoolerProps.xaml
  /// </summary>
  internal partial class CoolerProps : UserControl, IVisualObjectPropertiesSection
  {
    readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

    public CoolerProps()
    {
      InitializeComponent();
    }

    public Guid Id
    {
      get { return new Guid("f020bd60-e58d-4af0-8ae8-209b88a36f2d"); }
    }

    public double OrderIndex
    {
      get { return 1; }
    }

    public string DisplayName
    {
      get { return IoC.LanguageIsEnglish ? "Air Cooler" : "Кондиционер"; }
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

      return ribItem != null && ribItem.Template is AirCooler;
    }

    IEnumerable<IRibItem> SelectedRibItems
    {
      get
      {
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

      // With no applicable selection the power box stays unconfigured and Save loops over nothing.
      if (!_editedRibItems.Any())
        return;

      // Unlike the conveyor sections, the list is passed as IVisualObject and the selector casts
      // back to IRibItem. The cast holds because every element passed IsApplicable, which requires
      // an IRibItem.
      UIControlHelpers.Configure(_tbPower, AirHeatEmissionPowerQuantity.IdValue, _editedRibItems.Cast<IVisualObject>(),
        (IVisualObject source) => ((IRibItem)source).AirCoolerPower(), 0.1);
    }

    public ISceneCommand Save()
    {
      for (int i = 0; i < _editedRibItems.Count; i++)
      {
        // Declared inside the loop, so each lambda captures this iteration's item.
        var ribItem = _editedRibItems[i];

        UIControlHelpers.ReadValue(_tbPower, AirHeatEmissionPowerQuantity.IdValue, false,
          (double? power) => ribItem.SetAirCoolerPower(power.Value));
      }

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
