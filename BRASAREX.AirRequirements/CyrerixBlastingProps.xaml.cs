using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BRASAREX.AirRequirements
{
  /// <summary>
  /// Interaction logic for CyrerixBlastingProps.xaml.
  /// </summary>
  internal partial class CyrerixBlastingProps : IAirComponentPropsSection
  {
    /// <summary>
    /// The GUID value.
    /// </summary>
    public static readonly Guid IdValue = new Guid("329c7585-5580-4b36-8758-0c93babc8483");

    private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

    //-- Construction --
    public CyrerixBlastingProps()
    {
      InitializeComponent();
    }

    //-- Properties --

    /// <summary>
    /// Gets the identifier.
    /// </summary>
    public Guid Id => IdValue;

    /// <summary>
    /// Gets the order index of the section.
    /// </summary>
    public double OrderIndex => -1;

    /// <summary>
    /// Gets the localized section display name.
    /// </summary>
    public string DisplayName => IoC.LanguageIsEnglish ? "Blasting": "Взрывные работы";

    /// <summary>
    /// Gets the identifier of the owning tab.
    /// </summary>
    public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

    /// <summary>
    /// Tab's localized display name.
    /// </summary>
    public string TabDisplayName =>
      IoC.Language.Text(CommonUITextModule.CommonId);

    /// <summary>
    /// Gets the ordinal index of the owning tab in the tab list.
    /// </summary>
    public double TabOrderIndex => 1;

    /// <summary>
    /// Gets the root UI element.
    /// </summary>
    public FrameworkElement UI =>
      this;

    //-- Other Methods --

    public bool IsApplicable(IVisualObject visualObject)
    {
      // A method may hide this section by id, and the visual-object path checks that before
      // anything else.
      if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
      {
        return false;
      }

      var item = visualObject as IRibItem;
      if (item == null)
      {
        return false;
      }

      return IsApplicable(new RibItemComponent(item));
    }

    public bool IsApplicable(IAirComponent component)
    {
      if (component == null)
      {
        throw new ArgumentNullException(nameof(component));
      }

      // The section applies only to blasting components, and only while the Cyrerix method is
      // active.
      return
        component.TypeId == Blasting.IdValue &&
        AirService.Default.MethodId == CyrerixMethod.IdValue;
    }

    public IEnumerable<RibItemComponent> SelectedComponents =>
      IoC.Scene.SelectedObjects
        .Where(IsApplicable)
        .OfType<IRibItem>()
        .Select(i => new RibItemComponent(i));

    public void RegisterEventHandlers()
    {
    }

    public void Initialize(IVisualObject visualObject)
    {
      if (visualObject == null)
      {
        throw new ArgumentNullException(nameof(visualObject));
      }

      _editedItems.Clear();
      // When opened from the scene, every selected applicable rib item is edited together.
      _editedItems.AddRange(SelectedComponents);

      Initialize();
    }

    public void Initialize(IAirComponent component, Window ownerWindow)
    {
      if (component == null)
      {
        throw new ArgumentNullException(nameof(component));
      }

      _editedItems.Clear();
      _editedItems.Add(component);
      Initialize();
    }

    private void Initialize()
    {
      // With nothing to edit the previous data context is kept.
      if (!_editedItems.Any())
      {
        return;
      }

      DataContext = new CyrerixBlastingPropsVM(_editedItems);
    }

    public ISceneCommand Save()
    {
      // Text typed but not yet committed is pushed into the bound values, so Save must run before
      // the dialog reads the results.
      _tbVentPeriod.ReadSelectedValueFromText();
      _tbExplosiveMass.ReadSelectedValueFromText();
      _tbRockVolume.ReadSelectedValueFromText();
      _tbCrossArea.ReadSelectedValueFromText();
      _tbWidth.ReadSelectedValueFromText();
      _tbHeight.ReadSelectedValueFromText();
      _tbLength.ReadSelectedValueFromText();

      // No scene command is returned; the values go through the bindings instead.
      return null;
    }

    public bool PanelIsVisible { get; set; }

    public bool IsResizable => false;
  }
}
