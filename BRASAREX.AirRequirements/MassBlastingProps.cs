/*
 * Provides a WPF properties section that edits mass-blasting settings for a group of components,
 * either the current scene selection or one given component. Both public Initialize overloads
 * refill the shared _editedItems list and then call the private Initialize. That method shows a
 * value in each control only when every edited item agrees on it, and otherwise leaves the control
 * blank or indeterminate. Save then writes each decided control value back to every item in the
 * list and calls SaveProperties on it. The combo-box indices used in Initialize, Save and
 * CbMiningMethodChanged follow the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.AirRequirements
{
  internal partial class MassBlastingProps : UserControl, IAirComponentPropsSection
  {
    /// <summary>
    /// Shared state between Initialize and Save: cleared and refilled by each public Initialize
    /// overload, then walked item by item in Save.
    /// </summary>
    private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();


    /// <summary>
    /// Returned by Id; IsApplicable(IVisualObject) rejects every object when this id appears in the
    /// current method's suppressed section ids.
    /// </summary>
    public static readonly Guid IdValue = new Guid("308AD8BA-1E8C-438D-945D-72E3B1661C48");


    /// <summary>
    /// Dictionary identifier passed to ElementDictionaryForm when the fumes field's extra button is
    /// clicked.
    /// </summary>
    public readonly Guid ExplosiveFumesDictionaryId = new Guid("d2cbe59c-c7ca-4c46-9cb8-10e5935cf15b");


    public MassBlastingProps()
    {
      this.InitializeComponent();
    }


    public Guid Id
    {
      get
      {
        return IdValue;
      }
    }


    public double OrderIndex
    {
      get
      {
        return -1;
      }
    }


    public string DisplayName
    {
      get
      {
        return IoC.LanguageIsEnglish ? "Mass Blasting" : "Массовый взрыв";
      }
    }


    public Guid TabId
    {
      get
      {
        // A new Guid is built on each call, but from the same string, so all calls return equal
        // values.
        return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
      }
    }


    public string TabDisplayName
    {
      get
      {
        return IoC.Language.Text(CommonUITextModule.CommonId);
      }
    }


    public double TabOrderIndex
    {
      get
      {
        return 1;
      }
    }


    public bool PanelIsVisible { get; set; }


    public FrameworkElement UI
    {
      get
      {
        return this;
      }
    }


    public bool IsApplicable(IVisualObject visualObject)
    {
      // Suppression is checked before the object type, so a suppressed section is not applicable
      // to any object.
      if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
        return false;

      // Only rib items go on to the type check; each is wrapped in a RibItemComponent and tested
      // by the overload below.
      var item = visualObject as IRibItem;

      if (item == null)
        return false;

      return IsApplicable(new RibItemComponent(item));
    }


    public bool IsApplicable(IAirComponent component)
    {
      if (component == null)
        throw new ArgumentNullException("component");

      return (component.TypeId == MassBlasting.IdValue);
    }


    public IEnumerable<RibItemComponent> SelectedComponents
    {
      get
      {
        // Filters the whole scene selection through IsApplicable, keeps only rib items and wraps
        // each one, giving the set that multi-object editing works on.
        return IoC.Scene.SelectedObjects
          .Where(IsApplicable)
          .OfType<IRibItem>()
          .Select(i => new RibItemComponent(i));
      }
    }


    public bool IsResizable
    {
      get
      {
        return false;
      }
    }


    public void RegisterEventHandlers()
    {
    }


    public void Initialize(IVisualObject visualObject)
    {
      // The argument is only null-checked; the edited set comes from the full scene selection, not
      // from this object alone.
      if (visualObject == null)
        throw new ArgumentNullException("visualObject");

      _editedItems.Clear();
      _editedItems.AddRange(SelectedComponents);
      Initialize();
    }


    public void Initialize(IAirComponent component, Window ownerWindow)
    {
      if (component == null)
        throw new ArgumentNullException("component");

      // Replaces any earlier set with just this one component.
      _editedItems.Clear();
      _editedItems.Add(component);
      Initialize();
    }


    private void Initialize()
    {
      // With no items, the controls keep whatever they showed before.
      if (!_editedItems.Any())
        return;

      var firstItem = _editedItems.First();

      // Vent periods count as equal within 0.1. For example, 30.0 and 30.05 show 30.0 (the first
      // item's value), while 30.0 and 30.2 clear the box with null.
      if (_editedItems.All(i => Math.Abs(i.VentPeriod() - firstItem.VentPeriod()) < 0.1))
        _tbVentPeriod.SetSelectedValue(firstItem.VentPeriod());
      else
        _tbVentPeriod.SetSelectedValue(null);

      UIControlHelpers.Configure(_tbTotalVolume, RibVolumeQuantity.IdValue, _editedItems, i => i.TotalVolume(10000), 0.01);

      UIControlHelpers.Configure(_tbMass, ExplosiveMassQuantity.IdValue, _editedItems, i => i.ExplosiveMass(), 0.01);

      UIControlHelpers.Configure(_tbFumes, ExplosiveFumesQuantity.IdValue, _editedItems, i => i.ExplosiveFumes(), 0.01);

      // Index order 0 to 3 must match the switch in Save and the visibility cases in
      // CbMiningMethodChanged; an unlisted method or mixed methods give -1, so no entry is
      // selected.
      if (_editedItems.All(i => i.MiningMethod() == firstItem.MiningMethod()))
      {
        switch (firstItem.MiningMethod())
        {
          case MiningMethods.SublevelCaving:
            _cbMiningMethod.SelectedIndex = 0;
            break;

          case MiningMethods.LevelCaving:
            _cbMiningMethod.SelectedIndex = 1;
            break;

          case MiningMethods.Room:
            _cbMiningMethod.SelectedIndex = 2;
            break;

          case MiningMethods.PillarExtraction:
            _cbMiningMethod.SelectedIndex = 3;
            break;

          default:
            _cbMiningMethod.SelectedIndex = -1;
            break;
        }
      }
      else
        _cbMiningMethod.SelectedIndex = -1;


      // There is no default branch here, so a value outside the three listed cases leaves
      // SelectedIndex as it was.
      if (_editedItems.All(i => i.ContactSurfaces() == firstItem.ContactSurfaces()))
      {
        switch (firstItem.ContactSurfaces())
        {
          case ContactSurfaces.Top:
            _cbContactSurfaces.SelectedIndex = 0;
            break;

          case ContactSurfaces.TopAndOneSide:
            _cbContactSurfaces.SelectedIndex = 1;
            break;

          case ContactSurfaces.TopAndSeveralSides:
            _cbContactSurfaces.SelectedIndex = 2;
            break;
        }
      }
      else
        _cbContactSurfaces.SelectedIndex = -1;

      // Three-state check box: null marks items that differ, and Save treats null as leave
      // unchanged.
      if (_editedItems.All(i => i.DeepHoles() == firstItem.DeepHoles()))
        _cbDeepWells.IsChecked = firstItem.DeepHoles();
      else
        _cbDeepWells.IsChecked = null;

      UIControlHelpers.Configure(_tbRoomVolume, RibVolumeQuantity.IdValue, _editedItems, i => i.RibVolume(), 0.01);

      if (_editedItems.All(i => i.SeveralLevels() == firstItem.SeveralLevels()))
        _cbSeveralLevels.IsChecked = firstItem.SeveralLevels();
      else
        _cbSeveralLevels.IsChecked = null;
    }


    /// <summary>
    /// Writes the same control values to every edited item, but a field that is indeterminate,
    /// unselected or unreadable is skipped, so each item keeps its own value for it; returns null
    /// rather than a scene command.
    /// </summary>
    public ISceneCommand Save()
    {
      for (var i = 0; i < _editedItems.Count; i++)
      {
        var component = _editedItems[i];

        UIControlHelpers.ReadValue(_tbMass, ExplosiveMassQuantity.IdValue, false, mass =>
        {
          component.SetExplosiveMass(mass.Value);
        });

        UIControlHelpers.ReadValue(_tbFumes, ExplosiveFumesQuantity.IdValue, false, fumes =>
        {
          component.SetExplosiveFumes(fumes.Value);
        });

        // SelectedIndex -1, for mixed or unset, matches no case, so the item's mining method is
        // not changed.
        switch (_cbMiningMethod.SelectedIndex)
        {
          case 0:
            component.SetMiningMethod(MiningMethods.SublevelCaving);
            break;

          case 1:
            component.SetMiningMethod(MiningMethods.LevelCaving);
            break;

          case 2:
            component.SetMiningMethod(MiningMethods.Room);
            break;

          case 3:
            component.SetMiningMethod(MiningMethods.PillarExtraction);
            break;
        }

        // Calls the selection handler directly with null event args, which it does not read, to
        // refresh which dependent controls are visible; this runs once per item.
        CbMiningMethodChanged(this, null);

        switch (_cbContactSurfaces.SelectedIndex)
        {
          case 0:
            component.SetContactSurfaces(ContactSurfaces.Top);
            break;

          case 1:
            component.SetContactSurfaces(ContactSurfaces.TopAndOneSide);
            break;

          case 2:
            component.SetContactSurfaces(ContactSurfaces.TopAndSeveralSides);
            break;
        }

        // A null check state, for mixed values, leaves the item's deep-holes flag unchanged.
        if (_cbDeepWells.IsChecked.HasValue)
          component.SetDeepHoles(_cbDeepWells.IsChecked.Value);

        UIControlHelpers.ReadValue(_tbRoomVolume, RibVolumeQuantity.IdValue, false, volume =>
        {
          component.SetRibVolume(volume.Value);
        });

        if (_cbSeveralLevels.IsChecked.HasValue)
          component.SetSeveralLevels(_cbSeveralLevels.IsChecked.Value);

        // Re-parses the typed text first, so a value edited but not yet committed is picked up; it
        // is written only if present and valid.
        _tbVentPeriod.ReadSelectedValueFromText();

        if (_tbVentPeriod.SelectedValue.HasValue && _tbVentPeriod.SelectedValueIsValid())
          component.SetVentPeriod(_tbVentPeriod.SelectedValue.Value);

        UIControlHelpers.ReadValue(_tbTotalVolume, RibVolumeQuantity.IdValue, false, volume =>
        {
          component.SetTotalVolume(volume.Value);
        });

        // Saves after all setters have run for this component.
        component.SaveProperties();
      }

      return null;
    }


    /// <summary>
    /// Hides every method-dependent control first, then shows the ones that apply: index 0 shows
    /// contact surfaces and deep holes, 1 shows contact surfaces only, 2 shows room volume, and 3
    /// shows several levels. Index -1 leaves all of them hidden.
    /// </summary>
    private void CbMiningMethodChanged(object sender, SelectionChangedEventArgs e)
    {
      _tContactSurfaces.Visibility = Visibility.Collapsed;
      _cbContactSurfaces.Visibility = Visibility.Collapsed;
      _cbDeepWells.Visibility = Visibility.Collapsed;
      _tRoomVolume.Visibility = Visibility.Collapsed;
      _tbRoomVolume.Visibility = Visibility.Collapsed;
      _cbSeveralLevels.Visibility = Visibility.Collapsed;

      switch (_cbMiningMethod.SelectedIndex)
      {
        case 0:
          _tContactSurfaces.Visibility = Visibility.Visible;
          _cbContactSurfaces.Visibility = Visibility.Visible;
          _cbDeepWells.Visibility = Visibility.Visible;
          break;

        case 1:
          _tContactSurfaces.Visibility = Visibility.Visible;
          _cbContactSurfaces.Visibility = Visibility.Visible;
          break;

        case 2:
          _tRoomVolume.Visibility = Visibility.Visible;
          _tbRoomVolume.Visibility = Visibility.Visible;
          break;

        case 3:
          _cbSeveralLevels.Visibility = Visibility.Visible;
          break;
      }
    }


    private void TbFumesExtraButtonClick(object sender, EventArgs e)
    {
      // Opens a dictionary picker with a localized title, using the explosive-fumes dictionary and
      // this module's license key.
      var value = ElementDictionaryForm.DoubleValue(
        IoC.LanguageIsEnglish ? "Explosive Fume Emission" : "Газовость взрывчатых веществ",
        ExplosiveFumesDictionaryId, ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue), new QuantityDictionaryElementFormatter(ExplosiveFumesQuantity.IdValue));

      // If the form returns no value, the fumes field stays as it was.
      if (!value.HasValue)
        return;

      UIControlHelpers.Configure(_tbFumes, ExplosiveFumesQuantity.IdValue, value);
    }
  }
}
