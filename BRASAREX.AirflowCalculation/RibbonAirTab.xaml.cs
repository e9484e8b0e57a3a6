using System;
using System.Linq;
using System.Windows;

using Fluent;

using Ninject;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
  /// <summary>
  /// Реализует методы и свойства представления вкладки вентиляционных объектов ленты.
  /// </summary>
  internal partial class RibbonAirTab : RibbonTabItem, IRibbonTab
  {
    /// <summary>
    /// Получить идентификатор модуля.
    /// </summary>
    public Guid Id => IdValue;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="RibbonAirTab"/> с
    /// начальными значениями.
    /// </summary>
    public RibbonAirTab()
    {
      // The named group boxes exist only after the component is initialized, so extra groups must
      // be inserted after this call.
      InitializeComponent();

      var viewModel= new RibbonAirTabVM();
      DataContext = viewModel;

      // Only elements targeting "Air" that are ribbon group boxes are used; any other Location
      // value is ignored.
      foreach (var element in IoC.Default.GetAll<IExtraUIElement>()
                  .Where(g => g.ElementName == "Air")
                  .Where(g => g.UI is RibbonGroupBox)
                  .OrderBy(g => g.OrderIndex).ToList())
      {
        if (element.Location == "Before")
        {
          // Each "Before" element is inserted at index 0, so after ordering by index the one with
          // the highest index ends up first. For example, 1, 2, 3 appear as 3, 2, 1.
          _rtiAir.Groups.Insert(0, (RibbonGroupBox)element.UI);
        }
        else if (element.Location == "After")
        {
          _rtiAir.Groups.Add((RibbonGroupBox)element.UI);
        }
      }

    }

    /// <summary>
    /// This sets where the tab appears among the other ribbon tabs.
    /// </summary>
    public double OrderIndex => 4.5;

    public FrameworkElement UI => this;

    public static readonly Guid IdValue = new Guid("55EB4CFB-C540-41D6-A8DA-8D9CD56A7155");
  }
}
