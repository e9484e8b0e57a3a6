/*
 * Wraps one pipe template for editing under a PipeEditorVM. Its properties convert between the
 * template's internal units and the user's display units through IoC, and they raise change
 * notifications so bound views update. A wrapper may start without a template: reads then give
 * neutral defaults and most setters do nothing. Setting DisplayName is the one step that creates
 * and registers a template, after which Created fires. Deleting and marking as default are handed
 * to the parent view model, and the two Set commands let the user pick a value from a stored
 * dictionary.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BRASAREX.PipeCalculation
{
  internal class PipeTypeVM : ViewModelBase
  {
    /// <summary>
    /// The parent is required because Delete and IsDefault call back into it. A null template
    /// leaves the wrapper empty until DisplayName is set.
    /// </summary>
    public PipeTypeVM(PipeEditorVM parentVM, PipeTemplate template = null)
    {
      if (parentVM == null)
        throw new ArgumentNullException(nameof(parentVM));
      ParentVM = parentVM;
      Template = template;
    }

    public PipeEditorVM ParentVM { get; }
    public PipeTemplate Template { get; private set; }

    public string DisplayName
    {
      get
      {
        if (null != Template)
          return Template.DisplayName;
        return "";
      }
      // Setting a name on an empty wrapper runs Create first, so the template exists before the
      // name is stored. Create's notifications fire before this one.
      set
      {
        if (null == Template)
          Create();
        Template.DisplayName = value;
        RaisePropertyChanged("DisplayName");
      }
    }

    public double Diameter
    {
      get
      {
        if (null == Template)
          return 0;
        // The template stores the diameter in internal units, and this converts it to the current
        // display unit.
        return IoC.UnitDisplayValue(PipeDiameterQuantity.IdValue, Template.Diameter).Value;
      }
      set
      {
        if (null == Template)
          return;
        // The entered display value is converted back before storing, so the template holds
        // internal units whichever unit the user chose.
        var intVal = IoC.UnitInternalValue(PipeDiameterQuantity.IdValue, value).Value;
        Template.Diameter = intVal;
        RaisePropertyChanged("Diameter");
      }
    }

    public string DiameterUnit => IoC.UnitStr(PipeDiameterQuantity.IdValue);
    public int DiameterDigits => IoC.DigitsAfterComma(PipeDiameterQuantity.IdValue);

    public double WallThickness
    {
      get
      {
        if (null == Template)
          return 0;
        // Wall thickness is converted with the diameter quantity, so it is shown in the same unit
        // as Diameter.
        return IoC.UnitDisplayValue(PipeDiameterQuantity.IdValue, Template.WallThickness).Value;
      }
      set
      {
        if (null == Template)
          return;
        var intVal = IoC.UnitInternalValue(PipeDiameterQuantity.IdValue, value).Value;
        Template.WallThickness = intVal;
        RaisePropertyChanged("WallThickness");
      }
    }

    /// <summary>
    /// The value is nullable, and the conversions get it without taking .Value. An empty wrapper
    /// also reads as null.
    /// </summary>
    public double? MaxVelocity
    {
      get
      {
        if (null == Template)
          return null;
        return IoC.UnitDisplayValue(WaterVelocityQuantity.IdValue, Template.MaxVelocity);
      }
      set
      {
        if (null == Template)
          return;
        var intVal = IoC.UnitInternalValue(WaterVelocityQuantity.IdValue, value);
        Template.MaxVelocity = intVal;
        RaisePropertyChanged("MaxVelocity");
      }
    }

    public Color Color
    {
      get
      {
        if (null == Template)
          return Colors.White;
        return Template.Color;
      }
      set
      {
        Template.Color = value;
        RaisePropertyChanged("Color");
      }
    }

    public string VelocityUnit => IoC.UnitStr(WaterVelocityQuantity.IdValue);
    public int VelocityDigits => IoC.DigitsAfterComma(WaterVelocityQuantity.IdValue);

    public bool IsDefault
    {
      get
      {
        if (null == Template)
          return false;
        return Template.IsDefault;
      }
      set
      {
        if (null == Template)
          return;
        Template.IsDefault = value;
        // Only turning the flag on notifies the parent through SetDefaultType. Clearing it just
        // updates this template.
        if (Template.IsDefault)
          ParentVM.SetDefaultType(this);
        RaisePropertyChanged("IsDefault");
      }
    }

    #region Visibility
    /// <summary>
    /// Collapsed while no template exists, so bound edit controls appear only after Create raises
    /// this property's notification.
    /// </summary>
    public Visibility EditElementsVisibility
    {
      get
      {
        if (null == Template)
          return Visibility.Collapsed;
        return Visibility.Visible;
      }
    }
    #endregion

    #region Commands
    #region DeleteCommand
    private RelayCommand _deleteCommand;

    public ICommand DeleteCommand
    {
      get
      {
        // Each command is built on first access and then cached, so every binding gets the same
        // instance.
        return _deleteCommand ??
          (_deleteCommand = new RelayCommand(args => Delete()));
      }
    }
    #endregion

    #region SetDiameterCommand
    private RelayCommand _setDiameterCommand;

    public ICommand SetDiameterCommand
    {
      get
      {
        return _setDiameterCommand ??
          (_setDiameterCommand = new RelayCommand(args => SetDiameter()));
      }
    }
    #endregion

    #region SetWallThicknessCommand
    private RelayCommand _setWallThicknessCommand;

    public ICommand SetWallThicknessCommand
    {
      get
      {
        return _setWallThicknessCommand ??
          (_setWallThicknessCommand = new RelayCommand(args => SetWallThickness()));
      }
    }
    #endregion
    #endregion

    #region Private methods
    /// <summary>
    /// Keys of the two stored value dictionaries opened by the Set commands, which keep the
    /// diameter list and the wall-thickness list apart.
    /// </summary>
    private static readonly Guid DiameterDictionaryId = new Guid("7e5d0c6f-058a-438c-acfd-59f48e7e067c");
    private static readonly Guid WallThicknessDictionaryId = new Guid("472687aa-b8ba-454d-81f8-d16fa1463791");

    /// <summary>
    /// Registers the new template with the default service before notifying anything. It then
    /// raises notifications for every property that reads Template, since each switches from its
    /// empty default. Created fires last, so handlers see a registered template.
    /// </summary>
    private void Create()
    {
      Template = new PipeTemplate();
      PipeTemplateService.Default.AddTemplate(Template);
      RaisePropertyChanged("EditElementsVisibility");
      RaisePropertyChanged("Diameter");
      RaisePropertyChanged("WallThickness");
      RaisePropertyChanged("Color");
      RaisePropertyChanged("MaxVelocity");
      RaisePropertyChanged("IsDefault");
      Created?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Created;

    private void Delete()
    {
      ParentVM.DeleteType(this);
    }

    private void SetDiameter()
    {
      // The module's license key, the dictionary id and a formatter for the diameter quantity are
      // all passed to the dictionary form.
      var modKey = ModuleInfoBase.ModuleLicenseKey(PipeCalculationModule.IdValue);
      var formatter = new QuantityDictionaryElementFormatter(PipeDiameterQuantity.IdValue);
      var title = IoC.LanguageIsEnglish ? "Pipe Diameters" : "Диаметры труб";
      var value = ElementDictionaryForm.DoubleValue(title, DiameterDictionaryId, modKey, formatter);
      // A null result from the form leaves the diameter unchanged.
      if (!value.HasValue)
        return;
      // The picked value is converted to display units and assigned through the Diameter setter,
      // which converts it back to internal units and raises the notification. The dictionary value
      // is therefore treated as an internal-unit number, and an empty wrapper ignores it.
      Diameter = IoC.UnitDisplayValue(PipeDiameterQuantity.IdValue, value.Value).Value;
    }

    private void SetWallThickness()
    {
      var modKey = ModuleInfoBase.ModuleLicenseKey(PipeCalculationModule.IdValue);
      var formatter = new QuantityDictionaryElementFormatter(PipeDiameterQuantity.IdValue);
      var title = IoC.LanguageIsEnglish ? "Wall Thickness" : "Толщина стенок у труб";
      var value = ElementDictionaryForm.DoubleValue(title, WallThicknessDictionaryId, modKey, formatter);
      if (!value.HasValue)
        return;
      // Follows the same round trip as SetDiameter, through the WallThickness setter, with the
      // diameter quantity used for the conversion.
      WallThickness = IoC.UnitDisplayValue(PipeDiameterQuantity.IdValue, value.Value).Value;
    }
    #endregion
  }
}
