/*
 * Base view model for editing several air components at once. ForAllComponents reports a
 * property's common value, or default(T) when the list is empty or any component differs.
 * SaveAllComponents applies an update to each component and persists it right after.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.AirRequirements
{
  /// <summary>
  /// Visual model for airflow object properties form.
  /// </summary>
  internal abstract class AirComponentPropsVM : ViewModelBase
  {
    //-- Fields --
    private List<IAirComponent> _components = new List<IAirComponent>();

    //-- Construction --
    protected AirComponentPropsVM(IList<IAirComponent> components)
    {
      if (components == null)
      {
        throw new ArgumentNullException(nameof(components));
      }

      // The list is copied, so later changes to the caller's list do not reach this model.
      _components.AddRange(components);
    }

    //-- Other Methods --

    protected T ForAllComponents<T>(Func<IAirComponent, T> propertyValue, Func<T, T, bool> equality)
    {
      if (_components.Count == 0)
      {
        return default(T);
      }

      var firstComponent = _components[0];
      var firstValue = propertyValue(firstComponent);
      // Example: values 5, 5 and 7 fail the check, and the result is default(int), which is 0.
      if (_components.All(f => equality(propertyValue(f), firstValue)))
      {
        return firstValue;
      }

      return default(T);
    }

    protected void SaveAllComponents(Action<IAirComponent> updateAction)
    {
      for (var i = 0; i < _components.Count; i++)
      {
        var component = _components[i];
        updateAction(component);
        AirComponentProps.SaveProperties(component);
      }
    }
  }
}
