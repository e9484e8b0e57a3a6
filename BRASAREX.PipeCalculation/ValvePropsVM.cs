/*
 * Supplies Opened/Closed labels and a view model that shows a single open/closed state for a set
 * of valves. The getter reads every valve and shows a state only when all the valves agree. The
 * setter writes the chosen state to every valve and then raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;

namespace BRASAREX.PipeCalculation {
  internal class ValvePropsText : IUITextModule {
    public static Guid OpenedId = new Guid("21ca585d-ed24-4ca7-90a6-4cba6689af10");
    public static Guid ClosedId = new Guid("2012f684-c031-4c73-9969-04b6c4daa88d");

    public IEnumerable<Guid> TextIds { get {
        yield return OpenedId;
        yield return ClosedId;
    } }

    /// <summary>
    /// Any language other than English gets the Russian text, and an unknown text id yields an
    /// empty string.
    /// </summary>
    public string Text(Guid textId, Guid languageId) {
      var isEnglish = languageId == EnglishUILanguage.IdValue;
      if(textId == OpenedId) return isEnglish ? "Opened" : "Открыт";
      if(textId == ClosedId) return isEnglish ? "Closed" : "Закрыт";
      return "";
    }
  }

  /// <summary>
  /// ViewModel свойств задвижек.
	/// </summary>
	internal class ValvePropsVM : ViewModelBase {

    private readonly List<IRibItem> _valves = new List<IRibItem>();


    public ValvePropsVM(params IRibItem[] valves) : base() {
      if(valves == null) throw new ArgumentNullException("valves");
      _valves.AddRange(valves);
    }

    /// <summary>
    /// 0 means every valve is open and 1 means every valve is closed. -1 means the states differ or
    /// there are no valves, because ForAllValves then returns null.
    /// </summary>
    public int ValveState {
      get {
        var open = ForAllValves<bool?>(valve => RibItemProperties.ValveIsOpen(valve), (v1, v2) => v1 == v2);
        if(open == true) return 0;
        if(open == false) return 1;
        return -1;
      }
      set {
        // Only 0 opens the valves. 1, -1 or any other value closes every valve.
        var isOpen = value == 0;
        UpdateAllValves(valve => RibItemProperties.SetValveIsOpen(valve, isOpen));
        RaisePropertyChanged(nameof(ValveState));
      }
    }

    /// <summary>
    /// Returns the first valve's value when every valve matches it under equality. Otherwise, or
    /// when there are no valves, it returns default(T), which is null for bool?.
    /// </summary>
    protected T ForAllValves<T>(Func<IRibItem, T> propertyValue, Func<T, T, bool> equality) {
      if(_valves.Count == 0) return default(T); ;
      var firstValue = propertyValue(_valves[0]);
      var allIs = _valves.All(f => equality(propertyValue(f), firstValue));
      return allIs ? firstValue : default(T);
    }

    protected void UpdateAllValves(Action<IRibItem> updateAction) {
      for(int i = 0; i < _valves.Count; i++) {
        var valve= _valves[i];
        updateAction(valve);
      }
    }
  }
}
