/*
 * Builds a modal property window for one air component. It asks the IoC container for every
 * registered properties section and keeps only those that are IAirComponentPropsSection, apply to
 * the component and are not suppressed by the current AirService method, ordered by OrderIndex.
 * Each kept section is initialized, detached from any earlier container, wrapped in a margined
 * ContentControl and stacked inside the scroll viewer. On OK, each kept section's Save runs in
 * that same order before the dialog result is set.
 */
using BRASAREX.WelmeRen.Common;
using Ninject;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
  internal partial class AirComponentPropsForm : Window
  {
    //-- Fields --
    private StackPanel _sectionPanel;

    /// <summary>
    /// Holds the sections shown in the form; BtOkClick saves them in this order.
    /// </summary>
    private readonly List<IAirComponentPropsSection> _sections = new List<IAirComponentPropsSection>();

    //-- Construction --
    public AirComponentPropsForm(IAirComponent component, Window ownerWindow)
    {
      if (component == null)
      {
        throw new ArgumentNullException(nameof(component));
      }

      if (ownerWindow == null)
      {
        throw new ArgumentNullException(nameof(ownerWindow));
      }

      Component = component;

      InitializeComponent();

      Title = component.DisplayName;

      PopulatePropsSections(ownerWindow);

      Owner = ownerWindow;
    }

    //-- Properties --

    /// <summary>
    /// Выбранный элемент воздухопроводящего объекта.
    /// </summary>
    public IAirComponent Component
    {
      get;
      private set;
    }

    //-- Other Methods --
    private void PopulatePropsSections(Window ownerWindow)
    {
      // Clearing first keeps a repeated call from listing a section twice.
      _sections.Clear();

      _sectionPanel = new StackPanel();

      var method = AirService.Default.Method();

      _sections.AddRange(IoC.Default.GetAll<IVisualObjectPropertiesSection>()
        .OfType<IAirComponentPropsSection>()
        .Where(s => s.IsApplicable(Component))
        .Where(s => !method.SupressedPropsSectionIds.Contains(s.Id))
        .OrderBy(s => s.OrderIndex));

      foreach (var section in _sections)
      {
        section.Initialize(Component, ownerWindow);
        // A WPF element can have only one logical parent, and a section's UI may still sit in a
        // previous container. It is detached here, because adding it to the new ContentControl
        // while still attached would throw.
        var parent = section.UI.Parent;
        if (parent is ContentControl)
        {
          (parent as ContentControl).Content = null;
        }
        else if (parent is Panel)
        {
          (parent as Panel).Children.Remove(section.UI);
        }
        var sectionPanel = new ContentControl
        {
          Margin = new Thickness(10, 5, 0, 5)
        };
        sectionPanel.Content = section.UI;
        _sectionPanel.Children.Add(sectionPanel);
      }

      // прокрутка
      _svContent.Content = _sectionPanel;
    }

    //-- Event Handling --
    private void BtOkClick(object sender, RoutedEventArgs e)
    {
      foreach (var section in _sections)
      {
        section.Save();
      }

      // Setting DialogResult on a window shown with ShowDialog closes it and returns true to the
      // caller.
      DialogResult = true;
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {

    }
  }
}
